using UnityEngine;
using EduUtils.Events;

namespace EduUtils.Common
{
    /// <summary>
    /// The game camera and the pointer position on screen. It sits on the main camera.
    /// </summary>
    public class EDUCam : MonoBehaviour
    {
        private static EDUCam instance;

        public static EDUCam Instance
        {
            get
            {
                if (instance == null)
                    instance = Camera.main.gameObject.GetOrAddComponent<EDUCam>();
                return instance;
            }
        }

        public Camera attachedCamera
        {
            get
            {
                return this.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// The pointer position in screen coordinates.
        /// </summary>
        public Vector3 mousePosition
        {
            get
            {
                return Input.mousePosition;
            }
        }
    }
}
