/*
 * Drives the alliance-war overview panel. The left side shows the player's own alliance, the right
 * side shows the matched opponent, and a list shows the members chosen to fight. Awake copies UI
 * references from an XDataAllianceBattleOverViewFrameWrapper on the same object. InitUI then
 * clears the opponent side and rebuilds status, opponent and list from cached static data only
 * when AllianceBattleOverViewFrame.RefreshOldData is set. The remaining war time lives in static
 * fields of DataSysAlliance, which MinusOneSecond decrements each tick, and the button handlers
 * check title and war status before acting.
 */
using LittleEmpire2.GameLogic.UI;
using System.Collections;
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class AllianceBattleOverViewFrameWrapper : MonoBehaviour
{
    // Minimum duration for battle map button
    private const float MinBattleMapButtonDuration = 1f;

    public LotteryItem LeftIcon;
	public UILabel LeftName;
	public UILabel LeftRank;
	
	public LotteryItem RightIcon;
	public UILabel RightName;
	public UILabel RightRank;
	
	public InfiniteListPopulator listPopulator;

	public GameObject TimeObject;
	
	public UILabel TimeDesc;
	public UILabel Timer;
	public GameObject OppObject;
	public GameObject NoOppHint;
	

	public GameObject ChangeFightPlayerButton;

	/// <summary>
	/// Holds the Time.time of the last accepted war-map click. Because it starts at 0, a click
	/// while Time.time is still under one second is ignored too.
	/// </summary>
	float lastBattleMapButtonTriggerTime;

	/// <summary>
	/// These are the sort keys for alliance members in RefreshUIByServerData, chained in the order
	/// title, then powerRank, then level.
	/// </summary>
	static CompareChain<PBViewAllianceMember>.FieldGetter<int> titleGetter = (item) => item.title;
    static CompareChain<PBViewAllianceMember>.FieldGetter<int> powerRankGetter = (item) => item.powerRank;
	static CompareChain<PBViewAllianceMember>.FieldGetter<int> levelGetter = (item) => item.level;

    void InitUI()
    {
        // The opponent side starts empty, so nothing from an earlier opening stays visible until
        // RefreshUIByServerData fills it.
        OppObject.SetActive(false);
        NoOppHint.SetActive(false);
        RightIcon.RefreshEmpty();
        RightName.text = string.Empty;
        RightRank.text = string.Empty;
        Timer.text = string.Empty;

        DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBViewAllianceSimple allianceSimple = dataUser.ViewUser.alliance.allianceSimple;
        LeftIcon.RefreshItemByGid(allianceSimple.icon, 0, 0);
        LeftName.text = allianceSimple.allianceName;
        LeftRank.text = allianceSimple.rank.ToString();

        TimeObject.SetActive(false);

        // The flag is cleared after use, so the rebuild happens once each time it is set, for
        // example by DefenceFormation's battle callback. Otherwise the time block and opponent
        // stay hidden.
        if (AllianceBattleOverViewFrame.RefreshOldData)
        {			
			RefreshUIByServerData();
			AllianceBattleOverViewFrame.RefreshOldData = false;
        }
        // This expects the current user's own entry to be in the member list. Its title decides
        // the change-fighters button: only leader or vice leader see it.
        PBViewAllianceMember myMe = dataUser.ViewUser.alliance.members.Find(delegate (PBViewAllianceMember member) { return member.id == dataUser.ViewUser.userInfo.id; });
        if (myMe.title == (int)LittleEmpire2.GameLogic.AllianceTitle.VICELEADER || myMe.title == (int)LittleEmpire2.GameLogic.AllianceTitle.LEADER)
        {
            ChangeFightPlayerButton.SetActive(true);
        }
        else
        {
            ChangeFightPlayerButton.SetActive(false);
        }
    }

    void RefreshUIByServerData()
    {
        DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBViewAllianceSimple allianceSimple = dataUser.ViewUser.alliance.allianceSimple;
        // warStatus picks the caption. A value matching none of the four keeps whatever TimeDesc
        // already shows.
        if(allianceSimple.warStatus == (int)PBViewAllianceSimple.AllianceWarStatus.AW_READY)
        {
            TimeDesc.text = MultilanguageMgr.GetMutiText("text_1232");
        }
        else if(allianceSimple.warStatus == (int)PBViewAllianceSimple.AllianceWarStatus.AWS_MATCHING)
        {
            TimeDesc.text = MultilanguageMgr.GetMutiText("text_1170");
        }
        else if (allianceSimple.warStatus == (int)PBViewAllianceSimple.AllianceWarStatus.AWS_FIGHTING)
        {
            TimeDesc.text = MultilanguageMgr.GetMutiText("text_1169");
        }
        else if (allianceSimple.warStatus == (int)PBViewAllianceSimple.AllianceWarStatus.AWS_FINISHED)
        {
            TimeDesc.text = MultilanguageMgr.GetMutiText("text_1233");
        }

        TimeObject.SetActive(true);
        // An empty or null cached name means no opponent, so the hint replaces the opponent block.
        if (string.IsNullOrEmpty(AllianceBattleOverViewFrame.CachedName))
        {
            OppObject.SetActive(false);
            NoOppHint.SetActive(true);
        }
        else
        {
            OppObject.SetActive(true);
            NoOppHint.SetActive(false);
            RightIcon.RefreshItemByGid(AllianceBattleOverViewFrame.CachedIconGid, 0, 0);
            RightName.text = AllianceBattleOverViewFrame.CachedName;
            RightRank.text = AllianceBattleOverViewFrame.CachedRank.ToString();
        }

        // Sorts the shared members list in place, so anything else reading alliance.members sees
        // this order as well.
        dataUser.ViewUser.alliance.members.Sort(new CompareChain<PBViewAllianceMember>(false).Add(titleGetter, false).Add<int>(powerRankGetter, true).Add<int>(levelGetter, true));

        // Only members whose id is in AllianceSelectedMembers are listed, and they keep the sorted
        // order. For example, with A, B, C sorted and B and C selected, the rows are B then C.
        ArrayList arrayList = new ArrayList();
        foreach (PBViewAllianceMember member in dataUser.ViewUser.alliance.members)
        {
            if (AllianceBattleOverViewFrame.AllianceSelectedMembers.Contains(member.id))
            {
                arrayList.Add(member);
            }
        }
        listPopulator.InitTableView(arrayList);
        UpdateAllianceBattleTime();
    }

    void ChangeToBattlePlayers()
    {
        DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        PBViewAllianceSimple allianceSimple = dataUser.ViewUser.alliance.allianceSimple;
        PBViewAllianceMember myInfo = dataUser.ViewUser.alliance.members.Find(delegate (PBViewAllianceMember allMember) {
            return (allMember.id == dataUser.ViewUser.userInfo.id);
        });
        // Ordinary members get no response at all; other titles go on to the war-status check.
        if (myInfo.title == (int)LittleEmpire2.GameLogic.AllianceTitle.MEMBER)
        {
            return;
        }
        // Fighters can be changed only while matching. Otherwise the toast depends on whether a
        // current war id exists, where 0 means none.
        if (allianceSimple.warStatus != (int)PBViewAllianceSimple.AllianceWarStatus.AWS_MATCHING)
        {
            if (allianceSimple.currentWarId == 0)
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1303"), 0);
            else
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1244"), 0);
        }
        else
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceChoosePlayerToBattleFrame);
        }
    }
    void DefenceFormation()
    {
        DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        PBViewAllianceSimple allianceSimple = dataUser.ViewUser.alliance.allianceSimple;
        // This is the same war-status gate as ChangeToBattlePlayers but without the title check.
        if(allianceSimple.warStatus != (int)PBViewAllianceSimple.AllianceWarStatus.AWS_MATCHING)
        {
            if (allianceSimple.currentWarId == 0)
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1303"), 0);
            else
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1244"), 0);
        }
        else
        {
            FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(new FightHeroPrepareReadyEventHandler(() =>
            {
                // Runs once hero preparation is confirmed. Setting the flag makes the next InitUI
                // rebuild the status, opponent and fighter list.
                AllianceBattleOverViewFrame.RefreshOldData = true;
                App.Game.GUIFrameMgr.PushStoreFrame();
                LittleEmpire2.GameLogic.GameState.Battle3DState.EnterBattle(LittleEmpire2.GameLogic.GameState.EBattle3DType.eAllianceEmbattle);
            }), FightHeroPrepareFrame.EPrepareType.eNormal);
        }
    }

    void ViewBattleReports()
    {
        HttpAllianceSender.SendPBAllianceWarReportListMessage();
    }

    void GoToWarMap()
    {
        // Debounce example: after an accepted click at 10.0 s, a click at 10.4 s gives 0.4 and is
        // ignored without moving the timestamp. A click at 11.1 s gives 1.1 and passes.
        float duration = Time.time - lastBattleMapButtonTriggerTime;
        if (duration < MinBattleMapButtonDuration) // Cooldown for 1000ms = 1s
        {
            return;
        }

        lastBattleMapButtonTriggerTime = Time.time;
        Logger.LogYellow("GoToWarMap button clicked, duration: " + duration);

        DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBViewAllianceSimple allianceSimple = dataUser.ViewUser.alliance.allianceSimple;
        // The map is requested when a previous war exists, or when a current war is fighting with
        // its countdown at 0 or below, or its status is AWS_FINISHED or higher. The >= comparison
        // relies on the numeric order of the status values.
        if (allianceSimple.lastWarId > 0 || (allianceSimple.currentWarId > 0 && ((allianceSimple.warStatus == (int)PBViewAllianceSimple.AllianceWarStatus.AWS_FIGHTING && DataSysAlliance.AllianceBattleLeftTimeSeconds <= 0) || allianceSimple.warStatus >= (int)PBViewAllianceSimple.AllianceWarStatus.AWS_FINISHED)))
        {
            HttpAllianceSender.SendPBAllianceWarMapMessage(0L, null);
        }
        else
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1230"), 0);
        }
    }

    void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceBattleOverViewFrame, false);
    }

    void ShowInfo()
    {
        string tips = LittleEmpire2.GameLogic.GameLogicUtil.GetDescTimeReplaceString("text_1240");
        // Turns literal backslash-n pairs in the localized text into real line breaks for the
        // dialog.
        tips = tips.Replace("\\n", "\n");
        DescriptionDialogFrame.Instance.ShowDescriptionDialog(tips, string.Empty);
    }

    void UpdateAllianceBattleTime()
    {
        if (DataSysAlliance.AllianceBattleLeftTimeSeconds > 0)
        {
            // Cancelling first keeps repeated calls from stacking several repeating ticks, each of
            // which would subtract time. The first tick comes after 0.01 s, so the label fills
            // almost at once.
            CancelInvoke("MinusOneSecond");
            InvokeRepeating("MinusOneSecond", 0.01f, 1f);
            Timer.gameObject.SetActive(true);
        }
        else
        {
            CancelInvoke("MinusOneSecond");
            Timer.text = string.Empty;
            Timer.gameObject.SetActive(false);
        }
    }

    void MinusOneSecond()
    {
        // Once the time is used up, ticking stops and the label is cleared, although the label
        // object stays active.
        if(DataSysAlliance.AllianceBattleLeftTimeSeconds <= 0L)
        {
            CancelInvoke("MinusOneSecond");
            Timer.text = string.Empty;
        }
        else
        {
            float realTimeSinceStartupNow = UnityEngine.Time.realtimeSinceStartup;
            // Subtracts the whole seconds of real time since the last sync, with a minimum of one;
            // realtimeSinceStartup is not scaled by Time.timeScale. For example, 3.7 s subtracts 3
            // and 0.6 s subtracts 1. The fraction is dropped because the sync time moves to now.
            float passTime = realTimeSinceStartupNow - DataSysAlliance.AllianceBattlePreviousSyncTime;
            DataSysAlliance.AllianceBattlePreviousSyncTime = realTimeSinceStartupNow;
            long passTimeLong = (long)passTime;
            passTimeLong = passTimeLong < 1L ? 1L : passTimeLong;
            DataSysAlliance.AllianceBattleLeftTimeSeconds -= passTimeLong;
            Timer.text = SysUtil.ParseSecondsToTime(DataSysAlliance.AllianceBattleLeftTimeSeconds);
        }
    }

    void Awake()
    {        
        // Copies references from the XData component when it is present; otherwise the
        // inspector-assigned fields stay as they are.
        XDataAllianceBattleOverViewFrameWrapper XDataObj = GetComponent<XDataAllianceBattleOverViewFrameWrapper>();
        if (XDataObj != null)
        {
            enabled = XDataObj.enabled;
            // Icon and list fields use the component on the referenced object, adding one if it
            // lacks it. The remaining fields are copied directly, nulls included.
            if (XDataObj.LeftIcon != null)
            {
                LeftIcon = XDataObj.LeftIcon.gameObject.GetComponent<LotteryItem>();
                if (LeftIcon == null)
                {
                    LeftIcon = XDataObj.LeftIcon.gameObject.AddComponent<LotteryItem>();
                }
            }

            LeftName = XDataObj.LeftName;
            LeftRank = XDataObj.LeftRank;
            if (XDataObj.RightIcon != null)
            {
                RightIcon = XDataObj.RightIcon.gameObject.GetComponent<LotteryItem>();
                if (RightIcon == null)
                {
                    RightIcon = XDataObj.RightIcon.gameObject.AddComponent<LotteryItem>();
                }
            }

            RightName = XDataObj.RightName;
            RightRank = XDataObj.RightRank;
            if (XDataObj.listPopulator != null)
            {
                listPopulator = XDataObj.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulator == null)
                {
                    listPopulator = XDataObj.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }

            TimeObject = XDataObj.TimeObject;
            TimeDesc = XDataObj.TimeDesc;
            Timer = XDataObj.Timer;
            OppObject = XDataObj.OppObject;
            NoOppHint = XDataObj.NoOppHint;
            ChangeFightPlayerButton = XDataObj.ChangeFightPlayerButton;
        }
    }
}
