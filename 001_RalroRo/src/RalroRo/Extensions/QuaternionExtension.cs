/*
 * Converts rotations to and from Vector4 component by component, with w last and no normalization,
 * and builds rotations about the Z axis for 2D use.
 */
using UnityEngine;

namespace RalroRo.Extensions
{
    public static class QuaternionExtension
    {
        public static Vector4 ToVector4(this Quaternion q)
        {
            return new Vector4(q.x, q.y, q.z, q.w);
        }

        public static Quaternion ToQuaternion(this Vector4 q)
        {
            return new Quaternion(q.x, q.y, q.z, q.w);
        }

        /// <summary>
        /// Ignores z: from (0,0) to (0,1) gives atan2(1,0) = 90 degrees about Z, and equal points
        /// give 0, the identity rotation.
        /// </summary>
        public static Quaternion LookRotation2D(this Vector3 from, Vector3 to)
        {
            var direction = to - from;
            return Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg, Vector3.forward);
        }

        /// <summary>
        /// The int overload of Random.Range excludes its maximum, so the angle is a whole number of
        /// degrees from 0 to 359; each read returns a new random rotation.
        /// </summary>
        public static Quaternion RandomZ { get { return Quaternion.Euler(0f, 0f, Random.Range(0, 360)); } }
    }
}
