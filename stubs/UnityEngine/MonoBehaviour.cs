// Stand-in for UnityEngine.MonoBehaviour and its coroutines (Coroutine, WaitForSeconds,
// WaitForEndOfFrame) and Invoke by method name.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            Player.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Player.coroutines)
            {
                if (c.owner == this)
                {
                    c.done = true;
                }
            }
        }

        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Player.invokes.RemoveAll(i => i.owner == this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal bool done, atEndOfFrame;
        internal float resumeAt;
        internal int resumeFrame;
        internal Coroutine waitingFor;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done || atEndOfFrame != endOfFrame)
            {
                return false;
            }
            if (waitingFor != null && !waitingFor.done)
            {
                return false;
            }
            return Player.frame >= resumeFrame && Time.time + 1e-4f >= resumeAt;
        }

        // Runs the routine up to its next yield; nested routines run inside it.
        internal void Advance()
        {
            atEndOfFrame = false;
            waitingFor = null;
            resumeAt = 0;
            resumeFrame = Player.frame + 1;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is WaitForSeconds)
                {
                    resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    atEndOfFrame = true;
                    resumeFrame = Player.frame;
                }
                else if (y is Coroutine)
                {
                    waitingFor = (Coroutine)y;
                }
                // Any other yielded value, an AsyncOperation included, just resumes the routine on
                // the next frame, while Unity holds a routine that yields an AsyncOperation until
                // that operation is done.
                return;
            }
        }
    }
}
