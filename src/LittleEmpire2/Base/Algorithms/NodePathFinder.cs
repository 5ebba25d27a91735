/*
 * Finds a path between two nodes by breadth-first search over each node's Neighbors, starting from
 * src. Each discovered node is wrapped in a LinkedNode whose Previous points to the node it was
 * reached from. When dst is met, the Previous chain is walked back to fill in Next links. The
 * caller then follows Next from the returned src node to dst.
 */
using System.Collections.Generic;

namespace LittleEmpire2.Base.Algorithms
{
    /// <summary>
    /// Doubly linked wrapper. Previous is set during the search; Next is filled only along a found
    /// path.
    /// </summary>
    public class LinkedNode<Type> where Type : class
    {
        public LinkedNode<Type> Previous;
        public Type Value;
        public LinkedNode<Type> Next;
        public LinkedNode() { }
        public LinkedNode(Type value)
        {
            Value = value;
        }
    }
    public static class NodePathFinder
    {
        public static LinkedNode<INode> FindPath(INode src, INode dst)
        {
            // Serves as the search queue and the visited record: index i is the node being
            // expanded, and entries are never removed.
            List<LinkedNode<INode>> searchedQueue = new List<LinkedNode<INode>>();
            LinkedNode<INode> srcLinkedNode = new LinkedNode<INode>(src);
            searchedQueue.Add(srcLinkedNode);
            for (int i = 0; i < searchedQueue.Count; i++)
            {
                LinkedNode<INode> current = searchedQueue[i];
                foreach (var item in current.Value.Neighbors)
                {
                    bool isSearched = false;
                    for (int j = 0; j < i; j++)
                    {
                        // Compares by reference, because == on the interface type is reference
                        // equality.
                        if (searchedQueue[j].Value == item)
                        {
                            isSearched = true;
                            break;
                        }
                    }
                    if (!isSearched)
                    {
                        LinkedNode<INode> node = new LinkedNode<INode>(item);
                        node.Previous = current;
                        searchedQueue.Add(node);
                        // dst is only tested when it turns up as a neighbour, so the search stops
                        // at its first discovery, which is a shortest hop count.
                        if (item == dst)
                        {
                            // For a path A→B→C, C.Previous is B and B.Previous is A; the loop sets
                            // B.Next=C, then A.Next=B, and stops at A, whose Previous is null.
                            LinkedNode<INode> it = node;
                            while (it.Previous != null)
                            {
                                it.Previous.Next = it;
                                it = it.Previous;
                            }
                            return srcLinkedNode;
                        }
                    }
                }
            }
            // With no path, the src node comes back with Next null.
            return srcLinkedNode;
        }
    }
}
