// Stand-in for DOTween (DG.Tweening): the tween core (Tween, Tweener, settings, callbacks) and the
// runner that the stand-in engine drives once per frame in scaled time. Only what the game calls.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        /// <summary>
        /// Only two of DOTween's eases exist in this stub.
        /// </summary>
        OutQuad,
        Linear
    }

    public enum RotateMode
    {
        FastBeyond360
    }

    public enum PathType
    {
        CatmullRom
    }

    public enum PathMode
    {
        TopDown2D
    }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal TweenCallback onComplete;
        internal bool killed;
        private Action begin;
        private Action<float> apply;
        private float position;
        private int loopsDone;
        private bool started;
        private bool paused;

        internal static Tweener Create(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            Tweener t = new Tweener();
            t.target = target;
            t.duration = duration;
            t.begin = begin;
            t.apply = apply;
            TweenRunner.Tweens.Add(t);
            return t;
        }

        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            killed = true;
            TweenRunner.Tweens.Remove(this);
            if (complete)
            {
                Start();
                position = duration;
                Apply();
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        // Like DOTween's Goto without andPlay: moves to that time and pauses there.
        public void Goto(float to)
        {
            if (killed)
            {
                return;
            }
            Start();
            position = Math.Clamp(to, 0f, duration);
            Apply();
            paused = true;
        }

        public bool IsPlaying()
        {
            return !killed && !paused;
        }

        public float ElapsedPercentage()
        {
            // DOTween's ElapsedPercentage takes includeLoops, which is true by default, and
            // measures across all loops; this one has no parameter and gives the share of the
            // current loop only.
            return duration > 0f ? Math.Min(1f, position / duration) : 1f;
        }

        internal void Pause(bool pause)
        {
            paused = pause;
        }

        internal void Advance(float dt)
        {
            if (paused)
            {
                return;
            }
            if (!started)
            {
                delay -= dt;
                if (delay > 0f)
                {
                    return;
                }
                dt = -delay;
                Start();
            }
            position += dt;
            if (position >= duration)
            {
                if (loops >= 0 && ++loopsDone >= loops)
                {
                    Kill(true);
                    return;
                }
                position = duration > 0f ? position % duration : 0f;
            }
            Apply();
        }

        private void Start()
        {
            if (!started)
            {
                started = true;
                begin();
            }
        }

        private void Apply()
        {
            float p = duration > 0f ? position / duration : 1f;
            apply(ease == Ease.OutQuad ? p * (2f - p) : p);
        }
    }

    public sealed class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class DOTween
    {
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return Tween.Create(null, duration, () => from = getter(), p => setter(from + (endValue - from) * p));
        }
    }

    // The engine's hook: Update once per frame after scripts and coroutines, Clear on scene load/reset.
    internal static class TweenRunner
    {
        internal static readonly List<Tween> Tweens = new List<Tween>();

        internal static void Update(float scaledDeltaTime)
        {
            foreach (Tween t in Tweens.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                if (!ReferenceEquals(t.target, null) && t.target == null)
                {
                    // Safe mode: a tween whose target was destroyed goes silently.
                    t.killed = true;
                    Tweens.Remove(t);
                    continue;
                }
                t.Advance(scaledDeltaTime);
            }
        }

        internal static void Clear()
        {
            foreach (Tween t in Tweens)
            {
                t.killed = true;
            }
            Tweens.Clear();
        }

        internal static int ForTarget(UnityEngine.Object target, Action<Tween> action)
        {
            int count = 0;
            foreach (Tween t in Tweens.ToArray())
            {
                if (ReferenceEquals(t.target, target) && !t.killed)
                {
                    action(t);
                    count++;
                }
            }
            return count;
        }
    }
}
