// Stand-in for the A* Pathfinding Project's Seeker: the component that asks for paths. The search
// runs on the next frame, in the first graph of AstarPath.active, and pathCallback gets the path.
using UnityEngine;

namespace Pathfinding
{
    public class Seeker : MonoBehaviour
    {
        public OnPathDelegate pathCallback;

        ABPath current;

        /// <summary>Asks for a path; a search still waiting is called off.</summary>
        public Path StartPath(Vector3 start, Vector3 end)
        {
            if (current != null && !current.done) current.Error();
            current = new ABPath { startPoint = start, endPoint = end };
            return current;
        }

        public bool IsDone() { return current == null || current.done; }

        public Path GetCurrentPath() { return current; }

        void Update()
        {
            if (current == null || current.done) return;
            ABPath path = current;
            if (!path.error)
            {
                AstarPath astar = AstarPath.active;
                if (astar != null && astar.astarData.graphs.Length > 0) path.vectorPath = astar.astarData.graphs[0].Search(path.startPoint, path.endPoint);
                path.error = path.vectorPath == null;
            }
            path.done = true;
            if (pathCallback != null) pathCallback(path);
        }
    }
}
