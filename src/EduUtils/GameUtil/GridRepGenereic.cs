/*
 * Keeps a grid of T as rows of TArray and finds where elements sit and what lies next to them.
 * Element lookups go through getPositionOfDirectChild, a linear scan. The neighbor getters first
 * find the element's cell, then step one row or column, and getAt turns any step off the grid into
 * null. Rows may differ in length, since isInside checks y against the length of its own row.
 * getNeighbors works on points rather than elements and returns only cells inside the grid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Common;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// A grid kept as rows of TArray: x is the row, growing downward, y the column. Enumerating it
    /// gives every element, row by row.
    /// </summary>
    public class GridRepGenereic<T, TArray> : MonoBehaviour, IEnumerable<T>
        where T : class
        where TArray : MultiDimensionalArray<T>
    {
        public TArray[] rows;

        public TArray this[int x]
        {
            get
            {
                return this.rows[x];
            }
        }

        /// <summary>
        /// The number of rows.
        /// </summary>
        public int Length
        {
            get
            {
                return this.rows.Length;
            }
        }

        /// <summary>
        /// The position of element in the grid, or (-1, -1) when it is not in the grid.
        /// </summary>
        public GridPoint getPositionOfDirectChild(T element)
        {
            for (int x = 0; x < this.rows.Length; x++)
            {
                for (int y = 0; y < this.rows[x].elements.Length; y++)
                {
                    // Rows are scanned top to bottom, so an element stored twice reports its first
                    // cell. In this generic code, == compares references.
                    if (this.rows[x][y] == element)
                        return new GridPoint(x, y);
                }
            }
            // Every step from (-1, -1) leaves the grid, so each neighbor getter returns null for
            // an element that is not in the grid.
            return new GridPoint(-1, -1);
        }

        public T getAbove(T element)
        {
            GridPoint p = this.getPositionOfDirectChild(element);
            // Example: an element at (1, 2) gives the element at (0, 2); one in row 0 gives null.
            return this.getAt(p.x - 1, p.y);
        }

        public T getBelow(T element)
        {
            GridPoint p = this.getPositionOfDirectChild(element);
            return this.getAt(p.x + 1, p.y);
        }

        public T getToLeft(T element)
        {
            GridPoint p = this.getPositionOfDirectChild(element);
            return this.getAt(p.x, p.y - 1);
        }

        public T getToRight(T element)
        {
            GridPoint p = this.getPositionOfDirectChild(element);
            return this.getAt(p.x, p.y + 1);
        }

        public bool hasAbove(T element)
        {
            // This is also false when the neighbor cell exists but holds null.
            return this.getAbove(element) != null;
        }

        public bool hasBelow(T element)
        {
            return this.getBelow(element) != null;
        }

        public bool hasToLeft(T element)
        {
            return this.getToLeft(element) != null;
        }

        public bool hasToRight(T element)
        {
            return this.getToRight(element) != null;
        }

        /// <summary>
        /// The cells above, below, left and right of point that lie inside the grid, in that order,
        /// followed by the diagonal ones when diagonals is true.
        /// </summary>
        public GridPoint[] getNeighbors(GridPoint point, bool diagonals)
        {
            // Offsets go up, down, left, right; the result keeps this order.
            List<GridPoint> offsets = new List<GridPoint>
            {
                new GridPoint(-1, 0), new GridPoint(1, 0), new GridPoint(0, -1), new GridPoint(0, 1)
            };
            if (diagonals)
            {
                offsets.Add(new GridPoint(-1, -1));
                offsets.Add(new GridPoint(-1, 1));
                offsets.Add(new GridPoint(1, -1));
                offsets.Add(new GridPoint(1, 1));
            }

            List<GridPoint> neighbors = new List<GridPoint>();
            foreach (GridPoint offset in offsets)
            {
                GridPoint neighbor = new GridPoint(point.x + offset.x, point.y + offset.y);
                // Example: (0, 0) in a 2x3 grid without diagonals yields (1, 0) and (0, 1).
                if (this.isInside(neighbor.x, neighbor.y))
                    neighbors.Add(neighbor);
            }
            return neighbors.ToArray();
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (TArray row in this.rows)
            {
                foreach (T element in row.elements)
                    yield return element;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private bool isInside(int x, int y)
        {
            // x is tested first, so rows[x] is only read for a valid row.
            return x >= 0 && x < this.rows.Length && y >= 0 && y < this.rows[x].elements.Length;
        }

        private T getAt(int x, int y)
        {
            return this.isInside(x, y) ? this.rows[x][y] : null;
        }
    }
}
