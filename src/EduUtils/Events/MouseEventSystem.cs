using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Unity components cannot be generic, so this fixes the type argument to GameObject.
    /// </summary>
    public class MouseEventSystem : GenericMouseEvent<GameObject>
    {
    }
}
