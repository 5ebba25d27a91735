using UnityEngine;

/// <summary>
/// Prefab half of AllianceApplyItem: one row of the alliance application list.
/// </summary>
public class XDataAllianceApplyItem : MonoBehaviour
{
    public GameObject Pic;
    public GameObject Name;
    public GameObject Location;
    public GameObject State;
    public GameObject Level;
    public int ID;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
