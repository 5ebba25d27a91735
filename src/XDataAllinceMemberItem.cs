using UnityEngine;

/// <summary>
/// Prefab half of AllinceMemberItem: one member row of the alliance member list.
/// </summary>
public class XDataAllinceMemberItem : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Name;
    public UILabel Level;
    public UILabel Honor;
    public UISprite StatusIcon;
    public GameObject JailObj;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
