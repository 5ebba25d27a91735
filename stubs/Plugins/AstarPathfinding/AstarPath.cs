// Stand-in for the A* Pathfinding Project's AstarPath: the scene's pathfinding component. It holds
// the graphs (AstarData), scans them on Scan and rescans a part on UpdateGraphs; Seeker searches
// the first graph.
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour
{
    /// <summary>The enabled AstarPath of the scene, or null.</summary>
    public static AstarPath active;

    public AstarData astarData = new AstarData();

    void Awake() { active = this; }

    void OnDestroy()
    {
        if (active == this) active = null;
    }

    /// <summary>Lays out every graph anew and marks the nodes that colliders block.</summary>
    public void Scan()
    {
        foreach (NavGraph graph in astarData.graphs) graph.Scan();
    }

    /// <summary>Looks again at which nodes within the bounds are blocked.</summary>
    public void UpdateGraphs(Bounds bounds)
    {
        foreach (NavGraph graph in astarData.graphs) graph.UpdateArea(bounds);
    }
}
