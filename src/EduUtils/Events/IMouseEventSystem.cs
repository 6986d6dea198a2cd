/*
 * Contract for an object that tracks pointer entry and receives dispatched mouse events.
 */
using UnityEngine;

namespace EduUtils.Events
{
    public interface IMouseEventSystem
    {
        bool entered { get; set; }
        bool canProces { get; }
        void dispatchMouse(MouseEventType type);
    }
}
