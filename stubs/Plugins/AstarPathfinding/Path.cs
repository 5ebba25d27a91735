// Stand-in for the A* Pathfinding Project's Path: one search's result, the points to walk.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        /// <summary>True when no way was found or the search was called off.</summary>
        public bool error;

        /// <summary>The points from start to end, once the search is done.</summary>
        public List<Vector3> vectorPath;

        internal bool done;

        /// <summary>Calls the search off: the path ends with error set.</summary>
        public void Error() { error = true; }

        /// <summary>Keeps the path for the claimer; paths are not pooled here, so there is nothing to hold.</summary>
        public void Claim(object o) { }

        /// <summary>Gives a claimed path up; paths are not pooled here, so there is nothing to free.</summary>
        public void Release(object o) { }
    }

    /// <summary>A path from one point to another.</summary>
    public class ABPath : Path
    {
        public Vector3 startPoint;
        public Vector3 endPoint;
    }
}
