using UnityEngine;
using System;

namespace EduUtils.Visual
{
    /// <summary>
    /// This class calculates time for moving objects based on their distances.
    /// </summary>
    [Serializable]
    public class TimeCalculator
    {


        [ReadOnly]
        [SerializeField]
        private float _distance;
        [ReadOnly]
        [SerializeField]
        private float _time;

        /// <summary>
        /// Construct the calculator that calculates time for movement of the object with the same speed
        /// </summary>
        /// <param name="refPoint1">First position of reference point the object (e.g. Transform.position).</param>
        /// <param name="refPoint2">Second position of reference point the object (e.g. Transform.position).</param>
        /// <param name="time">Time the object travel from refPoint 1 to 2 .</param>
        /// <exception cref="Exception">Distance difference (refPoint1-refPoit2) is 0. This is safety measure</exception>
        public TimeCalculator(Vector3 refPoint1, Vector3 refPoint2, float time) :
            this(Vector3.Distance(refPoint1, refPoint2), time)
        {
        }

        /// <summary>
        /// Construct the calculator that calculates time for movement of the object with the same
        /// </summary>
        /// <param name="distance">Travel distance.</param>
        /// <param name="time">Time travel for travelDistance.</param>
        /// <exception cref="Exception">Thrown if distance or time is 0. Divide by zero is not possible.</exception>
        public TimeCalculator(float distance, float time)
        {
            // calcTime divides by the distance, so a zero distance is rejected here; a zero time
            // is rejected too.
            if (distance == 0 || time == 0)
                throw new Exception("Distance and/or time cannot be 0");

            _distance = distance;
            _time = time;
        }

        /// <summary>
        /// Gets the distance.
        /// </summary>
        public float Distance
        {
            get
            {
                return _distance;
            }
        }

        /// <summary>
        /// Gets the time.
        /// </summary>
        public float Time
        {
            get
            {
                return _time;
            }
        }

        #region Public Functions

        /// <summary>
        /// Calculates the time.
        /// </summary>
        /// <returns>The time.</returns>
        /// <param name="point1">New Reference point 1.</param>
        /// <param name="point2">New Reference Point 2.</param>
        public float calcTime(Vector3 point1, Vector3 point2)
        {
            // Uses straight-line distance, so direction does not matter.
            return calcTime(Vector3.Distance(point1, point2));
        }

        /// <summary>
        /// Calculates new time based on new distance
        /// </summary>
        /// <returns>The time.</returns>
        /// <param name="newDistance">New distance.</param>
        public float calcTime(float newDistance)
        {
            // Time scales linearly with distance at a constant speed; with a reference of 2 units
            // in 1s, 3 units take 1.5s, and zero distance takes zero time.
            return newDistance * this._time / this._distance;
        }
        #endregion


    }
}
