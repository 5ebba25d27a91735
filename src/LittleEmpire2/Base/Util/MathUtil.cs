using UnityEngine;

namespace LittleEmpire2.Base.Util
{
    public static class MathUtil
    {
        /// <summary>
        /// True for bounds that cannot be tested: a centre or extent that is NaN or infinite.
        /// </summary>
        public static bool IsBoundsInvalide(Bounds bounds)
        {
            return IsInvalid(bounds.center) || IsInvalid(bounds.extents);
        }

        /// <summary>
        /// The value held between min and max.
        /// </summary>
        public static float ConstrainValue(float min, float value, float max)
        {
            return Mathf.Clamp(value, min, max);
        }

        /// <summary>
        /// The point at t (0 to 1) on the cubic Bezier curve from p0 to p1 with control points c0
        /// and c1.
        /// </summary>
        public static Vector3 Bezier2(Vector3 p0, Vector3 c0, Vector3 c1, Vector3 p1, float t)
        {
            float u = 1f - t;
            return u * u * u * p0 + 3f * u * u * t * c0 + 3f * u * t * t * c1 + t * t * t * p1;
        }

        private static bool IsInvalid(Vector3 v)
        {
            return float.IsNaN(v.x) || float.IsNaN(v.y) || float.IsNaN(v.z)
                || float.IsInfinity(v.x) || float.IsInfinity(v.y) || float.IsInfinity(v.z);
        }
    }
}
