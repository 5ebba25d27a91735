// Stand-in for the A* Pathfinding Project's AstarData: the list of graphs an AstarPath holds.
using System;

namespace Pathfinding
{
    public class AstarData
    {
        public NavGraph[] graphs = new NavGraph[0];

        /// <summary>Creates a graph of the given type and adds it to the list.</summary>
        public NavGraph AddGraph(Type type)
        {
            NavGraph graph = (NavGraph)Activator.CreateInstance(type);
            Array.Resize(ref graphs, graphs.Length + 1);
            graphs[graphs.Length - 1] = graph;
            return graph;
        }
    }
}
