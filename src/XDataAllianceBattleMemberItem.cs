using UnityEngine;

/// <summary>
/// Prefab half of AllianceBattleMemberItem: one member row of the alliance battle overview.
/// </summary>
public class XDataAllianceBattleMemberItem : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Name;
    public UILabel Level;
    public UILabel Power;
    public UISprite StatusIcon;
    public UISprite SelectedMark;
    public UILabel IsActiveMember;
    public bool EnableGroupSelected;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
