/*
 * Point-in-rectangle tests. The include-edge form counts points on the border as inside, and the
 * exclude-edge form counts them as outside, so a point exactly at xMin passes only the first.
 */
using UnityEngine;

namespace LittleEmpire2.UnityEx
{
    public static class RectExtension
    {
        public static bool ContainsIncludeEdge(this Rect rect, Vector2 p)
        {
            return rect.xMin <= p.x && rect.xMax >= p.x && rect.yMin <= p.y && rect.yMax >= p.y;
        }

        public static bool ContainsExcludeEdge(this Rect rect, Vector2 p)
        {
            return rect.xMin < p.x && rect.xMax > p.x && rect.yMin < p.y && rect.yMax > p.y;
        }
    }
}
