/*
 * Shows and claims a chapter's star chests: RefreshUI reads the player's total stars for
 * instanceID, the star thresholds and the chest reward config, then fills one item group per chest
 * with its state, icon and reward items. It redraws whenever the user data system raises Change,
 * subscribed in Start and removed in OnDestroy. A withdraw button press becomes a GUI message
 * naming WithdrawImpl, which checks the star threshold before sending the open request and then
 * shows the rewards or closes the chapter reward frame. Awake copies every widget reference from
 * the XData component.
 */
using LittleEmpire2;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.UnityEx;
using rpc;
using System;
using System.Linq;
using UnityEngine;
using view;

public class AdventureRewardFrameWrapper : MonoBehaviour
{
	private int instanceID;
	private DataSysUser userData;
	private XDataAdventureRewardFrameWrapper baseType;
	public UILabel StarCountLabel;
	public UILabel[] StarCountLevelLabels;
	public UIButton[] WithdrawButtons;
	public GameObject[] GotLabelObjs;
	public UISprite[] ChestIcons;
	public GameObject[] ItemGroups;
	public GameObject[] BackgroundGroups;
	/// <summary>
	/// The sprite arrays are indexed by chest position, in parallel with ItemGroups,
	/// WithdrawButtons and the other UI arrays.
	/// </summary>
	public static readonly string[] ClosedChestSpriteNames = new string[]
	{
		"icon_box_glod",
		"icon_box_silver",
		"icon_box_normal"
	};
	public static readonly string[] OpenChestSpriteNames = new string[]
	{
		"icon_box_glod2",
		"icon_box_silver2",
		"icon_box_normal2"
	};
	public ChestRewardItem RewardItem;
	public UIGrid[] Grid;
	private void Start()
	{
		userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		userData.Change += OnDataChange;
	}
	private void OnDestroy()
	{
		if (userData != null)
		{
			userData.Change -= OnDataChange;
		}
	}
	private void OnDataChange(DataSysUser userData)
	{
		RefreshUI();
	}
	private void SetInstanceID(int instanceID)
	{
		this.instanceID = instanceID;
		RefreshUI();
	}
	private void RefreshUI()
	{
		var dataSysAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
		// When the adventure data system is missing, the star count is treated as 0.
		var totalStarCount = (dataSysAdventure == null) ? 0 : dataSysAdventure.GetTotalLevelRank(instanceID);
		var starChestOpenCounts = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceStarChestOpenCounts(instanceID);
		StarCountLabel.text = totalStarCount.ToString();
		// Only as many threshold labels are filled as both the labels and the configured
		// thresholds allow.
		for (int i = 0; i < Mathf.Min(StarCountLevelLabels.Length, starChestOpenCounts.Count); i++)
		{
			StarCountLevelLabels[i].text = starChestOpenCounts[i].ToString();
		}
		var config = App.Game.ConfigureMgr.InstanceChestConfMgr.ChestConfigDict[instanceID];
		for (int i = 0; i < config.Rewards.Count; i++)
		{
			ItemGroups[i].SetActive(true);
			// A withdrawn chest hides its button, shows the got label and switches to the open
			// sprite.
			var hasWithDrawn = dataSysAdventure.IsStarChestWithdrawn(instanceID, i);
			WithdrawButtons[i].gameObject.SetActive(!hasWithDrawn);
			GotLabelObjs[i].SetActive(hasWithDrawn);
			ChestIcons[i].spriteName = hasWithDrawn ? OpenChestSpriteNames[i] : ClosedChestSpriteNames[i];
			// The grid is emptied and refilled with active clones of the RewardItem template each
			// time, so repeated refreshes do not add duplicates.
			Grid[i].gameObject.RemoveAllChildren();
			for (int j = 0; j < config.Rewards[i].Count; j++)
			{
				var itemObj = Instantiate(RewardItem.gameObject);
				itemObj.SetActive(true);
				itemObj.transform.parent = Grid[i].transform;
				itemObj.transform.ResetLocalTRS();
				var rewardItem = itemObj.GetComponent<ChestRewardItem>();
				rewardItem.SetData(App.Game.ConfigureMgr.ConvertToViewReward(config.Rewards[i][j]), false, false);
			}
			// Sets the grid to lay out its new children again.
			Grid[i].repositionNow = true;
		}
		for (int i = config.Rewards.Count; i < ItemGroups.Length; i++)
		{
			ItemGroups[i].SetActive(false);
		}
		for (int i = 0; i < BackgroundGroups.Length; i++)
		{
			// Only the background whose index equals the chest count minus one is shown. For
			// example, 2 chests show BackgroundGroups[1].
			BackgroundGroups[i].SetActive(i == config.Rewards.Count - 1);
		}
	}
	public void OnWithdrawBtn0()
	{
		Withdraw(0);
	}
	public void OnWithdrawBtn1()
	{
		Withdraw(1);
	}
	public void OnWithdrawBtn2()
	{
		Withdraw(2);
	}
	public void Withdraw(int level)
	{
		// Instead of calling WithdrawImpl directly, this hands the GUI message manager an upward
		// message that names WithdrawImpl and carries the chest level. RequireReceiver makes a
		// missing handler an error.
		App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(base.gameObject, "WithdrawImpl", level, SendMessageOptions.RequireReceiver));
	}
	public void WithdrawImpl(int level)
	{
		var dataSysAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
		var totalStarCount = (dataSysAdventure == null) ? 0 : dataSysAdventure.GetTotalLevelRank(instanceID);
		var starChestOpenCounts = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceStarChestOpenCounts(instanceID);
		// Thresholds are read per chest. With thresholds [10, 20, 30] and 15 stars, level 1 needs
		// 20, so the request is not sent and a toast is shown.
		if (totalStarCount >= starChestOpenCounts[level])
		{
			HttpInstanceMsgSender.SendStarChestOpenRequest(instanceID, level, delegate(PBStarChestOpenMessage message)
			{
				// A null message marks a failed request, and in that case the chapter reward frame
				// is closed.
				if (message != null)
				{
					var rewardFrame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
					rewardFrame.Rewards = message.response.reward;
					App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
					Logger.Log("Obtain chest rewards: " + string.Join(",", rewardFrame.Rewards.Select(e => "(" + e.type + ", " + e.level + ", " + e.count).ToArray()));
					App.SoundMgr.Play(AudioResources.reward);
				}
				else
				{
					App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventurechapterRewardFrame, false);
					Logger.Log("Network error on HttpInstanceChestSender.SendStarChestOpenRequest.");
				}
			});
		}
		else
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_654"), 0f);
		}
	}
	private void Awake()
	{
		this.baseType = base.GetComponent<XDataAdventureRewardFrameWrapper>();
		if (this.baseType != null)
		{
			base.enabled = this.baseType.enabled;
			this.StarCountLabel = this.baseType.StarCountLabel;
			this.StarCountLevelLabels = this.baseType.StarCountLevelLabels;
			this.WithdrawButtons = this.baseType.WithdrawButtons;
			this.GotLabelObjs = this.baseType.GotLabelObjs;
			this.ChestIcons = this.baseType.ChestIcons;
			this.ItemGroups = this.baseType.ItemGroups;
			this.BackgroundGroups = this.baseType.BackgroundGroups;
			if (this.baseType.RewardItem != null)
			{
				// Reuses the ChestRewardItem on the template or adds one, so RefreshUI can always
				// call SetData on its clones.
				this.RewardItem = this.baseType.RewardItem.gameObject.GetComponent<ChestRewardItem>();
				if (this.RewardItem == null)
				{
					this.RewardItem = this.baseType.RewardItem.gameObject.AddComponent<ChestRewardItem>();
				}
			}
			this.Grid = this.baseType.Grid;
		}
	}
}
