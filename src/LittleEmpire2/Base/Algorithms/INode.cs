/*
 * A graph node exposes its adjacent nodes as a list, for traversal algorithms.
 */
using System.Collections.Generic;

namespace LittleEmpire2.Base.Algorithms
{
    public interface INode
    {
        List<INode> Neighbors { get; }
    }
}
