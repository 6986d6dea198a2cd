// Stand-in for UnityEngine.ParticleSystem: nothing is emitted; a system plays for its duration
// (playing on awake, as Unity's default is) and then stops.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        [SerializeField]
        internal float duration = 1, speed = 5;
        [SerializeField]
        internal bool emitting = true;
        float elapsed;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                set { system.emitting = value; }
            }
        }

        public struct MainModule
        {
            internal ParticleSystem system;

            public float duration
            {
                set { system.duration = value; }
            }

            public float startSpeed
            {
                set { system.speed = value; }
            }
        }

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public MainModule main { get { return new MainModule { system = this }; } }

        internal void OnAwake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        public void Play()
        {
            playing = true;
            elapsed = 0;
        }

        internal override void Tick()
        {
            if (playing)
            {
                elapsed += Time.deltaTime;
                // The system never loops and stops once elapsed reaches duration, while a Unity
                // particle system loops by default and keeps playing.
                playing = elapsed < duration;
            }
        }
    }
}
