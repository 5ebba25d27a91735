/*
 * Stores a per-axis rotationsPerSecond and an ignoreTimeScale flag, and binds with
 * CodeUpdateManager on Awake.
 */
using UnityEngine;

/// <summary>
/// Lists the component under this path in the Add Component menu.
/// </summary>
[AddComponentMenu("NGUI/Examples/Spin")]
public class XDataSpin : MonoBehaviour
{
    public Vector3 rotationsPerSecond = new Vector3(0f, .1f, 0f);
    public bool ignoreTimeScale;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
