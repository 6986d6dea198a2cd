using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// A sound added to the SoundManager, with the AudioSource that plays it.
    /// </summary>
    public class SoundClip
    {
        public AudioSource source;
        public string group;

        public SoundClip(AudioSource source, string group)
        {
            this.source = source;
            this.group = group;
        }
    }
}
