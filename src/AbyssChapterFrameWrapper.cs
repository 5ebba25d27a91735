/*
 * Shows one abyss chapter: its name, the tickets it costs and the player owns, whether the
 * player's level has reached it, and each item its levels can drop, and handles the player's
 * entry. SetConfig stores the chapter and fills the window, and OnEntryBtn works from that stored
 * chapter. A chapter the player already has data for, with a status other than reset, is reopened
 * on the field without a request. Otherwise the entry request goes out only when the player owns
 * enough tickets, and the chapter opens on the field once the response arrives.
 */
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using UnityEngine;
using view;

/// <summary>
/// 深渊副本章节窗口 Wrapper: the chapter's ticket cost and drops, and the entry into it.
/// </summary>
public class AbyssChapterFrameWrapper : MonoBehaviour
{
    public XDataAbyssChapterFrameWrapper BaseType;

    private AbyssInstanceConfig config;

    void Awake()
    {
        BaseType = GetComponent<XDataAbyssChapterFrameWrapper>();
        if (BaseType != null)
            enabled = BaseType.enabled;
    }

    public void SetConfig(AbyssInstanceConfig config)
    {
        this.config = config;
        // With no chapter, the window keeps what it last showed.
        if (config != null)
            RefreshUI();
    }

    private void RefreshUI()
    {
        // Covers a SetConfig call that arrives before Awake has looked up the XData half.
        if (BaseType == null)
            BaseType = GetComponent<XDataAbyssChapterFrameWrapper>();

        var itemSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
        var ticketConf = App.Game.ConfigureMgr.GetItemConf(config.OpenCost.type);
        BaseType.TitleLabel.text = MultilanguageMgr.GetMutiText(config.NameID);
        // The cost icon and the owned-count icon both take the ticket item's icon.
        BaseType.TicketIcon.spriteName = BaseType.OwnedTicketIcon.spriteName = ticketConf.icon;
        BaseType.CostTicketLabel.text = config.OpenCost.count.ToString();
        BaseType.TicketLabel.text = itemSys.GetItemCount(config.OpenCost.type).ToString();

        // Below the chapter's open level only the level needed shows, and there is no entry.
        bool locked = AbyssFrameWrapper.ActiveInstance != null && AbyssFrameWrapper.ActiveInstance.IsInsufficientLevel(config.OpenLevel);
        BaseType.LockedGroup.SetActive(locked);
        BaseType.UnlockedGroup.SetActive(!locked);
        BaseType.EntryBtn.SetActive(!locked);
        // The parentheses make this an integer sum before it is joined to the text. For OpenLevel
        // 9 the label ends in "10"; without them it would end in "91".
        BaseType.LockedLabel.text = MultilanguageMgr.GetMutiText("extra_level") + (config.OpenLevel + 1);

        // The drops of all the chapter's levels, each item once.
        BaseType.Grid.gameObject.RemoveAllChildren();
        var shown = new List<int>();
        // For example, levels dropping {3, 5} and {5, 7} show the three items 3, 5 and 7 in that
        // order.
        foreach (var level in App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetLevelConfigSetForInstance(config.InstanceID).Values)
        {
            foreach (var drop in level.Drops)
            {
                if (shown.Contains(drop))
                    continue;
                shown.Add(drop);
                var go = NGUITools.AddChild(BaseType.Grid.gameObject, BaseType.XDataDropItem.gameObject);
                go.SetActive(true);
                go.EnsureComponent<AbyssDropItem>().SetGid(drop);
            }
        }
        // This asks the NGUI grid to lay out the newly added children.
        BaseType.Grid.repositionNow = true;
    }

    public void OnCloseBtn()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AbyssChapterFrame);
    }

    /// <summary>
    /// A chapter already in play is only shown; otherwise entering it costs its tickets.
    /// </summary>
    public void OnEntryBtn()
    {
        var abyssSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
        var itemSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
        PBViewUserAbyssInstance instanceData = abyssSys.GetInstanceData(config.InstanceID);
        // The lambda uses this copy of the chapter that was entered.
        var entered = config;
        if (instanceData != null && instanceData.status != AbyssField.InstanceStatusReset)
        {
            OnCloseBtn();
            if (AbyssField.ActiveField != null)
                AbyssField.ActiveField.ActivateChapter(entered, true);
        }
        else if (itemSys.GetItemCount(config.OpenCost.type) < config.OpenCost.count)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1881"));
        }
        else
        {
            LittleEmpire2.GameLogic.HttpMsgSender.HttpAbyssSender.SendEnterRequest(config.InstanceID, (req, resp) =>
            {
                OnCloseBtn();
                if (AbyssField.ActiveField != null)
                    AbyssField.ActiveField.ActivateChapter(entered, true);
            });
        }
    }
}
