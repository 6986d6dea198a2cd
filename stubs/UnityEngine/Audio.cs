// Stand-in for Unity's AudioClip and AudioSource: nothing is heard; a source plays for its clip's
// length, and each play is reported to the driver (Player.SoundPlayed).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField]
        internal float clipLength;

        public float length { get { return clipLength; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, clipLength = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float left;

        public bool isPlaying { get { return left > 0; } }

        public void Play()
        {
            if (clip != null)
            {
                left = clip.length;
                Player.PlaySound(clip);
            }
        }

        public void Stop()
        {
            left = 0;
        }

        internal override void Tick()
        {
            left -= Time.unscaledDeltaTime;
        }
    }
}
