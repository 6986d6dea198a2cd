/*
 * Each frame, turns the pointer into a world point and collects the mouse event scripts that can
 * process on the colliders there. While move capture is on, it sends EXIT to hovered scripts no
 * longer under the pointer and ENTER to new ones. On a left press it sends DOWN, and on release UP
 * and CLICK. The pressed and hovered lists and each script's entered flag carry state across
 * frames.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Common;

namespace EduUtils.Events
{
    /// <summary>
    /// Each frame, finds the mouse event scripts on the colliders under the pointer and dispatches
    /// DOWN, UP and CLICK to them, and ENTER and EXIT while captureMouseMouveEvents is on.
    /// </summary>
    public class MouseEventProccessor : MonoBehaviour
    {
        private static MouseEventProccessor instance;

        public static MouseEventProccessor Instance
        {
            get
            {
                // Created on its own game object the first time it is asked for, as a mouse event
                // script's Awake does.
                if (instance == null)
                    instance = new GameObject("MouseEventProccessor").AddComponent<MouseEventProccessor>();
                return instance;
            }
        }

        public bool captureMouseMouveEvents;

        private List<IMouseEventSystem> pressed = new List<IMouseEventSystem>();
        private List<IMouseEventSystem> hovered = new List<IMouseEventSystem>();

        void Update()
        {
            Vector3 point = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(EDUCam.Instance.mousePosition);
            List<IMouseEventSystem> under = new List<IMouseEventSystem>();
            foreach (Collider2D collider in Physics2D.OverlapPointAll(point))
            {
                foreach (IMouseEventSystem target in collider.GetComponents<IMouseEventSystem>())
                {
                    // Two colliders on one object return the same scripts, so Contains keeps a
                    // script from being listed twice.
                    if (target.canProces && !under.Contains(target))
                        under.Add(target);
                }
            }

            if (this.captureMouseMouveEvents)
            {
                foreach (IMouseEventSystem target in this.hovered)
                {
                    // The entered flag is cleared even when the script can no longer process, so
                    // it gets ENTER again once it returns.
                    if (!under.Contains(target) && target.entered)
                    {
                        target.entered = false;
                        if (target.canProces)
                            target.dispatchMouse(MouseEventType.EXIT);
                    }
                }
                foreach (IMouseEventSystem target in under)
                {
                    if (!target.entered)
                    {
                        target.entered = true;
                        target.dispatchMouse(MouseEventType.ENTER);
                    }
                }
                // Replaced, not merged, so it holds only what was under the pointer this frame.
                this.hovered = under;
            }

            if (Input.GetMouseButtonDown(0))
            {
                // A copy, so the press set survives until the release frame.
                this.pressed = new List<IMouseEventSystem>(under);
                foreach (IMouseEventSystem target in under)
                    target.dispatchMouse(MouseEventType.DOWN);
            }

            if (Input.GetMouseButtonUp(0))
            {
                foreach (IMouseEventSystem target in under)
                    target.dispatchMouse(MouseEventType.UP);
                // A click is a release over the same object that took the press.
                foreach (IMouseEventSystem target in under)
                {
                    // Example: press on A, move to B, release: B gets UP but no CLICK, and A gets
                    // neither.
                    if (this.pressed.Contains(target))
                        target.dispatchMouse(MouseEventType.CLICK);
                }
                this.pressed.Clear();
            }
        }
    }
}
