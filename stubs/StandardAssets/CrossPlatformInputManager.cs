// Stand-in for Unity Standard Assets' CrossPlatformInputManager (UnityStandardAssets.CrossPlatformInput):
// the keyboard axis and button that the game reads.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        // "Horizontal": -1 for left arrow or A, 1 for right arrow or D, 0 for both or neither.
        public static float GetAxis(string name)
        {
            float axis = 0f;
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            {
                axis -= 1f;
            }
            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            {
                axis += 1f;
            }
            return axis;
        }

        // "Jump": the space key went down this frame.
        public static bool GetButtonDown(string name)
        {
            return Input.GetKeyDown(KeyCode.Space);
        }
    }
}
