using System;

namespace EduUtils.Common
{
    /// <summary>
    /// One row of a grid; an array of these makes a two dimensional array that Unity can serialize.
    /// </summary>
    [Serializable]
    public class MultiDimensionalArray<T>
    {
        public T[] elements;

        public MultiDimensionalArray(int size)
        {
            this.elements = new T[size];
        }

        public T this[int index]
        {
            get
            {
                return this.elements[index];
            }
            set
            {
                this.elements[index] = value;
            }
        }
    }
}
