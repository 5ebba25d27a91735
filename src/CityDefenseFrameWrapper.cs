/*
 * Shows the city defense lineup: the player's own five hero slots and a helper's five slots, built
 * from DataSysWarrior.HomeLayout. InitDefense resets every slot, fills hero slots from each
 * ArmyInfo, and switches the panel between helper and no-helper states through HasHelper.
 * OnInviteDefense reads HasHelper to choose between sending an invite and cancelling the helper
 * layout. While a helper exists, a one-second repeating invoke refreshes the countdown label. The
 * other handlers close the frame, open hero preparation before a defense battle, or load
 * help-layout lists into DataSysWarrior.MyDispatch before opening the dispatch frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using rpc;
using config;
using view;

using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.LogicObjs;
using LBE.Data;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class CityDefenseFrameWrapper : MonoBehaviour
{
	/// <summary>
	/// These private labels are assigned only in Awake, from the XData component.
	/// </summary>
	UILabel MyName;
	UILabel HelpArmyName;
	/// <summary>
	/// True when the helper army has at least one entry; it decides what the invite button does.
	/// </summary>
	bool HasHelper = false;

    public GameObject GoldGroup;
    public GameObject LeftTimeGroup;
    public UILabel LeftTime;

	public UILabel DefencePro;
    public GameObject InviteDefenseBtn;

    public UISprite[] HomeFrms;
    public UISprite[] HomeItemBks;
    public UISprite[] HomeItemIcons;
    public UISprite[] HomeQuaIcons;
    public UISprite[] HomeStarIcons;
    public UISprite[] OtherFrms;
    public UISprite[] OtherItemBks;
    public UISprite[] OtherItemIcons;
    public UISprite[] OtherQuaIcons;
    public UISprite[] OtherStarIcons;
	
	// Use this for initialization
	void Start ()
	{
        
	}
	private void InitDefense()
	{
		DataSysUser duser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		MyName.text = duser.ViewUser.userInfo.name;
        // Each of the five home slots and five helper slots is reset to the plain frame sprite
        // with its parts hidden, so slots without a hero stay empty.
        for (int i = 0; i < 5; ++i)
        {
            HomeFrms[i].spriteName = "panel_changtaikuang";
            HomeItemBks[i].gameObject.SetActive(false);
            HomeItemIcons[i].gameObject.SetActive(false);
            HomeQuaIcons[i].gameObject.SetActive(false);
            HomeStarIcons[i].gameObject.SetActive(false);

            OtherFrms[i].spriteName = "panel_changtaikuang";
            OtherItemBks[i].gameObject.SetActive(false);
            OtherItemIcons[i].gameObject.SetActive(false);
            OtherQuaIcons[i].gameObject.SetActive(false);
            OtherStarIcons[i].gameObject.SetActive(false);
        }

        DataSysWarrior duserw = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
        ArmyInfo myArmyInfo = new ArmyInfo();
        // The army is built from the layout's int data and version through
        // PlaybackElem.ToIntsInts.
        myArmyInfo.Initiate(PlaybackElem.ToIntsInts(duserw.HomeLayout.myArmyData.ToArray()), duserw.HomeLayout.myArmyVersion);
        // The slot index equals the army index. Non-hero entries are skipped, which leaves that
        // slot blank.
        for (int i = 0; i < myArmyInfo.GetHeroCount(); ++i)
        {
            HeroInfo heroInfo = myArmyInfo.GetHero(i);
            if (!heroInfo.IsHero)
            {
                continue;
            }
            // Grade and star for the player's own heroes come from the player's warrior record of
            // the same type, not from the army entry.
            var viewHero = duserw.GetHeroWithSameGid(heroInfo.Type);
            PBWarriorItemConf heroconf = App.Game.ConfigureMgr.GetWarriorConf(heroInfo.Type);
            HomeFrms[i].gameObject.SetActive(true);
            HomeItemBks[i].gameObject.SetActive(true);
            HomeItemIcons[i].gameObject.SetActive(true);
            HomeQuaIcons[i].gameObject.SetActive(true);
            HomeStarIcons[i].gameObject.SetActive(true);
            HomeFrms[i].spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(viewHero.upgrade);
            HomeItemBks[i].spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(viewHero.upgrade);
            HomeItemIcons[i].spriteName = heroconf.icon;
            HomeQuaIcons[i].spriteName = UIUtils.GetFrameDecorationByHeroGrade(viewHero.upgrade);
            HomeStarIcons[i].spriteName = UIUtils.GetStarSpriteByHeroStar(viewHero.star);
        }
		HelpArmyName.text = duserw.HomeLayout.friendName;
		myArmyInfo = new ArmyInfo();
        // The same ArmyInfo variable is reused for the helper's army.
        myArmyInfo.Initiate(PlaybackElem.ToIntsInts(duserw.HomeLayout.friendArmyData.ToArray()), duserw.HomeLayout.friendArmyVersion);
        int heroCount = myArmyInfo.GetHeroCount();
        for (int i = 0; i < heroCount; ++i)
        {
            HeroInfo heroInfo = myArmyInfo.GetHero(i);
            if (!heroInfo.IsHero)
            {
                continue;
            }
            PBWarriorItemConf heroconf = App.Game.ConfigureMgr.GetWarriorConf(heroInfo.Type);
            OtherFrms[i].gameObject.SetActive(true);
            OtherItemBks[i].gameObject.SetActive(true);
            OtherItemIcons[i].gameObject.SetActive(true);
            OtherQuaIcons[i].gameObject.SetActive(true);
            OtherStarIcons[i].gameObject.SetActive(true);
            // Helper heroes take their grade from the army entry's config and their star from the
            // entry itself.
            OtherFrms[i].spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(heroInfo.config.upgrade);
            OtherItemBks[i].spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(heroInfo.config.upgrade);
            OtherItemIcons[i].spriteName = heroconf.icon;
            OtherQuaIcons[i].spriteName = UIUtils.GetFrameDecorationByHeroGrade(heroInfo.config.upgrade);
            OtherStarIcons[i].spriteName = UIUtils.GetStarSpriteByHeroStar(heroInfo.star);
        }
        // heroCount counts all army entries, hero or not. Any entry at all switches the panel to
        // helper mode, showing the gold group, the countdown and the defence bonus, and relabels
        // the invite button.
        if (heroCount > 0)
        {
            GoldGroup.SetActive(true);
            LeftTimeGroup.SetActive(true);
            HasHelper = true;
            InviteDefenseBtn.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText("text_1707");
            LeftTime.text = SysUtil.ParseSecondsToTime(duserw.HomeLayout.leftTime);
			// AutoCountingDefLeftTime runs first after one second and then every second.
			InvokeRepeating("AutoCountingDefLeftTime", 1.0f, 1.0f);
			// The defence bonus from the global config is shown with an X prefix, so a value of 2
			// shows as "X2".
			DefencePro.text = "X"+App.Game.ConfigureMgr.Cfg.globalConf.defencePro;
        }
        else
        {
            GoldGroup.SetActive(false);
            LeftTimeGroup.SetActive(false);
            HasHelper = false;
            InviteDefenseBtn.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText("text_1704");
        }
    }

    /// <summary>
    /// Each tick only re-reads HomeLayout.leftTime, so the label follows whatever value the warrior
    /// data holds. Nothing changes while HomeLayout is null.
    /// </summary>
    private void AutoCountingDefLeftTime()
    {
        DataSysWarrior duw = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
        if (duw.HomeLayout != null)
        {
            LeftTime.text = SysUtil.ParseSecondsToTime(duw.HomeLayout.leftTime);
        }
    }

    void OnCloseCityDefense()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CityDefenseFrame, false);
    }
    void OnAdjustDefense()
    {
		// The preparation frame runs this callback. It registers this frame on the restore stack
		// before entering the city-defense battle.
		FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() =>
		{
			App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.CityDefenseFrame);
            Battle3DState.EnterBattle(EBattle3DType.eCityDefense, null, true);
        }, FightHeroPrepareFrame.EPrepareType.eCityDefense);
    }

    void OnInviteDefense()
    {
		// Without a helper the button sends an invite; with one, it cancels the helper layout.
		if (!HasHelper)
        {
			DataSysUser duser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
			// Inviting requires both alliance and allianceSimple to be non-null; otherwise a toast
			// is shown instead.
			if(duser.ViewUser.alliance != null && duser.ViewUser.alliance.allianceSimple!=null)
			{
				HttpCityDefenseSender.SendCageDefenseInviteMessage((req,msg) => 
				{
					// A null response or an unsuccessful result is ignored with no feedback.
					if (msg != null)
					{
						PBCageDefenseInvite resp = msg.cageDefenseInvite;
						if (resp.commonResponse.success)
						{
						  UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1699"), 0f);
						}
					}
				});
			}
			else
			{
				UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1657"), 0f);
			}
        }
        else
        {
            HttpCityDefenseSender.SendCageCancelLayoutMessage((req, msg) =>
            {
                if (msg != null)
                {
                    PBCageCancelLayout resp = msg.cageCancelLayout;
                    if (resp.commonResponse.success)
                    {
                        // After a successful cancel, the whole panel is rebuilt from the updated
                        // layout.
                        InitDefense();
                    }
                }
            });
        }
    }
    void MyRewardMsg()
    {
        // The flag (true here, false in MyDispatchMsg) selects which help list to fetch. Both
        // methods replace MyDispatch with the response and set DispatchTroopsFrame.OpenModel (2
        // here, 0 there) before activating the frame.
        HttpCityDefenseSender.SendCageGetHelpOtherLayoutMessage(true, (req, msg) =>
        {
            if (msg != null)
            {
                PBCageGetHelpOtherLayout resp = msg.cageGetHelpOtherLayout;
                if (resp.commonResponse.success)
                {
                    var duw = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
                    // Clear followed by AddRange replaces the list instead of appending, so no
                    // entries from a previous fetch remain.
                    duw.MyDispatch.Clear();
                    duw.MyDispatch.AddRange(resp.response.helpLayout);
                    DispatchTroopsFrame.Instance.OpenModel = 2;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.DispatchTroopsFrame);
                }
            }
        });
    }

    void MyDispatchMsg()
    {
        HttpCityDefenseSender.SendCageGetHelpOtherLayoutMessage(false, (req, msg) =>
        {
            if (msg != null)
            {
                PBCageGetHelpOtherLayout resp = msg.cageGetHelpOtherLayout;
                if (resp.commonResponse.success)
                {
                    var duw = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
                    duw.MyDispatch.Clear();
                    duw.MyDispatch.AddRange(resp.response.helpLayout);
                    DispatchTroopsFrame.Instance.OpenModel = 0;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.DispatchTroopsFrame);
                }
            }
        });
    }

    /// <summary>
    /// Awake copies references from XDataCityDefenseFrameWrapper when it is present. MyName and
    /// HelpArmyName have no other source.
    /// </summary>
    void Awake()
    {
        var xData = this.GetComponent<XDataCityDefenseFrameWrapper>();

        if (null != xData)
        {
            enabled = xData.enabled;
			MyName = xData.MyName;
			HelpArmyName = xData.HelpArmyName;
            GoldGroup = xData.GoldGroup;
            LeftTimeGroup = xData.LeftTimeGroup;
        	InviteDefenseBtn = xData.InviteDefenseBtn;
			LeftTime = xData.LeftTime;
			DefencePro = xData.DefencePro;

            HomeFrms = xData.HomeFrms;
            HomeItemBks = xData.HomeItemBks;
            HomeItemIcons = xData.HomeItemIcons;
            HomeQuaIcons = xData.HomeQuaIcons;
            HomeStarIcons = xData.HomeStarIcons;
            OtherFrms = xData.OtherFrms;
            OtherItemBks = xData.OtherItemBks;
            OtherItemIcons = xData.OtherItemIcons;
            OtherQuaIcons = xData.OtherQuaIcons;
            OtherStarIcons = xData.OtherStarIcons;
        }
    }

    // Update is called once per frame
    void Update ()
	{
	
	}
}
