using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Marks the object of an explosion animation.
    /// </summary>
    public class ExplosionEvent : MonoBehaviour
    {
    }
}
