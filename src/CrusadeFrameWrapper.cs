/*
 * Runs the main crusade screen. RefreshUI rebuilds the buttons, soldier totals, remaining
 * attempts, bonus items and up to three opponent items from the user's crusade view. The button
 * handlers check the level and attempt limits before they send crusade requests, open related
 * frames or show confirmation dialogs. Statics on CrusadeFrame carry state between screens, and
 * lastBattleWin, lastWinRewards and lastWinBuffs are consumed and cleared here. Start and Update
 * read baseType, which Awake looks up on the same object.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;

using view;
using rpc;
using config;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using Ionic.Zlib;

public class CrusadeFrameWrapper : MonoBehaviour {
	/// <summary>
	/// Update copies this flag onto the level indicator every frame. It therefore overrides both
	/// the true set in Start and any SetIndicatorActive call that disagrees with it.
	/// </summary>
	public static bool IndicatorActive = false;
	
	public UIGrid BuffGrid;
	public GameObject BuffTemplateItem;
	
	public UIGrid PlayerGrid;
	public GameObject PlayerTemplateItem;
	
	public UILabel remainCrusadeNum;
	public UILabel curWaveNum;
	public UILabel warriorNum;
	
	public GameObject HeroToBattleButton;
	public GameObject RewardButton;
	public GameObject ResetButton;
	public GameObject ReturnWarriorButton;
	public GameObject WaveInfoPanel;
	public GameObject StartButton;
	
	public TweenPosition posTweenTopRight;
	public TweenPosition posTweenTopLeft;
	public TweenPosition posTweenLeft;
	public TweenPosition posTweenBottomLeft;
	public UILabel crusadeCoin;
	public GameObject QuitButton;
	public GameObject RaidButton;
	/// <summary>
	/// This field is public, but Awake overwrites it with the XDataCrusadeFrameWrapper found on
	/// this object.
	/// </summary>
	public XDataCrusadeFrameWrapper baseType;

    void Start()
    {
        baseType.LevelIndicatorObj.SetActive(true);
    }

	void Update()
	{
		if(baseType.LevelIndicatorObj.activeSelf != IndicatorActive)
			baseType.LevelIndicatorObj.SetActive(IndicatorActive);
	}

	/// <summary>
	/// The name matches the string that CrusadeChallengeFrameWrapper.CloseUI passes to
	/// CrusadeFrame.CallWapperFunction, so renaming it breaks that call.
	/// </summary>
	void SetQuitButtonActive(bool active)
	{
		QuitButton.SetActive(active);	
	}

	/// <summary>
	/// Awake sets this to the newest instance.
	/// </summary>
	public static CrusadeFrameWrapper ActiveWrapper { get; private set; }
	
	void OnDestroy()
	{
		// The check keeps a newer instance's registration when an older instance is destroyed
		// afterwards.
		if (ActiveWrapper == this)
			ActiveWrapper = null;
	}

	void SetIndicatorActive(bool active)
	{
		baseType.LevelIndicatorObj.SetActive(active);
	}

	void ShowRewardUI()
	{
		// The rewards and buffs are copied into fresh lists before the static lists are cleared.
		// The result frame keeps its copy, and the same rewards are not shown twice. With no
		// rewards nothing happens, even if buffs are pending.
		if (CrusadeFrame.lastWinRewards.Count > 0) {
			CrusadeResultFrame resultUI = (CrusadeResultFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.CrusadeResultFrame);
			resultUI.Rewards = new List<PBViewReward>();
			resultUI.Rewards.AddRange(CrusadeFrame.lastWinRewards);
			resultUI.Buffs = new List<int>();
			resultUI.Buffs.AddRange(CrusadeFrame.lastWinBuffs);
			App.Game.GUIFrameMgr.Active((int)GameFrameID.CrusadeResultFrame);
			CrusadeFrame.lastWinRewards.Clear();
			CrusadeFrame.lastWinBuffs.Clear();
		}
	}

	void CheckIfNeedToShowSuggestFriendUI()
	{
		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		PBViewCrusade info = ds.ViewUser.crusade;
		// Only stage 1 and only the first friend hero are checked, and the suggestion opens when
		// that hero's friend flag is false.
		if (info != null && info.currentStage == 1 && info.friendHeros.Count > 0) {
			PBViewCrusade.PBFriendHero friendHero = info.friendHeros[0];
			if (!friendHero.friend)
				App.Game.GUIFrameMgr.Active((int)GameFrameID.CrusadeSuggestFriendFrame);
		}
	}

	/// <summary>
	/// Reverses the four panel tweens at once with no delay. The challenge frame's StartFight
	/// requests this method by name through CrusadeFrame.CallWapperFunction.
	/// </summary>
	public void PreCloseTween()
	{
		PrepareCloseTween(posTweenTopRight);
		PrepareCloseTween(posTweenTopLeft);
		PrepareCloseTween(posTweenLeft);
		PrepareCloseTween(posTweenBottomLeft);
	}

	void PrepareCloseTween(TweenPosition tween)
	{
		tween.delay = 0.0f;
		tween.PlayReverse();
		tween.enabled = true;
	}

	/// <summary>
	/// Only the top-right tween is re-enabled, with its delay removed.
	/// </summary>
	public void EnableOppsTween()
	{
		posTweenTopRight.delay = 0.0f;
		posTweenTopRight.enabled = true;
	}

	void RefreshCrusadeCoin()
	{
		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);	
		crusadeCoin.text = ds.ViewUser.crusadeCoin.ToString();
	}

	void RefreshUI()
	{
		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);	
		PBViewCrusade info = ds.ViewUser.crusade;
		// With no crusade view, the action buttons are hidden, zero attempts are shown, and the
		// soldier total comes from the regular army.
		if(info == null)
		{
			HeroToBattleButton.SetActive(false);
			RewardButton.SetActive(false);
			ResetButton.SetActive(false);
			WaveInfoPanel.SetActive(false);
			StartButton.SetActive(false);
			remainCrusadeNum.text = "0";
			
			int soldierCount = 0;
			foreach(var soldier in ds.ViewUser.army.soldiers)
			{
				soldierCount += soldier.count;
			}
			warriorNum.text = soldierCount.ToString();
			
			return;
		}
		
		crusadeCoin.text = ds.ViewUser.crusadeCoin.ToString();

        // The flag is cleared right after scheduling, so the suggest-friend check runs once per
        // win. It is found by name and called 0.5 s later.
        if (CrusadeFrame.lastBattleWin) 
		{
			this.Invoke("CheckIfNeedToShowSuggestFriendUI", 0.5f);
			CrusadeFrame.lastBattleWin = false;
		}
		
		// While rewards are pending, the top-right tween is left untouched.
		if (CrusadeFrame.lastWinRewards.Count == 0) {
            posTweenTopRight.enabled = true;
		}
		
		RaidButton.SetActive(ds.ViewUser.crusade.sweepStageSpecified);

		PBVipConf vipConfig = App.Game.ConfigureMgr.GetVipConf(ds.ViewUser.vip.vipLevel);
		// Remaining attempts are airshipBattleCount + 1 - playedCount, so 2 + 1 - 1 = 2.
		// StartCrusade and ResetCrusade use the same formula and refuse at zero or below.
		remainCrusadeNum.text = (vipConfig.airshipBattleCount + 1 - info.playedCount).ToString();
		
		// Old items are deactivated before they are destroyed, so they stop showing at once even
		// if their destruction completes later.
		Radical.DeactivateChildren(BuffGrid.transform);
		NGUITools.DestroyChildren(BuffGrid.transform);
		
		Radical.DeactivateChildren(PlayerGrid.transform);
		NGUITools.DestroyChildren(PlayerGrid.transform);


        // At stage 0 the panel hides as in the no-view case, and the soldier total comes from the
        // regular army. Any other stage shows the wave panel and reset button and totals
        // info.soldiers.
        if (info.currentStage == 0)
        {

            HeroToBattleButton.SetActive(false);
            RewardButton.SetActive(false);
            ResetButton.SetActive(false);
            WaveInfoPanel.SetActive(false);
            StartButton.SetActive(false);
            ReturnWarriorButton.SetActive(false);

			int soldierCount = 0;
			foreach(var soldier in ds.ViewUser.army.soldiers)
			{
				soldierCount += soldier.count;
			}
			warriorNum.text = soldierCount.ToString();
        }
        else
        {
            HeroToBattleButton.SetActive(false);
            ReturnWarriorButton.SetActive(false);
            ResetButton.SetActive(true);
            WaveInfoPanel.SetActive(true);
            StartButton.SetActive(false);
			
			int soldierCount = 0;
			
			// info.soldiers is a flat list of pairs whose odd entries are counts, so [101, 5, 102,
			// 3] gives 8. The list must have an even length.
			for (int i = 0; i < info.soldiers.Count; i += 2) {
				soldierCount += info.soldiers[i + 1];
			}
			
			warriorNum.text = soldierCount.ToString();
			
			curWaveNum.text = string.Format(MultilanguageMgr.GetMutiText("text_947"), info.currentStage.ToString(), info.finalStage.ToString());
			
			// info.bonuses pairs a bonus id with its count. Each id is expected to have a config
			// entry, because buff.icon is read directly.
			for (int i = 0; i < info.bonuses.Count; i += 2) {
				PBCrusadeBonus buff = App.Game.ConfigureMgr.GetCrusadeBonusConf(info.bonuses[i]);
				int count = info.bonuses[i + 1];
				AddOneBuffItem(buff.icon, count, MultilanguageMgr.GetMutiText(buff.descriptionId));
			}

			BuffGrid.Reposition();

			// At most three opponents are added, in list order.
			for (int i = 0; i < info.opponents.Count; i++) {
                if (i < 3)
                {
                    PBViewCrusade.PBOpponent opp = info.opponents[i];
					AddOnePlayerItem(opp, false);
                }
			}
        }

		InvalidatePanel();
	}
	
	/// <summary>
	/// This is the same delayed redraw as in the confirm frame: Invoke finds InvalidatePanelImpl by
	/// name after 0.12 s.
	/// </summary>
	void InvalidatePanel()
	{
		Invoke("InvalidatePanelImpl", 0.12f);
	}
	
	void InvalidatePanelImpl()
	{
		GetComponent<UIPanel>().SetDirty();
	}
	
	/// <summary>
	/// Clones BuffTemplateItem, activates it, parents it under BuffGrid and resets its scale and
	/// position. BuffGrid.Reposition lays out the clones after all adds.
	/// </summary>
	void AddOneBuffItem(string icon, int num, string desc)
	{
		GameObject buffObj = Instantiate(BuffTemplateItem);
		buffObj.SetActive(true);
		buffObj.transform.parent = BuffGrid.transform;
		buffObj.transform.localScale = Vector3.one;
		buffObj.transform.localPosition = Vector3.zero;
		CrusadeBuffItem buffItem = buffObj.GetComponent<CrusadeBuffItem> ();
		buffItem.RefreshBuffItem (icon, num, desc);
	}
	
	/// <summary>
	/// Clones PlayerTemplateItem under PlayerGrid the same way and fills it from opp.
	/// </summary>
	void AddOnePlayerItem(PBViewCrusade.PBOpponent opp, bool enableMask)
	{
		GameObject playerObj = Instantiate(PlayerTemplateItem);
		playerObj.SetActive(true);
		playerObj.transform.parent = PlayerGrid.transform;
		playerObj.transform.localScale = Vector3.one;
		playerObj.transform.localPosition = Vector3.zero;
		CrusadePlayerItem playerItem = playerObj.GetComponent<CrusadePlayerItem> ();
		playerItem.InitUI (opp);
	}

	void ShowFightWarriorInformation()
	{
		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		
		// The same gate appears in OpenWarriorToBattle and StartCrusade. Without a crusade view,
		// or below crusadeOpenLevel, a toast shows crusadeOpenLevel + 1, so an open level of 20
		// shows 21.
		if (ds.ViewUser.crusade == null || ds.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel) {
			UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1475"), (App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel + 1).ToString()), 0);
			return;
		}
		
		PBViewCrusade info = ds.ViewUser.crusade;
		// Picks the castle tab: regular army before any stage, crusade army once a stage has been
		// reached.
		if (info == null || info.currentStage == 0)
			CastleFrame.Instance.CurrentTab = (int)ArmyType.RegularArmy;
		else
			CastleFrame.Instance.CurrentTab = (int)ArmyType.CrusadeArmy;
		App.Game.GUIFrameMgr.Active((int)GameFrameID.CastleFrame);
	}
	
	void OpenWarriorToBattle()
	{
		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		
		if (ds.ViewUser.crusade == null || ds.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel) {
			UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1475"), (App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel + 1).ToString()), 0);
			return;
		}
		
		// The hero-to-battle flags and the rebuilt hero data are prepared before FightHeroPrepare
		// is activated.
		HeroToBattleFrame.Instance.ViewOthersHeros = false;
		HeroToBattleFrame.isOpenInCrusade = true;
		
		CrusadeFrame.RebuildCrusadeInvolvedHeroData();
		
		App.Game.GUIFrameMgr.Active((int)GameFrameID.FightHeroPrepare);
	}
	
	void OpenRewardListFrame()
	{
		// Cleared first because Dictionary.Add throws on an existing key, and the keys 0 to n-1
		// repeat on every opening.
		CrusadeRewardFrame.waveRewardDic.Clear();

		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		PBViewCrusade info = ds.ViewUser.crusade;
		for (int i = 0; i < info.historyRewards.Count; i++) {
			CrusadeRewardFrame.waveRewardDic.Add(i, info.historyRewards[i].rewards);
		}
		
		App.Game.GUIFrameMgr.Active((int)GameFrameID.CrusadeRewardFrame);
	}
	
	void GoBackToCity()
	{
		// All of the work runs inside the fade callback. PopFromCrusadeField is skipped when the
		// active state is null.
		FadingFrame.Instance.Show(() => {
			BuildingState curState = (BuildingState)App.Game.GameStateMgr.ActiveState;
			if (curState != null)
				curState.PopFromCrusadeField();
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeFrame, false);
			App.Game.GUIFrameMgr.Active((int)GameFrameID.MainUIFrame);
		});
	}
	
	void StartCrusade()
	{
		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		
		if (ds.ViewUser.crusade == null || ds.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel) {
			UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1475"), (App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel + 1).ToString()), 0);
			return;
		}
		
		PBViewCrusade info = ds.ViewUser.crusade;
		PBVipConf vipConfig = App.Game.ConfigureMgr.GetVipConf(ds.ViewUser.vip.vipLevel);
		
		// Uses the same remaining-attempts formula as RefreshUI. At zero or below, a toast
		// replaces the request.
		if ((vipConfig.airshipBattleCount + 1 - info.playedCount) <= 0) {
			UICommon.ShowToast (MultilanguageMgr.GetMutiText ("text_839"), 0);
			return;
		}
		
		HttpCrusadeSender.SendPBCrusadeFriendMessage();
	}

	void ResetCrusade()
	{
		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		
		PBViewCrusade info = ds.ViewUser.crusade;
		
		PBVipConf vipConfig = App.Game.ConfigureMgr.GetVipConf(ds.ViewUser.vip.vipLevel);
		
		if ((vipConfig.airshipBattleCount + 1 - info.playedCount) <= 0) {
			UICommon.ShowToast (MultilanguageMgr.GetMutiText ("text_840"), 0);
			return;
		}
		
		// The dialog gets ResetConfirm and CancelConfirm as its callbacks, and nothing is sent
		// until ResetConfirm runs.
		UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_838"),
		                       false,
		                       string.Empty,
		                       string.Empty,
		                       string.Empty,
		                       string.Empty,
		                       MultilanguageMgr.GetMutiText("text_173"),
		                       MultilanguageMgr.GetMutiText("text_98"),
		                       string.Empty,
		                       null,
		                       ResetConfirm,
		                       CancelConfirm);
	}

	void ReturnWarrior()
	{
		// The dialog gets ReturnWarriorConfirm and CancelConfirm as its callbacks.
		UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1141"),
		                       false,
		                       string.Empty,
		                       string.Empty,
		                       string.Empty,
		                       string.Empty,
		                       MultilanguageMgr.GetMutiText("text_173"),
		                       MultilanguageMgr.GetMutiText("text_98"),
		                       string.Empty,
		                       null,
		                       ReturnWarriorConfirm,
		                       CancelConfirm);
	}

	public void ReturnWarriorConfirm()
	{
		// Asks the server to set the crusade back to not started, then closes CrusadeConfirmFrame.
		HttpCrusadeSender.SendPBCrusadeChangeStatusMessage((int)ECrusadeStatus.ECrusadeStatus_NOT_STARTED, null, null);
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeConfirmFrame);
	}

	public void ResetConfirm()
	{
		// Asks the server to move the crusade into the resetting status, then closes
		// CrusadeConfirmFrame.
		HttpCrusadeSender.SendPBCrusadeChangeStatusMessage((int)ECrusadeStatus.ECrusadeStatus_RESETTING, null, null);
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeConfirmFrame);
	}

    public void OnWarShop()
    {
        // The shop's data mask is cleared and the crusade flag is set before the frame is
        // activated.
        MysteryShopFrame.Instance.ClearDataMask();
        MysteryShopFrame.Instance.IsCrusadeShop = true;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.MysteryShopFrame);
    }
	public void OnWarRaid()
	{
		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		PBViewCrusade info = ds.ViewUser.crusade;
		// Nothing happens when no sweep stage is specified.
		if (info.sweepStageSpecified) {
			// Raiding is offered when the sweep stage is ahead of the current stage, or equal to
			// it while the chest can't be opened. Otherwise text_1910 is shown.
			if (info.sweepStage > info.currentStage || (info.sweepStage == info.currentStage && !info.canOpenChest)) {
				// The cost counts stages from currentStage up to sweepStage, less one when the
				// chest can be opened. With sweepStage 10 and currentStage 4 it is 10 - 3 = 7, or
				// 6 with canOpenChest.
				int cost = info.sweepStage - (info.currentStage - 1);
				if (info.canOpenChest)
					cost --;
				// With too few sweep items, the player is sent to buy more and no dialog appears.
				if (UIUtils.GetSweepItemCount() < cost) {
					UICommon.OnToBuySweep();
					return;
				}
				string content = string.Format(MultilanguageMgr.GetMutiText("text_1911"), info.sweepStage, cost);
				UICommon.ShowCommonDlg(content, (confirm) => {
					if (confirm) {
						HttpCrusadeSender.SendPBCrusadeSweepMessage((req, msg) => {
							// A null message or an unsuccessful response leaves the UI unchanged.
							if (msg != null) {
								PBCrusadeSweepMessage response = msg.crusadeSweep;
								if (response.commonResponse.success) {
									AdventureSweepResultFrame frame = (AdventureSweepResultFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.AdventureSweepResultFrame);
									frame.rewards = new List<List<PBViewReward>>();
									// One reward list is built per swept stage, in response order.
									foreach (PBCrusadeSweepMessage.StageReward stageReward in response.response.stageRewards) {
										frame.rewards.Add(stageReward.reward);
									}
									App.Game.GUIFrameMgr.Active((int)GameFrameID.AdventureSweepResultFrame);
									
									// Special rewards open a second frame only when the list is
									// non-empty.
									if (response.response.specialReward != null && response.response.specialReward.Count > 0) {
										ReceiveRewardFrame rew = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
										rew.Rewards = response.response.specialReward;
										rew.SetTitle(MultilanguageMgr.GetMutiText("text_639"));
										App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
									}
									
									// The crusade field is refreshed, then the raid button and the
									// coin label.
									BuildingState curState = (BuildingState)App.Game.GameStateMgr.ActiveState;
									if (curState != null)
										curState.PushToCrusadeFieldRefresh();
									RefreshRaidButton();
								}
							}
						});
					}
				}, true);
			} else {
				UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_1910"));
			}
		}
	}

	void RefreshRaidButton()
	{
		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		// Re-reads sweepStageSpecified for the raid button, then updates the coin label.
		RaidButton.SetActive(ds.ViewUser.crusade.sweepStageSpecified);
		RefreshCrusadeCoin();
	}

	public void StartConfirm()
	{
		// Asks the server to move the crusade into progress, then closes CrusadeConfirmFrame.
		HttpCrusadeSender.SendPBCrusadeChangeStatusMessage((int)ECrusadeStatus.ECrusadeStatus_IN_PROGRESS, null, null);
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeConfirmFrame);
	}
	
	public void CancelConfirm()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeConfirmFrame);
	}
	
	void ShowGameDetail()
	{
		// Literal backslash-n sequences in the localized text become real newlines.
		string detail = MultilanguageMgr.GetMutiText("text_842").Replace("\\n", "\n");
		DescriptionDialogFrame.Instance.ShowDescriptionDialog(detail, string.Empty);
	}

	void Awake()
	{
		// ActiveWrapper is set whether or not the XData component exists.
		ActiveWrapper = this;
		
		// Start and Update dereference baseType, so this object needs an XDataCrusadeFrameWrapper.
		baseType = GetComponent<XDataCrusadeFrameWrapper>();
		if(baseType != null){
			enabled = baseType.enabled;
			BuffGrid = baseType.BuffGrid;
			BuffTemplateItem = baseType.BuffTemplateItem;
			PlayerGrid = baseType.PlayerGrid;
			PlayerTemplateItem = baseType.PlayerTemplateItem;
			remainCrusadeNum = baseType.remainCrusadeNum;
			curWaveNum = baseType.curWaveNum;
			warriorNum = baseType.warriorNum;
			HeroToBattleButton = baseType.HeroToBattleButton;
			RewardButton = baseType.RewardButton;
			ResetButton = baseType.ResetButton;
			ReturnWarriorButton = baseType.ReturnWarriorButton;
			WaveInfoPanel = baseType.WaveInfoPanel;
			StartButton = baseType.StartButton;
			posTweenTopRight = baseType.posTweenTopRight;
			posTweenTopLeft = baseType.posTweenTopLeft;
			posTweenLeft = baseType.posTweenLeft;
			posTweenBottomLeft = baseType.posTweenBottomLeft;
			crusadeCoin = baseType.crusadeCoin;
			QuitButton = baseType.QuitButton;
			RaidButton = baseType.RaidButton;
		}
	}
}
