/*
 * Shows one row of the dispatch troops list in one of two forms: a friend help layout or a
 * chicken-run escort. Each form fills the name, a remaining-time label and up to five hero slots.
 * The init method for the form sets displayMode. Update then feeds the whole seconds reported by
 * Sync into the matching countdown until it reaches zero, when displayMode goes back to None.
 * OnCancelTroop acts by DispatchTroopsFrame.Instance.OpenModel: 0 recalls the layout, 1 asks for
 * confirmation before recalling the escort, and 2 harvests income. Successful responses replace
 * DataSysWarrior.MyDispatch and refresh the frame.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LBE.Data;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.HttpMsgSender;
using config;
using rpc;
using view;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic;
using LittleEmpire2.UnityEx;
using System;

public class DispatchTroopsItem : MonoBehaviour
{
    private enum DisplayMode { None, DispatchTroopItem, ChickenDispatchTroopItem }

    /// <summary>
    /// Target user of an escort row; it is sent with the recall request in OpenModel 1.
    /// </summary>
    private long UserId;
    /// <summary>
    /// Layout of a help row; OnCancelTroop reads its id in OpenModel 0 and 2, and its income in
    /// OpenModel 2.
    /// </summary>
    private PBViewHelpLayout CurLayout;
    public UILabel Name;
    public UILabel LeftTime;
    public UILabel Reward;
    public GameObject LeftTimeGroup;
    public UISprite[] Frms;
    public UISprite[] ItemBks, ItemIcons, QuaIcons, StarIcons;
    public UILabel BtnText;
    /// <summary>
    /// Seconds left, counted down locally in whole seconds.
    /// </summary>
    private int leftTime;
    /// <summary>
    /// Zero means not started yet; Sync seeds it on the first Update.
    /// </summary>
    private float previousSyncTime = 0;
    /// <summary>
    /// Chooses which countdown OnTimer runs; None stops counting.
    /// </summary>
    private DisplayMode displayMode = DisplayMode.None;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        int Delta = Sync();
        // The countdown steps only when at least one whole second has passed.
        if (Delta > 0)
        {
            OnTimer(Delta);
        }
    }

    /// <summary>
    /// 同步时间，这里保证和标准Time有至少1秒的同步，但由于没有权威的同步，客户端为了保证美观，就这样做吧
    /// </summary>
    /// <returns>返回与上次同步的偏差（秒）</returns>
    private int Sync()
    {
        int Delta = 0;
        // The first call only records the start time and reports 0.
        if (previousSyncTime == 0)
        {
            previousSyncTime = Time.realtimeSinceStartup;
        }
        else
        {
            // Truncates to whole seconds and advances the base by only that amount, keeping the
            // fraction. Example: a base of 8.3 at time 10.0 gives 1 and a new base of 9.3, so no
            // time is lost between frames.
            Delta = (int)(Time.realtimeSinceStartup - previousSyncTime);
            if (Delta > 0)
            {
                previousSyncTime += Delta;
            }
        }
        return Delta;
    }

    private void OnTimer(int Delta)
    {
        if (displayMode == DisplayMode.DispatchTroopItem)
        {
            AutoCountingDispatchLeftTime(Delta);
        }
        else if (displayMode == DisplayMode.ChickenDispatchTroopItem)
        {
            AutoCountingLeftTime(Delta);
        }
    }

    private void AutoCountingDispatchLeftTime(int Delta)
    {
        // A long frame can push the value below zero; it is clamped to 0, and with displayMode set
        // to None this method is not called again.
        leftTime -= Delta;
        if (leftTime <= 0)
        {
            leftTime = 0;
            displayMode = DisplayMode.None;
        }

        LeftTime.text = SysUtil.ParseSecondsToTime(leftTime);
    }
    private void InitDispatchTroopItem(PBViewHelpLayout Layout)
    {
        if (Layout == null)
        {
            return;
        }
        CurLayout = Layout;
        Name.text = Layout.friendName;
        // The counter and the label both start from the server's leftTime.
        leftTime = Layout.leftTime;
        LeftTime.text = SysUtil.ParseSecondsToTime(Layout.leftTime);
        displayMode = DisplayMode.DispatchTroopItem;
        Reward.text = Layout.income.ToString();
        // The background, icon, quality and star sprites of all five slots are hidden first; each
        // of these arrays needs at least five elements.
        for (int i = 0; i < 5; i++)
        {
            ItemBks[i].gameObject.SetActive(false);
            ItemIcons[i].gameObject.SetActive(false);
            QuaIcons[i].gameObject.SetActive(false);
            StarIcons[i].gameObject.SetActive(false);
        }
        ArmyInfo ai = new ArmyInfo();
        // Army data is decoded through PlaybackElem.ToIntsInts and ArmyInfo, using the layout's
        // armyVersion.
        ai.Initiate(PlaybackElem.ToIntsInts(Layout.armyData.ToArray()), Layout.armyVersion);
        // Slot i matches army index i, so a non-hero entry leaves a gap instead of shifting later
        // heroes left.
        for (int i = 0; i < ai.GetHeroCount(); i++)
        {
            HeroInfo hi = ai.GetHero(i);
            if (!hi.IsHero)
            {
                continue;
            }
            config.PBWarriorItemConf hiHeroConfig = App.Game.ConfigureMgr.GetWarriorConf(hi.Type);
            Frms[i].gameObject.SetActive(true);
            ItemBks[i].gameObject.SetActive(true);
            ItemIcons[i].gameObject.SetActive(true);
            QuaIcons[i].gameObject.SetActive(true);
            StarIcons[i].gameObject.SetActive(true);
            // Frame, background and decoration come from the hero's upgrade grade, the icon from
            // the warrior config of its type, and the stars from its star count.
            Frms[i].spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(hi.config.upgrade);
            ItemBks[i].spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(hi.config.upgrade);
            ItemIcons[i].spriteName = hiHeroConfig.icon;
            QuaIcons[i].spriteName = UIUtils.GetFrameDecorationByHeroGrade(hi.config.upgrade);
            StarIcons[i].spriteName = UIUtils.GetStarSpriteByHeroStar(hi.star);
        }

        // OpenModel 0 shows the timer with text_1708, and 2 hides it with text_1705; other values
        // leave the button text and the timer group unchanged.
        if(DispatchTroopsFrame.Instance.OpenModel == 0)
        {
            BtnText.text = MultilanguageMgr.GetMutiText("text_1708");
            LeftTimeGroup.SetActive(true);
        }
        else if (DispatchTroopsFrame.Instance.OpenModel == 2)
        {
            BtnText.text = MultilanguageMgr.GetMutiText("text_1705");
            LeftTimeGroup.SetActive(false);
        }
    }

    private void InitChickenDispatchTroopItem(PBViewChickenRunEscort.PBSingleEscort escort)
    {
        if (escort == null)
        {
            return;
        }
        UserId = escort.targetUserId;
        Name.text = escort.name;
        // Only an escort that has started counts down; otherwise the time label is cleared and no
        // countdown runs.
        if (escort.start)
        {
            LeftTime.text = SysUtil.ParseSecondsToTime(escort.remainTime);
            leftTime = escort.remainTime;

            displayMode = DisplayMode.ChickenDispatchTroopItem;
        }
        else
        {
            displayMode = DisplayMode.None;
            LeftTime.text = string.Empty;
        }
        // Hides the reward display two levels above the Reward label for escort rows.
        Reward.transform.parent.parent.gameObject.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            ItemBks[i].gameObject.SetActive(false);
            ItemIcons[i].gameObject.SetActive(false);
            QuaIcons[i].gameObject.SetActive(false);
            StarIcons[i].gameObject.SetActive(false);
        }
        DataSysWarrior dsw = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        for (int i = 0; i < escort.heroIds.Count; i++)
        {
            // Hero ids are looked up among the player's own heroes by gid; an id with no match
            // leaves its slot hidden.
            PBViewHero hi = dsw.GetHeroWithSameGid(escort.heroIds[i]);
            if(hi == null)
            {
                continue;
            }
            config.PBWarriorItemConf hiHeroConfig = App.Game.ConfigureMgr.GetWarriorConf(hi.gid);
            Frms[i].gameObject.SetActive(true);
            ItemBks[i].gameObject.SetActive(true);
            ItemIcons[i].gameObject.SetActive(true);
            QuaIcons[i].gameObject.SetActive(true);
            StarIcons[i].gameObject.SetActive(true);
            Frms[i].spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(hi.upgrade);
            ItemBks[i].spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(hi.upgrade);
            ItemIcons[i].spriteName = hiHeroConfig.icon;
            QuaIcons[i].spriteName = UIUtils.GetFrameDecorationByHeroGrade(hi.upgrade);
            StarIcons[i].spriteName = UIUtils.GetStarSpriteByHeroStar(hi.star);
        }
    }

    private void AutoCountingLeftTime(int Delta)
    {
        leftTime -= Delta;
        if (leftTime <= 0)
        {
            leftTime = 0;
            displayMode = DisplayMode.None;

            // When an escort's time runs out, the UIButton on the parent of BtnText is disabled,
            // so that parent must carry one.
            BtnText.gameObject.transform.parent.GetComponent<UIButton>().isEnabled = false;
        }

        LeftTime.text = SysUtil.ParseSecondsToTime(leftTime);
    }

    /// <summary>
    /// 立刻撤回按钮按下的时候处理
    /// </summary>
    public void OnCancelTroop()
    {
        Debug.Log("OnCancelTroop");
        if(DispatchTroopsFrame.Instance.OpenModel == 0)
        {
            // 发送消息立刻撤回部队 
            HttpCityDefenseSender.SendCageFriendCancelLayoutMessage(CurLayout.id, (req, msg) =>
            {

                // A null message leaves the list as it was; on success the local dispatch list is
                // replaced wholesale by the server's list and the frame is redrawn.
                if (msg != null)
                {
                    PBCageFriendCancelLayout cfcl = msg.cageFriendCancelLayout;
                    if (cfcl.commonResponse.success)
                    {
                        DataSysWarrior dsw = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                        dsw.MyDispatch.Clear();
                        dsw.MyDispatch.AddRange(cfcl.response.helpLayout);
                        DispatchTroopsFrame.Instance.Refresh();

                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1770"));
                    }
                }
            });
        }
        else if (DispatchTroopsFrame.Instance.OpenModel == 1)
        {
            // 小鸡被偷的时候显示撤回按钮
            UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1684"), false, string.Empty, string.Empty, string.Empty,
                                   string.Empty, MultilanguageMgr.GetMutiText("text_98"), MultilanguageMgr.GetMutiText("text_13")
                                   , string.Empty, null, () =>
                                   {
                // The first callback only closes the frame; the second also sends the chicken-run
                // recall for UserId and closes without waiting for a reply.
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.DispatchTroopsFrame);
            }, () =>
                                   {
                HttpChickenRunSender.SendChickenRunBack(UserId);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.DispatchTroopsFrame);
            });
        }
        else if (DispatchTroopsFrame.Instance.OpenModel == 2 && CurLayout.income > 0)
        {
            // 立即收取玩家的收益
            HttpCityDefenseSender.SendCageDefenseHarvestMessage(CurLayout.id, (req, msg) =>
            {
                
                if (msg != null)
                {
                    // Harvest is requested only when the layout has income above zero; the toast
                    // fills {0} and {1} with the name and income shown in this row.
                    PBCageDefenseHarvest cdh = msg.cageDefenseHarvest;
                    if (cdh.commonResponse.success)
                    {
                        DataSysWarrior dsw = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                        dsw.MyDispatch.Clear();
                        dsw.MyDispatch.AddRange(cdh.response.helpLayout);
                        DispatchTroopsFrame.Instance.Refresh();
                        string TempStr = MultilanguageMgr.GetMutiText("text_1651");
                        // The placeholders are replaced as plain text instead of through
                        // string.Format.
                        TempStr = TempStr.Replace("{0}", Name.text);
                        TempStr = TempStr.Replace("{1}", Reward.text);
                        UICommon.ShowToast(TempStr);
                    }
                }
            });
        }
    }

    private void Awake()
    {
        // References on the XData component override the public fields; without that component,
        // the fields keep their inspector values.
        XDataDispatchTroopsItem instance = GetComponent<XDataDispatchTroopsItem>();
        if (instance != null)
        {
            Name = instance.Name;
            LeftTime = instance.LeftTime;
            Reward = instance.Reward;
            enabled = instance.enabled;
            Frms = instance.Frms;
            ItemBks = instance.ItemBks;
            ItemIcons = instance.ItemIcons;
            QuaIcons = instance.QuaIcons;
            StarIcons = instance.StarIcons;
            BtnText = instance.BtnText;
            LeftTimeGroup = instance.LeftTimeGroup;
        }
    }
}
