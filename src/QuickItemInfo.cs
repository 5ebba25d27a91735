/*
 * Stores an item gid with its level, count flag, upgrade and star, and on click passes them to
 * UIUtils.OnIconClickShowTips to show the item's tip.
 */
using UnityEngine;
using config;
using LittleEmpire2.GameLogic.UI.Utils;

public class QuickItemInfo : MonoBehaviour
{
    private int Gid;
    private int Level;
    private bool NeedShowNum;
    private int upgrade;
    private int star;

    public void Init(int itemGid, int level = 0, bool needShowNum = false, int upgrade = 0, int star = 0)
    {
        this.Gid = itemGid;
        this.Level = level;
        this.NeedShowNum = needShowNum;
        this.upgrade = upgrade;
        this.star = star;
    }

    private void OnClick()
    {
        UIUtils.OnIconClickShowTips(Gid, Level, NeedShowNum, upgrade, star);
    }

    /// <summary>
    /// Copies the gid, level, count flag and enabled state from XDataQuickItemInfo; upgrade and
    /// star stay 0 until Init sets them.
    /// </summary>
    private void Awake()
    {
        XDataQuickItemInfo info = this.GetComponent<XDataQuickItemInfo>();
        if( null != info)
        {
            this.enabled = info.enabled;
            this.Gid = info.Gid;
            this.Level = info.Level;
            this.NeedShowNum = info.NeedShowNum;
        }
    }
}
