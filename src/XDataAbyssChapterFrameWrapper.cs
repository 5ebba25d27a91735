/*
 * Holds Inspector-assigned widget references for an abyss chapter panel. On Awake it registers its
 * GameObject with the CodeUpdateManager singleton under its runtime type name. Start and the two
 * button handlers have empty bodies.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAbyssChapterFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public void OnCloseBtn()
    {
    }

    public void OnEntryBtn()
    {
    }

    public UILabel TitleLabel;
    public UILabel DescLabel;
    public UILabel TicketLabel;
    public UILabel CostTicketLabel;
    public XDataAbyssDropItem XDataDropItem;
    public UIGrid Grid;
    public UnityEngine.GameObject LockedGroup;
    public UnityEngine.GameObject UnlockedGroup;
    public UnityEngine.GameObject EntryBtn;
    public UILabel LockedLabel;
    public UISprite TicketIcon;
    public UISprite OwnedTicketIcon;
}
