// Stand-in for DOTween (DG.Tweening): the shortcut extensions on Transform, SpriteRenderer and
// Component that the game calls. Start values are read when a tween starts (after its delay).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return Move(t, false, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return Move(t, true, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            return MoveAxis(t, false, false, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return MoveAxis(t, false, true, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return MoveAxis(t, true, false, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return MoveAxis(t, true, true, endValue, duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return Tween.Create(t, duration, () => from = t.localScale, p => t.localScale = from + (endValue - from) * p);
        }

        // FastBeyond360: the euler angles go straight from the start to the end value, full turns included.
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 from = Vector3.zero;
            return Tween.Create(t, duration, () => from = t.eulerAngles, p => t.rotation = Quaternion.Euler(from + (endValue - from) * p));
        }

        public static Tweener DOShakePosition(this Transform t, float duration)
        {
            return DOShakePosition(t, duration, new Vector3(1f, 1f, 1f), 10, 90f, false, true);
        }

        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            Vector3 from = Vector3.zero;
            // randomness and snapping are ignored: the offset is a fixed sine along strength,
            // whereas DOTween shakes in random directions.
            return Tween.Create(t, duration, () => from = t.localPosition, p => t.localPosition = from + Shake(strength, vibrato, fadeOut, p));
        }

        public static Tweener DOShakeRotation(this Transform t, float duration)
        {
            return DOShakeRotation(t, duration, new Vector3(90f, 90f, 90f), 10, 90f);
        }

        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato, float randomness)
        {
            Vector3 from = Vector3.zero;
            // randomness is ignored here too, and the rotation swings along strength instead of in
            // DOTween's random directions.
            return Tween.Create(t, duration, () => from = t.eulerAngles, p => t.rotation = Quaternion.Euler(from + Shake(strength, vibrato, true, p)));
        }

        public static Tweener DOShakeScale(this Transform t, float duration)
        {
            Vector3 from = Vector3.zero;
            return Tween.Create(t, duration, () => from = t.localScale, p => t.localScale = from + Shake(new Vector3(1f, 1f, 1f), 10, true, p));
        }

        // Arcs of height jumpPower from the start to the end point, landing exactly on it.
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = Vector3.zero;
            // DOTween's DOJump returns a Sequence; this stub returns a single Tweener.
            return Tween.Create(t, duration, () => from = t.position, p =>
            {
                float f = p * numJumps % 1f;
                Vector3 pos = from + (endValue - from) * p;
                pos.y += jumpPower * 4f * f * (1f - f);
                t.position = pos;
            });
        }

        // Catmull-Rom through the start position and then each path point, equal time per segment.
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            // pathType and pathMode are ignored; the curve is the same whatever values are passed.
            Vector3[] pts = new Vector3[path.Length + 1];
            return Tween.Create(t, duration, () =>
            {
                pts[0] = t.position;
                Array.Copy(path, 0, pts, 1, path.Length);
            }, p =>
            {
                int n = pts.Length - 1;
                if (n == 0 || p >= 1f)
                {
                    t.position = pts[n];
                    return;
                }
                float s = p * n;
                int i = (int)s;
                float u = s - i;
                Vector3 a = pts[Math.Max(i - 1, 0)], b = pts[i], c = pts[i + 1], d = pts[Math.Min(i + 2, n)];
                t.position = ((b * 2f) + (c - a) * u + (a * 2f - b * 5f + c * 4f - d) * (u * u)
                    + (b * 3f - a - c * 3f + d) * (u * u * u)) * 0.5f;
            });
        }

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
        {
            Color from = endValue;
            return Tween.Create(r, duration, () => from = r.color, p => r.color = new Color(
                from.r + (endValue.r - from.r) * p, from.g + (endValue.g - from.g) * p,
                from.b + (endValue.b - from.b) * p, from.a + (endValue.a - from.a) * p));
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenRunner.ForTarget(target, t => t.Kill(complete));
        }

        public static int DOPause(this Component target)
        {
            return TweenRunner.ForTarget(target, t => t.Pause(true));
        }

        public static int DOPlay(this Component target)
        {
            return TweenRunner.ForTarget(target, t => t.Pause(false));
        }

        private static Tweener Move(Transform t, bool local, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return Tween.Create(t, duration, () => from = local ? t.localPosition : t.position, p =>
            {
                Vector3 v = from + (endValue - from) * p;
                if (local)
                {
                    t.localPosition = v;
                }
                else
                {
                    t.position = v;
                }
            });
        }

        private static Tweener MoveAxis(Transform t, bool local, bool y, float endValue, float duration)
        {
            float from = 0f;
            return Tween.Create(t, duration, () =>
            {
                Vector3 v = local ? t.localPosition : t.position;
                from = y ? v.y : v.x;
            }, p =>
            {
                Vector3 v = local ? t.localPosition : t.position;
                float a = from + (endValue - from) * p;
                if (y)
                {
                    v.y = a;
                }
                else
                {
                    v.x = a;
                }
                if (local)
                {
                    t.localPosition = v;
                }
                else
                {
                    t.position = v;
                }
            });
        }

        // An offset along the strength that swings vibrato times and is zero at the end.
        private static Vector3 Shake(Vector3 strength, int vibrato, bool fadeOut, float p)
        {
            float s = (float)Math.Sin(2.0 * Math.PI * Math.Max(vibrato, 1) * p);
            return strength * (s * (fadeOut ? 1f - p : 1f));
        }
    }
}
