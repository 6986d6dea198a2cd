using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Unity components cannot be generic, so this fixes the grid to game objects.
    /// </summary>
    public class GridRep : GridRepGenereic<GameObject, MultiDimensionalGameObjectArray>
    {
    }
}
