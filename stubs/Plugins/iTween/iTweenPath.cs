// Stand-in for iTween's path component (iTweenPath): a named list of points placed in a scene;
// each enabled one can be looked up by its name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = string.Empty;

    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() { paths[pathName] = this; }

    void OnDisable()
    {
        if (paths.TryGetValue(pathName, out iTweenPath path) && path == this) paths.Remove(pathName);
    }

    /// <summary>The points of the enabled path of that name, or null when there is none.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        return paths.TryGetValue(requestedName, out iTweenPath path) ? path.nodes.ToArray() : null;
    }
}
