using UnityEngine;

namespace LittleEmpire2.UnityEx
{
    public static class TransformExtension
    {
        /// <summary>
        /// Puts the transform at its parent's origin, unrotated and at scale one.
        /// </summary>
        public static void ResetLocalTRS(this Transform t)
        {
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
    }
}
