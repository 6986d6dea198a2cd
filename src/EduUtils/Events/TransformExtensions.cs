using UnityEngine;

namespace EduUtils.Events
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Sets the z angle in degrees, keeping x and y.
        /// </summary>
        public static void set2DRotation(this Transform transform, float angle)
        {
            Vector3 euler = transform.eulerAngles;
            transform.eulerAngles = new Vector3(euler.x, euler.y, angle);
        }

        /// <summary>
        /// Returns the z angle in degrees.
        /// </summary>
        public static float get2DRotation(this Transform transform)
        {
            return transform.eulerAngles.z;
        }
    }
}
