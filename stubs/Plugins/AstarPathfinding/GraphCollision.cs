// Stand-in for the A* Pathfinding Project's GraphCollision: which colliders block a grid's nodes.
using UnityEngine;

namespace Pathfinding
{
    public class GraphCollision
    {
        /// <summary>Whether nodes are set on the ground below them; the stand-in's nodes lie flat at the grid's height.</summary>
        public bool heightCheck = true;

        /// <summary>The layers whose colliders block the nodes they cover.</summary>
        public LayerMask mask = -1;
    }
}
