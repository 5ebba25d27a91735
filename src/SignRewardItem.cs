/*
 * Shows one reward slot of an activity and handles taps on it. InitSignRewardInfo takes the slot
 * index and the activity rule, compares the index with the player's activity record to pick a
 * reward state and its markers, then turns the first reward of the rule's package into an atlas,
 * sprite, quality background, name and count. OnClick later reads the stored state, rule and index
 * to show item tips, send a claim request for that index, or open a dialog about the VIP level.
 * Widget references come from a sibling XDataSignRewardItem through CopyField, which does its work
 * once, from Awake or from the first InitSignRewardInfo call.
 */
using System;
using UnityEngine;

public class SignRewardItem : MonoBehaviour {
	public UIAtlas HeadAtlas;

	public UIAtlas RalrorexAtlas;

	public UIAtlas IconAtlas;

	public UIAtlas ArtifactAtlas;

	public UILabel NumberLabel;

	public UISprite Icon;

	public UISprite IconBackGoundTex;

	public UISprite IconBackGound;

	public UILabel Name;

	public GameObject Soul;

	public GameObject Fragment;

	public GameObject ArtView;

	public GameObject GoGotReward;

	public GameObject GoVipGet;

	public GameObject GoDouble;

	public GameObject RewardStaus;

	public GameObject GetEffect;

	public GameObject HeroGroup;

	public UILabel LabVipDouble;

	/// <summary>
	/// Slot state set by InitSignRewardInfo: 1 shows GoGotReward, 2 shows GetEffect, 3 shows
	/// GoVipGet in the non-VIP variant, and 4 marks a slot after the current one with every marker
	/// hidden. It starts at 2.
	/// </summary>
	private int RewardState = 2;

	/// <summary>
	/// Reward type of the package's first reward; OnClick passes it to the hero check and the tips
	/// call.
	/// </summary>
	private int ItemId;

	private int ItemLevel;

	/// <summary>
	/// Slot index sent with the claim request; set only when InitSignRewardInfo gets a non-null
	/// rule.
	/// </summary>
	private int Idx;

	/// <summary>
	/// Activity rule kept from InitSignRewardInfo; OnClick reads its activityId and its value2
	/// threshold. OnClick dereferences it, so InitSignRewardInfo must have run with a non-null rule
	/// first.
	/// </summary>
	private userconfigs.PBActivityRuleConf RuleConf;

	/// <summary>
	/// Set by CopyField after its first pass so later calls return at once.
	/// </summary>
	private bool hasAssignField;

	/// <summary>
	/// Selects the VIP variant of both the display rules and the click rules.
	/// </summary>
	private bool VipSign;

	// Use this for initialization
	private void Start() {
	
	}
	
	// Update is called once per frame
	private void Update() {
	
	}

