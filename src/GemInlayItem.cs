/*
 * Shows one gem slot of a piece of equipment and opens the matching gem frame when it is tapped.
 * Init stores the gem id, slot and state, sets the icon and bonus text, then sets the label, icon
 * tint, scale tween and badge for each state. CheckNewLevel calls Init again with the unlocked
 * state once the player's level reaches the gem's equip level. OnClick reads the stored state to
 * choose between the acquire frame and the inlay confirmation frame, and passes data to them
 * through their static fields.
 */
using UnityEngine;
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class GemInlayItem : MonoBehaviour {

	public int GemGid;
	public int SoltNum;
	public XDataGemInlayItem.EGemSoltCurState State;
	public UISprite Icon;
	public UILabel MainText;
	public UILabel Att;
	public TweenScale ScaleScript;
	public UISprite AddIcon;

	public void Init(int gid, int slotNum, XDataGemInlayItem.EGemSoltCurState state)
	{
		GemGid = gid;
		SoltNum = slotNum;
		State = state;
		config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(gid);
		if(gemConf != null)
			Icon.spriteName = gemConf.icon;
		
		// The label is the localized attribute name, "+", then the value. Percentage abilities are
		// divided by 100, so abilityValue 1250 shows as 12.5%, while other abilities show 1250 as
		// is.
		Att.text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(gemConf.ability).nameId) + "+" + (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsAbilityTypePercentageShow(gemConf.ability) ? (gemConf.abilityValue / 100.0f).ToString() + "%" : gemConf.abilityValue.ToString());
		
		// The icon gets a 0.3 grey tint in every state except eAlreadyInlayed and ePreviewInlayed,
		// which use white.
		switch(State)
		{
			case XDataGemInlayItem.EGemSoltCurState.eNoGemFit:
			case XDataGemInlayItem.EGemSoltCurState.eNoGemFitAndLevelNotEnough:
				MainText.text = MultilanguageMgr.GetMutiText("gem_no_gem");
				ScaleScript.enabled = false;
				Icon.color = new Color(0.3f, 0.3f, 0.3f);
				AddIcon.spriteName = String.Empty;
				// Only the no-gem states and eLevelNotEnough set the label gradient; the other
				// states keep whatever gradient the label already has.
				MainText.gradientTop = new Color(255 / 255.0f, 228 / 255.0f, 150 / 255.0f);
				MainText.gradientBottom = new Color(255 / 255.0f, 180 / 255.0f, 0 / 255.0f);
				break;
			case XDataGemInlayItem.EGemSoltCurState.eCanInlay:
				MainText.text = MultilanguageMgr.GetMutiText("gem_can_inlay");
				// The scale tween runs only in eCanInlay and eCanSynThesis; every other state
				// turns it off.
				ScaleScript.enabled = true;
				Icon.color = new Color(0.3f, 0.3f, 0.3f);
				AddIcon.spriteName = "icon_add";
			break;
			case XDataGemInlayItem.EGemSoltCurState.eLevelNotEnough:
				MainText.text = MultilanguageMgr.GetMutiText("gem_not_inlay");
				ScaleScript.enabled = false;
				Icon.color = new Color(0.3f, 0.3f, 0.3f);
				AddIcon.spriteName = "icon_add_lv";
				MainText.gradientTop = new Color(255 / 255.0f, 228 / 255.0f, 150 / 255.0f);
				MainText.gradientBottom = new Color(255 / 255.0f, 180 / 255.0f, 0 / 255.0f);
				break;
			case XDataGemInlayItem.EGemSoltCurState.eAlreadyInlayed:
				MainText.text = String.Empty;
				ScaleScript.enabled = false;
				Icon.color = Color.white;
				AddIcon.spriteName = String.Empty;
				break;
			case XDataGemInlayItem.EGemSoltCurState.eCanSynThesis:
				MainText.text = MultilanguageMgr.GetMutiText("gem_can_syn");
				ScaleScript.enabled = true;
				Icon.color = new Color(0.3f, 0.3f, 0.3f);
				AddIcon.spriteName = "icon_add";
				break;
			case XDataGemInlayItem.EGemSoltCurState.eCanSynThesisButLevelNotEnough:
				MainText.text = MultilanguageMgr.GetMutiText("gem_can_syn");
				ScaleScript.enabled = false;
				Icon.color = new Color(0.3f, 0.3f, 0.3f);
				AddIcon.spriteName = "icon_add_lv";
				break;
			case XDataGemInlayItem.EGemSoltCurState.ePreviewInlayed:
				MainText.text = String.Empty;
				ScaleScript.enabled = false;
				Icon.color = Color.white;
				AddIcon.spriteName = String.Empty;
				break;
			case XDataGemInlayItem.EGemSoltCurState.ePreviewNotInlayed:
				MainText.text = String.Empty;
				ScaleScript.enabled = false;
				Icon.color = new Color(0.3f, 0.3f, 0.3f);
				AddIcon.spriteName = String.Empty;
				break;
		}
		// A gem whose equip level is above the configured maximum user level shows text_1665,
		// which replaces whatever text the state set.
		if(gemConf != null && gemConf.equipLevel > LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.maxUserLevel)
		{
			MainText.text = MultilanguageMgr.GetMutiText("text_1665");
		}
	}

	/// <summary>
	/// When level is at least equipLevel, the three level-blocked states move to their unlocked
	/// forms: eNoGemFitAndLevelNotEnough to eNoGemFit, eCanSynThesisButLevelNotEnough to
	/// eCanSynThesis, and eLevelNotEnough to eCanInlay. With equipLevel 20, level 20 unlocks but
	/// level 19 does not, and all other states stay as they are.
	/// </summary>
	public void CheckNewLevel(int level)
	{
		config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(GemGid);
		if(gemConf.equipLevel <= level)
		{
			if(State == XDataGemInlayItem.EGemSoltCurState.eNoGemFitAndLevelNotEnough)
				Init(GemGid, SoltNum, XDataGemInlayItem.EGemSoltCurState.eNoGemFit);
			else if(State == XDataGemInlayItem.EGemSoltCurState.eCanSynThesisButLevelNotEnough)
				Init(GemGid, SoltNum, XDataGemInlayItem.EGemSoltCurState.eCanSynThesis);
			else if(State == XDataGemInlayItem.EGemSoltCurState.eLevelNotEnough)
				Init(GemGid, SoltNum, XDataGemInlayItem.EGemSoltCurState.eCanInlay);
		}
	}
	
	void OnClick()
	{
		config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(GemGid);
		// This is the same maximum-level check as Init. It ends the click with a toast before any
		// frame opens or the state is stored.
		if(gemConf.equipLevel > LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.maxUserLevel)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1665"));
			return;
		}

		EquipInformationFrame.Instance.CheckUpgradeBatchMessages();
		// The state is stored on GemInlayConfirmFrame before the switch, even when the state opens
		// another frame or no frame.
		GemInlayConfirmFrame.InlayState = State;
		switch(State)
		{
		    // States without a usable gem open the acquire frame, which gets the gem, the slot and
		    // the state.
		    case XDataGemInlayItem.EGemSoltCurState.eNoGemFit:
			case XDataGemInlayItem.EGemSoltCurState.eNoGemFitAndLevelNotEnough:
			case XDataGemInlayItem.EGemSoltCurState.eCanSynThesis:
			case XDataGemInlayItem.EGemSoltCurState.eCanSynThesisButLevelNotEnough:
				GemAcquireStatckFrame.GemGid = GemGid;
				GemAcquireStatckFrame.Slot = SoltNum;
				GemAcquireStatckFrame.CurrentSoltState = State;
				App.Game.GUIFrameMgr.Active((int)GameFrameID.GemAcquireStatckFrame);
			    break;
			case XDataGemInlayItem.EGemSoltCurState.eCanInlay:
			case XDataGemInlayItem.EGemSoltCurState.eLevelNotEnough:
			case XDataGemInlayItem.EGemSoltCurState.eAlreadyInlayed:
				GemInlayConfirmFrame.GemGid = GemGid;
				GemInlayConfirmFrame.Slot = SoltNum;
				App.Game.GUIFrameMgr.Active((int)GameFrameID.GemInlayConfirmFrame);
				break;
			// Preview states open no frame, but the guide checks below still run.
			case XDataGemInlayItem.EGemSoltCurState.ePreviewInlayed:
			case XDataGemInlayItem.EGemSoltCurState.ePreviewNotInlayed:
				break;
		}
		// The guide moves on whenever its arrow targets any of the Gem0 to Gem2 paths, whichever
		// slot was tapped. Each check reads the guide again after the previous NextStep.
		if(App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Camera/Anchor/Panel/touxiang/GemParent/Gem2")
		{
			App.Game.NewbieGuideMgr.NextStep();
		}
		if(App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Camera/Anchor/Panel/touxiang/GemParent/Gem1")
		{
			App.Game.NewbieGuideMgr.NextStep();
		}
		if(App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Camera/Anchor/Panel/touxiang/GemParent/Gem0")
		{
			App.Game.NewbieGuideMgr.NextStep();
		}
	}
	
	void Awake () {
		XDataGemInlayItem xDataComponent = this.GetComponent<XDataGemInlayItem>();
		if(xDataComponent != null)
		{
			this.enabled = xDataComponent.enabled;
			GemGid = xDataComponent.GemGid;
			SoltNum = xDataComponent.SoltNum;
			State = xDataComponent.State;
			Icon = xDataComponent.Icon;
			MainText = xDataComponent.MainText;
			Att = xDataComponent.Att;
			ScaleScript = xDataComponent.ScaleScript;
			AddIcon = xDataComponent.AddIcon;
		}
	}
}
