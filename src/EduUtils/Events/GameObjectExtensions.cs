using UnityEngine;

namespace EduUtils.Events
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Returns the object's component of type T, adding one first when it has none.
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
                component = gameObject.AddComponent<T>();
            return component;
        }
    }
}
