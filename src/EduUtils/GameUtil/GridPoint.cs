using System;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// A cell of a grid: x is the row, growing downward, y the column.
    /// </summary>
    [Serializable]
    public struct GridPoint
    {
        public int x;
        public int y;

        public GridPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
