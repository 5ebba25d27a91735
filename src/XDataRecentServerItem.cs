/*
 * Holds server, zone and name labels, and registers this GameObject with CodeUpdateManager under
 * its class name in Awake.
 */
using UnityEngine;

public class XDataRecentServerItem : MonoBehaviour
{
    public UILabel Server;
    public UILabel Zone;
    public UILabel Name;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
