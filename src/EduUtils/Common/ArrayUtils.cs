/*
 * Shuffles an int array in place by swapping each slot, from the last down, with a random slot at
 * or before it.
 */
using UnityEngine;

namespace EduUtils.Common
{
    public static class ArrayUtils
    {
        /// <summary>
        /// Shuffles the array in place.
        /// </summary>
        public static void randomize(ref int[] array)
        {
            for (int i = array.Length - 1; i > 0; i--)
            {
                // Int Random.Range excludes its max, so j falls in 0..i; for i = 3 it is 0 to 3.
                int j = Random.Range(0, i + 1);
                int tmp = array[i];
                array[i] = array[j];
                array[j] = tmp;
            }
        }
    }
}
