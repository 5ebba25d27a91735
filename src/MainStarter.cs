using UnityEngine;

/// <summary>
/// Real half of XDataMainStarter on the start scene's object. The prefab half does the starting:
/// it creates the CodeUpdateObject before the object's other halves (XDataMain binds Main) are
/// bound; this half only has to exist for CodeUpdateManager.bind to find it.
/// </summary>
public class MainStarter : MonoBehaviour
{
}
