/*
 * Fixes the grid row type to GameObject so Unity can serialize it.
 */
using System;
using UnityEngine;
using EduUtils.Common;

namespace EduUtils.GameUtil
{
    [Serializable]
    public class MultiDimensionalGameObjectArray : MultiDimensionalArray<GameObject>
    {
        public MultiDimensionalGameObjectArray(int size) : base(size)
        {
        }
    }
}
