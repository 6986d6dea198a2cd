/*
 * Relays calls into three events that pass a game object, a string or this helper itself.
 */
using UnityEngine;

namespace EduUtils.Visual
{
    public class TweenCallbackHelper : MonoBehaviour
    {
        public delegate void TweenCallbackDelegate<T>(T target);

        public event TweenCallbackDelegate<GameObject> TweenEventGameObject;
        public event TweenCallbackDelegate<string> TweenEventString;
        public event TweenCallbackDelegate<TweenCallbackHelper> TweenEventTarget;

        public void dispatchWithGameObject(GameObject target)
        {
            // With no subscribers the call returns without effect; the same holds for the other
            // two dispatchers.
            if (TweenEventGameObject != null)
            {
                // A null target falls back to this component's own game object, so subscribers
                // always receive an object.
                if (target != null)
                    TweenEventGameObject(target);
                else
                    TweenEventGameObject(this.gameObject);
            }
        }

        public void dispatchWithString(string target)
        {
            if (TweenEventString != null)
                TweenEventString(target);

        }

        public void dispatchWithCurrent()
        {
            if (TweenEventTarget != null)
                TweenEventTarget(this);
        }
    }
}
