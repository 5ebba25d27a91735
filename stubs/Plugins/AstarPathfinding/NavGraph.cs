// Stand-in for the A* Pathfinding Project's NavGraph: the base of the graphs that AstarData holds.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public abstract class NavGraph
    {
        internal abstract void Scan();

        internal abstract void UpdateArea(Bounds bounds);

        /// <summary>The points of a shortest walkable way from start to end, or null when there is none.</summary>
        internal abstract List<Vector3> Search(Vector3 start, Vector3 end);
    }
}
