using UnityEngine;

namespace EduUtils.Events
{
    public enum KeyboardEventType
    {
        UP, DOWN, PRESSED
    }

    public enum MouseEventType
    {
        CLICK, DOUBLE_CLICK, OVER, ENTER, DOWN, PRESSED, UP, EXIT
    }
}
