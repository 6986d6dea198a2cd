using System;
using EduUtils.Common;

namespace EduUtils.Visual
{
    /// <summary>
    /// One row of sprite sequences; an array of these forms a grid that Unity can serialize.
    /// </summary>
    [Serializable]
    public class MultiDimensionalSpriteArray : MultiDimensionalArray<ObjectSequence>
    {
        public MultiDimensionalSpriteArray(int size) : base(size)
        {
        }
    }
}
