using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Raises MouseEvent for the mouse events that MouseEventProccessor finds on this object's
    /// collider. The target is the object itself when T is GameObject, else its component T.
    /// </summary>
    public class GenericMouseEvent<T> : MonoBehaviour, IMouseEventSystem where T : class
    {
        public delegate void MouseDelegate(T target, MouseEventType type);

        public event MouseDelegate MouseEvent;

        public bool entered { get; set; }

        /// <summary>
        /// Destroyed, disabled and inactive scripts get no events.
        /// </summary>
        public bool canProces
        {
            get
            {
                return this != null && this.enabled && this.gameObject.activeInHierarchy;
            }
        }

        protected void Awake()
        {
            // The processor that finds and dispatches mouse events starts with the first mouse
            // event script.
            MouseEventProccessor.Instance.enabled = true;
        }

        public void dispatchMouse(MouseEventType type)
        {
            if (MouseEvent != null)
            {
                if (typeof(T) == typeof(GameObject))
                    MouseEvent(this.gameObject as T, type);
                else
                    MouseEvent(this.GetComponent<T>(), type);
            }
        }
    }
}