	/// <summary>
	/// Picks an action from VipSign and RewardState. Without VIP, state 4 and state 1 show tips,
	/// state 2 sends the claim request at once, and state 3 first checks the VIP level. With VIP,
	/// states 2 and 3 both go through the VIP check and every other state shows tips.
	/// </summary>
	private void OnClick() {
		if (!this.VipSign) {
			if (this.RewardState == 4) {
				// Heroes pass the starting star of their soul fragment, found through the warrior
				// config's sfId; every other item passes 0.
				if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsHero(this.ItemId)) {
					config.PBWarriorItemConf warriorConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(this.ItemId);
					config.PBSoulFragmentConf soulConf = LittleEmpire2.App.Game.ConfigureMgr.GetSoulConf(warriorConf.sfId);
					LittleEmpire2.GameLogic.UI.Utils.UIUtils.OnIconClickShowTips(this.ItemId, this.ItemLevel, false, 0, soulConf.bornStar);
				}
				else {
					LittleEmpire2.GameLogic.UI.Utils.UIUtils.OnIconClickShowTips(this.ItemId, this.ItemLevel, false, 0, 0);
				}
			}
			else if (this.RewardState == 3) {
				LittleEmpire2.GameLogic.DataSystem.DataSysUser viewUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
				// Example: with value2 "5", a vipLevel of 3 gives 3 < 4 and opens the dialog,
				// while 4 sends the request. An empty value2 skips the check; a non-numeric one
				// makes int.Parse throw.
				if (!string.IsNullOrEmpty(this.RuleConf.value2) && viewUser.ViewUser.vip.vipLevel < int.Parse(this.RuleConf.value2) - 1) {
					string msg = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1415").Replace("{0}", this.RuleConf.value2);
					// The callback closes the common dialog on either answer and opens
					// BuyDiamondFrame only on confirm.
					LittleEmpire2.GameLogic.UI.UICommon.ShowCommonDlg(msg, delegate(bool confirm) {
						LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.CommonDialogFrame, false);
						if (confirm) {
							LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.BuyDiamondFrame);
						}
					}, true);
				} else {
					// The request carries the rule's activity id and this slot's index.
					LittleEmpire2.GameLogic.HttpMsgSender.HttpShopSender.GetActivityRewardRequest(RuleConf.activityId, this.Idx);
				}
			}
			else if (this.RewardState == 2) {
				// In the non-VIP variant state 2 claims with no VIP check.
				LittleEmpire2.GameLogic.HttpMsgSender.HttpShopSender.GetActivityRewardRequest(RuleConf.activityId, this.Idx);
			}
			else if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsHero(this.ItemId)) {
				config.PBWarriorItemConf warriorConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(this.ItemId);
				config.PBSoulFragmentConf soulConf = LittleEmpire2.App.Game.ConfigureMgr.GetSoulConf(warriorConf.sfId);
				LittleEmpire2.GameLogic.UI.Utils.UIUtils.OnIconClickShowTips(this.ItemId, this.ItemLevel, false, 0, soulConf.bornStar);
			} else {
				LittleEmpire2.GameLogic.UI.Utils.UIUtils.OnIconClickShowTips(this.ItemId, this.ItemLevel, false, 0, 0);
			}
		}
		else if (this.RewardState == 4) {
			if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsHero(this.ItemId)) {
				config.PBWarriorItemConf warriorConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(this.ItemId);
				config.PBSoulFragmentConf soulConf = LittleEmpire2.App.Game.ConfigureMgr.GetSoulConf(warriorConf.sfId);
				LittleEmpire2.GameLogic.UI.Utils.UIUtils.OnIconClickShowTips(this.ItemId, this.ItemLevel, false, 0, soulConf.bornStar);
			} else {
				LittleEmpire2.GameLogic.UI.Utils.UIUtils.OnIconClickShowTips(this.ItemId, this.ItemLevel, false, 0, 0);
			}
		}
		else if (this.RewardState == 3 || this.RewardState == 2) {
			LittleEmpire2.GameLogic.DataSystem.DataSysUser viewUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
			if (!string.IsNullOrEmpty(this.RuleConf.value2) && viewUser.ViewUser.vip.vipLevel < int.Parse(this.RuleConf.value2) - 1) {
				string msg = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1418").Replace("{0}", this.RuleConf.value2);
				LittleEmpire2.GameLogic.UI.UICommon.ShowCommonDlg(msg, delegate(bool confirm) {
					LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.CommonDialogFrame, false);
					if (confirm) {
						LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.BuyDiamondFrame);
					}
				}, true);
			} else {
				LittleEmpire2.GameLogic.HttpMsgSender.HttpShopSender.GetActivityRewardRequest(RuleConf.activityId, this.Idx);
			}
		} else if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsHero(this.ItemId)) {
			config.PBWarriorItemConf warriorConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(this.ItemId);
			config.PBSoulFragmentConf soulConf = LittleEmpire2.App.Game.ConfigureMgr.GetSoulConf(warriorConf.sfId);
			LittleEmpire2.GameLogic.UI.Utils.UIUtils.OnIconClickShowTips(this.ItemId, this.ItemLevel, false, 0, soulConf.bornStar);
		} else {
			LittleEmpire2.GameLogic.UI.Utils.UIUtils.OnIconClickShowTips(this.ItemId, this.ItemLevel, false, 0, 0);
		}
	}

	/// <summary>
	/// Fills the slot. A null rule returns before any field or widget changes. CopyField runs
	/// before the first widget is touched, and GetEffect is switched off first so only the branches
	/// that want it turn it back on.
	/// </summary>
	public void InitSignRewardInfo(int Idx, userconfigs.PBActivityRuleConf Conf = null, bool Vip = false) {
		if (Conf == null) {
			return;
		}
		this.Idx = Idx;
		this.RuleConf = Conf;
		this.VipSign = Vip;
		LittleEmpire2.GameLogic.DataSystem.DataSysUser viewUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
		// The player's record for this activity; when it is null, itemCnt stays 0.
		view.PBViewUserActivity PBViewUserAct = viewUser.GetActivityById(Conf.activityId);
		CopyField();
		this.GetEffect.SetActive(false);
		int itemCnt = 0;
		if (PBViewUserAct != null) {
			// The record's value1 is compared with Idx to split slots into before, at and after
			// the current one.
			itemCnt = PBViewUserAct.value1;
		}
		if (!this.VipSign) {
			// Example with value1 3: slots 0 to 2 get state 1, slot 3 takes its state from the
			// record's value2, and slot 4 and up get state 4.
			if (Idx < itemCnt) {
				this.RewardState = 1;
				this.GoGotReward.SetActive(true);
				this.GoVipGet.SetActive(false);
				this.RewardStaus.SetActive(true);
			}
			else if (Idx == itemCnt) {
				// With a null record this is reached only for Idx 0, and RewardState keeps its
				// current value.
				if (PBViewUserAct != null) {
					this.RewardState = PBViewUserAct.value2;
				}
				// A state other than 1, 2 or 3 leaves the three markers as they were.
				if (this.RewardState == 1) {
					this.GoGotReward.SetActive(true);
					this.GoVipGet.SetActive(false);
					this.RewardStaus.SetActive(true);
				}
				else if (this.RewardState == 2) {
					this.GoGotReward.SetActive(false);
					this.GoVipGet.SetActive(false);
					this.RewardStaus.SetActive(false);
					this.GetEffect.SetActive(true);
				}
				else if (this.RewardState == 3) {
					this.GoGotReward.SetActive(false);
					this.GoVipGet.SetActive(true);
					this.RewardStaus.SetActive(true);
				}
			} else {
				// Later slots hide all markers; OnClick only shows tips for them.
				this.RewardState = 4;
				this.GoGotReward.SetActive(false);
				this.GoVipGet.SetActive(false);
				this.RewardStaus.SetActive(false);
			}
			// The rule's value1, not the record's, drives the double badge: only a parsed 1 shows
			// it, with the rule's value2 in place of {0} in the label. An empty value1 hides it; a
			// non-numeric one makes int.Parse throw.
			if (!string.IsNullOrEmpty(Conf.value1) && int.Parse(Conf.value1) == 1) {
				this.GoDouble.SetActive(true);
				this.LabVipDouble.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1367").Replace("{0}", this.RuleConf.value2);
			} else {
				this.GoDouble.SetActive(false);
			}
		} else {
			// The VIP variant splits slots by index the same way, but states 2 and 3 look alike,
			// GoVipGet stays hidden, and the badge uses text_1368.
			if (Idx < itemCnt) {
				this.RewardState = 1;
				this.GoGotReward.SetActive(true);
				this.GoVipGet.SetActive(false);
				this.RewardStaus.SetActive(true);
			}
			else if (Idx == itemCnt) {
				if (PBViewUserAct != null) {
					this.RewardState = PBViewUserAct.value2;
				}
				if (this.RewardState == 1) {
					this.GoGotReward.SetActive(true);
					this.GoVipGet.SetActive(false);
					this.RewardStaus.SetActive(true);
				}
				else if (this.RewardState == 2 || this.RewardState == 3) {
					this.GoGotReward.SetActive(false);
					this.GoVipGet.SetActive(false);
					this.RewardStaus.SetActive(false);
					this.GetEffect.SetActive(true);
				}
			} else {
				this.RewardState = 4;
				this.GoGotReward.SetActive(false);
				this.GoVipGet.SetActive(false);
				this.RewardStaus.SetActive(false);
			}
			if (!string.IsNullOrEmpty(Conf.value1) && int.Parse(Conf.value1) == 1) {
				this.GoDouble.SetActive(true);
				this.LabVipDouble.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1368").Replace("{0}", this.RuleConf.value2);
			} else {
				this.GoDouble.SetActive(false);
			}
		}

		// Defaults that hold when a branch below finds no config: quality 1, an empty name and a
		// visible background.
		bool visible = true;
		int PQuality = 1;
		string name = string.Empty;
		// Only the first reward of the package is shown, so the package needs at least one reward.
		int count = Conf.packageMessage.rewards[0].count;
		int gid = Conf.packageMessage.rewards[0].type;
		int itemLevel = Conf.packageMessage.rewards[0].level;
		// HeroGroup, Soul, Fragment and ArtView are all hidden first, so a reused slot drops its
		// previous reward's overlays before one branch below shows its own.
		this.HeroGroup.SetActive(false);
		ItemId = gid;
		if (this.Soul == null) {
			CopyField();
		}
		this.Soul.SetActive(false);
		this.Fragment.SetActive(false);
		this.ArtView.SetActive(false);
		// Branches are tested in order and the first match wins; a gid that passes IsWarrior never
		// reaches the IsHero branch, so it gets no HeroGroup and keeps the warrior's own quality.
		if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsWarrior(gid)) {
			config.PBWarriorItemConf warriorconf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(gid);
			if (warriorconf != null) {
				this.Icon.spriteName = warriorconf.icon;
				if (warriorconf != null) {
					this.Icon.atlas = this.HeadAtlas;
					PQuality = warriorconf.quality;
					name = LittleEmpire2.MultilanguageMgr.GetMutiText(warriorconf.nameId);
				}
			}
		} else if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsItem(gid)) {
			config.PBItemConf itemconf = LittleEmpire2.App.Game.ConfigureMgr.GetItemConf(gid);
			if (itemconf != null) {
				this.Icon.atlas = this.RalrorexAtlas;
				this.Icon.spriteName = itemconf.icon;
				name = LittleEmpire2.MultilanguageMgr.GetMutiText(itemconf.nameId);
				PQuality = itemconf.quality;
			}
		} else if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsGem(gid)) {
			config.PBGemConf gemconf = LittleEmpire2.App.Game.ConfigureMgr.GetGemConf(gid);
			if (gemconf != null) {
				this.Icon.atlas = this.IconAtlas;
				this.Icon.spriteName = gemconf.icon;
				PQuality = gemconf.quality;
				name = LittleEmpire2.MultilanguageMgr.GetMutiText(gemconf.nameId);
			}
		} else if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsGemFrag(gid)) {
			config.PBGemFragmentConf gemFGconf = LittleEmpire2.App.Game.ConfigureMgr.GetGemFragmentConf(gid);
			// Looked up before the null check on gemFGconf, so the gem is looked up only when the
			// fragment config exists.
			config.PBGemConf gemConf = gemFGconf != null ? LittleEmpire2.App.Game.ConfigureMgr.GetGemConf(gemFGconf.gemGid) : null;
			if (gemFGconf != null) {
				this.Icon.atlas = this.IconAtlas;
				// The gem fragment shows its gem's icon and quality with its own name, and the
				// Fragment overlay turns on even when no fragment config is found.
				this.Icon.spriteName = gemConf.icon;
				name = LittleEmpire2.MultilanguageMgr.GetMutiText(gemFGconf.nameId);
				PQuality = gemConf.quality;
			}
			this.Fragment.SetActive(true);
		} else if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsEquip(gid)) {
			config.PBEquipConf equipment = LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf(gid);
			if (equipment != null) {
				this.Icon.atlas = this.IconAtlas;
				this.Icon.spriteName = equipment.icon;
				PQuality = equipment.quality;
				name = LittleEmpire2.MultilanguageMgr.GetMutiText(equipment.nameId);
			}
		} else if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsSoul(gid)) {
			config.PBSoulFragmentConf soul = LittleEmpire2.App.Game.ConfigureMgr.GetSoulConf(gid);
			if (soul != null) {
				this.Icon.atlas = this.HeadAtlas;
				this.Icon.spriteName = soul.icon;
				PQuality = soul.quality;
				name = LittleEmpire2.MultilanguageMgr.GetMutiText(soul.nameId);
				this.Soul.SetActive(true);
			}
		} else if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsHero(gid)) {
			config.PBWarriorItemConf warriorconf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(gid);
			if (warriorconf != null) {
				this.Icon.atlas = this.HeadAtlas;
				this.Icon.spriteName = warriorconf.icon;
				// Heroes always get quality 1 for the background.
				PQuality = 1;
				name = LittleEmpire2.MultilanguageMgr.GetMutiText(warriorconf.nameId);
				this.HeroGroup.SetActive(true);
				// Hides the rotating effect under the hero group once the reward is claimed, and shows it otherwise.
				TweenRotation heroEffect = this.HeroGroup.GetComponentInChildren<TweenRotation>(true);
				if (heroEffect != null) {
					heroEffect.gameObject.SetActive(this.RewardState != 1);
				}
			}
		} else if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsArtifact(gid)) {
			config.PBArtifactConf artiConf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(gid);
			if (artiConf != null) {
				this.Icon.atlas = this.ArtifactAtlas;
				this.Icon.spriteName = artiConf.icon;
				PQuality = artiConf.quality;
				name = LittleEmpire2.MultilanguageMgr.GetMutiText(artiConf.nameId);
				this.ArtView.SetActive(true);
			}
		} else if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsScorll(gid)) {
			config.PBScrollConf scrollconf = LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf(gid);
			if (scrollconf != null) {
				this.Icon.atlas = this.ArtifactAtlas;
				this.Icon.spriteName = scrollconf.icon;
				PQuality = scrollconf.quality;
				name = LittleEmpire2.MultilanguageMgr.GetMutiText(scrollconf.nameId);
			}
		} else if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsArtifactFragment(gid)) {
			config.PBArtifactFragmentConf artifrag = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactFragmentConf(gid);
			int targetQ = 0;
			// An artifact fragment's quality comes from what it builds into: a scroll when
			// synthesisArtifactGid passes IsScorll, an artifact otherwise.
			if (LittleEmpire2.GameLogic.DataSystem.DataSysUser.IsScorll(artifrag.synthesisArtifactGid)) {
				config.PBScrollConf tarScroll = LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf(artifrag.synthesisArtifactGid);
				targetQ = tarScroll.quality;
			} else {
				config.PBArtifactConf artiConf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(artifrag.synthesisArtifactGid);
				targetQ = artiConf.quality;
			}
			if (artifrag != null) {
				this.Icon.atlas = this.ArtifactAtlas;
				this.Icon.spriteName = artifrag.icon;
				PQuality = targetQ;
				name = LittleEmpire2.MultilanguageMgr.GetMutiText(artifrag.nameId);
				this.Fragment.SetActive(true);
				this.ArtView.SetActive(true);
			}
		} else if (((GlobalType)gid).IsEquipFragment()) {
			config.PBEquipFragmentConf eqFrag = LittleEmpire2.App.Game.ConfigureMgr.GetEquipFragmentConf(gid);
			// Icon and quality come from the equipment the fragment belongs to, the name from the
			// fragment itself.
			config.PBEquipConf tarEquip = LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf(eqFrag.equipGid);
			this.Icon.atlas = this.IconAtlas;
			this.Icon.spriteName = tarEquip.icon;
			name = LittleEmpire2.MultilanguageMgr.GetMutiText(eqFrag.nameId);
			PQuality = tarEquip.quality;
			this.Fragment.SetActive(true);
		} else if (gid == (int)GlobalType.Gold) {
			// Fixed resource types use RalrorexAtlas sprites with a set quality and leave the name
			// empty.
			this.Icon.atlas = this.RalrorexAtlas;
			this.Icon.spriteName = "icon_gold";
			visible = true;
			PQuality = 2;
		} else if (gid == (int)GlobalType.PlayerXP) {
			this.Icon.atlas = this.RalrorexAtlas;
			this.Icon.spriteName = "icon_fatigue";
			visible = true;
			PQuality = 4;
		} else if (gid == (int)GlobalType.Mojo || gid == (int)GlobalType.BindMojo) {
			this.Icon.atlas = this.RalrorexAtlas;
			this.Icon.spriteName = "icon_mojo";
			visible = true;
			PQuality = 4;
		} else if (gid == (int)GlobalType.ArenaScore) {
			this.Icon.atlas = this.RalrorexAtlas;
			this.Icon.spriteName = "icon_rank9";
			visible = true;
			PQuality = 4;
		} else if (gid == 98000011) {
			this.Icon.atlas = this.RalrorexAtlas;
			this.Icon.spriteName = string.Empty;
			visible = true;
			PQuality = 4;
		} else if (gid == (int)GlobalType.GemDust) {
			this.Icon.atlas = this.RalrorexAtlas;
			this.Icon.spriteName = string.Empty;
			visible = true;
			PQuality = 4;
		} else {
			// Any other type falls back to a fixed sprite, quality 1 and an empty name, and logs
			// the type.
			this.Icon.atlas = this.RalrorexAtlas;
			this.Icon.spriteName = "icon_technology2";
			Debug.Log(gid);
		}
		if (null != this.IconBackGound) {
			// The same quality picks both background sprites through UIUtils; a gold reward, for
			// example, uses quality 2 in both lookups.
			this.IconBackGound.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteNameByQuality(PQuality);
			this.IconBackGound.enabled = visible;
		}
		if (null != this.IconBackGoundTex) {
			this.IconBackGoundTex.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetBackgroundNameByQuality(PQuality);
			this.IconBackGoundTex.enabled = visible;
		}
		this.Name.text = name;
		// The count of the first reward is shown as a plain integer.
		this.NumberLabel.text = count.ToString();
		// IconBackGound is null-checked here as above, so a slot without it skips this line.
		if (null != this.IconBackGound) {
			this.IconBackGound.MarkAsChanged();
		}
	}

	/// <summary>
	/// Copies the widget references as soon as the component wakes, before any InitSignRewardInfo
	/// call needs them.
	/// </summary>
	private void Awake() {
		CopyField();
	}

	/// <summary>
	/// Copies the enabled flag and every atlas and widget reference from a sibling
	/// XDataSignRewardItem if one exists. hasAssignField is set even when none exists, so the
	/// lookup runs at most once and references set in the Inspector stay in that case.
	/// </summary>
	private void CopyField() {
		if (this.hasAssignField)
			return;
		var xdata = GetComponent<XDataSignRewardItem>();
		if (xdata != null) {
			this.enabled = xdata.enabled;
			this.HeadAtlas = xdata.HeadAtlas; this.RalrorexAtlas = xdata.RalrorexAtlas; this.IconAtlas = xdata.IconAtlas; this.ArtifactAtlas = xdata.ArtifactAtlas; this.NumberLabel = xdata.NumberLabel; this.Icon = xdata.Icon; this.IconBackGoundTex = xdata.IconBackGoundTex; this.IconBackGound = xdata.IconBackGound; this.Name = xdata.Name; this.Soul = xdata.Soul; this.Fragment = xdata.Fragment; this.ArtView = xdata.ArtView; this.GoGotReward = xdata.GoGotReward; this.GoVipGet = xdata.GoVipGet; this.GoDouble = xdata.GoDouble; this.RewardStaus = xdata.RewardStaus; this.LabVipDouble = xdata.LabVipDouble; this.GetEffect = xdata.GetEffect; this.HeroGroup = xdata.HeroGroup;
		}
		hasAssignField = true;
	}

}
