// Stand-in for Unity's Animator with its clips' animation events (AnimationClip, AnimationEvent):
// while enabled, the current clip's time runs and each event calls the method it names on the
// scripts of the animator's object. Which clips an animator holds is set by the host (`clips`).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        public List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent e)
        {
            events.Add(e);
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>Not Unity API: the clips the host gives it; the first plays when it is enabled.</summary>
        public List<AnimationClip> clips = new List<AnimationClip>();
        AnimationClip current;
        float time;

        public void Play(string stateName)
        {
            current = clips.FirstOrDefault(c => c.name == stateName);
            time = 0;
        }

        internal override void OnEnabledChanged()
        {
            if (enabled)
            {
                current = clips.FirstOrDefault();
                time = 0;
            }
        }

        internal override void Tick()
        {
            if (!enabled || current == null || time > current.length)
            {
                return;
            }
            float before = time;
            time += Time.deltaTime;
            foreach (AnimationEvent e in current.events.ToList())
            {
                if (e.time >= before && e.time < time || e.time >= current.length && before < current.length && time >= current.length)
                {
                    Player.SendMessage(gameObject, e.functionName);
                }
            }
        }
    }
}
