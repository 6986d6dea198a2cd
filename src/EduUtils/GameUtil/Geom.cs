using UnityEngine;

namespace EduUtils.GameUtil
{
    public static class Geom
    {
        /// <summary>
        /// Pushes the object's body with the given force, in the direction from from toward toward.
        /// </summary>
        public static void launchObj(GameObject obj, Vector3 from, Vector3 toward, float force)
        {
            Vector3 direction = (toward - from).normalized;
            obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(direction.x, direction.y) * force);
        }
    }
}
