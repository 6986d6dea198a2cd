// Stand-in for UnityEngine.Input: the pointer, the left button and keys that the driver (Player)
// feeds, with the edges (Down/Up) of the current frame; also sends OnMouseDown/Up/Drag/Enter/Exit
// to the object under the pointer, as Unity does.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool button, lastButton;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>(), frameKeys = new HashSet<KeyCode>();
        static bool frameButton;
        static GameObject hovered, pressed;

        internal static void Clear()
        {
            mousePosition = Vector3.zero;
            button = lastButton = frameButton = false;
            keys.Clear();
            lastKeys.Clear();
            frameKeys.Clear();
            hovered = pressed = null;
        }

        internal static void BeginFrame()
        {
            lastButton = frameButton;
            frameButton = button;
            lastKeys = frameKeys;
            frameKeys = new HashSet<KeyCode>(keys);
        }

        /// <summary>
        /// Only button 0 is tracked here: any other button number gives false, while Unity also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int b) { return b == 0 && frameButton && !lastButton; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && !frameButton && lastButton; }
        public static bool GetKey(KeyCode key) { return frameKeys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return frameKeys.Contains(key) && !lastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !frameKeys.Contains(key) && lastKeys.Contains(key); }

        internal static void SendMouseMessages()
        {
            Camera cam = Camera.main;
            if (cam == null)
            {
                return;
            }
            Collider2D top = Physics2D.OverlapPointAll(cam.ScreenToWorldPoint(mousePosition))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
            GameObject over = top == null ? null : top.gameObject;
            if (hovered != over)
            {
                if (hovered != null)
                {
                    Player.SendToScripts(hovered, "OnMouseExit");
                }
                if (over != null)
                {
                    Player.SendToScripts(over, "OnMouseEnter");
                }
                hovered = over;
            }
            if (GetMouseButtonDown(0) && over != null)
            {
                pressed = over;
                Player.SendToScripts(over, "OnMouseDown");
            }
            else if (frameButton && pressed != null)
            {
                Player.SendToScripts(pressed, "OnMouseDrag");
            }
            if (GetMouseButtonUp(0) && pressed != null)
            {
                Player.SendToScripts(pressed, "OnMouseUp");
                pressed = null;
            }
        }
    }
}
