using UnityEngine;

/// <summary>
/// Prefab half of AllianceIconContainer: the icon slots of one row of the alliance icon chooser.
/// </summary>
public class XDataAllianceIconContainer : MonoBehaviour
{
    public GameObject[] Items;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
