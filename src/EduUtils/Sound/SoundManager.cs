using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Plays the added sounds, each through an AudioSource of its own under the manager's object.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        private static SoundManager instance;

        public static SoundManager getInstance()
        {
            if (instance == null)
                instance = new GameObject("SoundManager").AddComponent<SoundManager>();
            return instance;
        }

        /// <summary>
        /// Drops the current manager with its sounds, so the next getInstance starts clean.
        /// </summary>
        public static void reset()
        {
            if (instance != null)
                Destroy(instance.gameObject);
            instance = null;
        }

        /// <summary>
        /// Adds a clip to a volume group ("SFX", "VOICE").
        /// </summary>
        public SoundClip addSound(AudioClip clip, string group)
        {
            GameObject holder = new GameObject(clip.name);
            holder.transform.parent = this.transform;
            AudioSource source = holder.AddComponent<AudioSource>();
            source.clip = clip;
            return new SoundClip(source, group);
        }

        public AudibleSound Play(SoundClip sound)
        {
            AudibleSound audible = new AudibleSound(sound.source);
            audible.Play();
            return audible;
        }
    }
}
