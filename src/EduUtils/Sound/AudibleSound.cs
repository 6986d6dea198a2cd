using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// A sound being played, which can be asked about, played again and stopped.
    /// </summary>
    public class AudibleSound
    {
        private AudioSource source;

        public AudibleSound(AudioSource source)
        {
            this.source = source;
        }

        public bool isPlaying
        {
            get
            {
                return this.source.isPlaying;
            }
        }

        public void Play()
        {
            this.source.Play();
        }

        public void Stop()
        {
            this.source.Stop();
        }
    }
}
