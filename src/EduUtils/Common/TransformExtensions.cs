using UnityEngine;

namespace EduUtils.Common
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Turns the transform around z so that its +x axis points at the target.
        /// </summary>
        public static void LookAt2D(this Transform transform, Vector3 target)
        {
            Vector3 direction = target - transform.position;
            transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        }
    }
}
