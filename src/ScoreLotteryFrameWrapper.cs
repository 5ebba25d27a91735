/*
 * Drives the score lottery panel: the buy buttons either start a tavern recruit or fall back to
 * the shop's insufficient-mojo handling, and the box button lists the hero rewards of one lottery
 * reward table. Awake copies the UI references from a sibling XData component, and Start fills the
 * button labels. Goto hands the chosen action and its reward score to ActivityFrame and
 * BistroFrame before it opens the bistro frame.
 */
using System.Collections.Generic;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using UnityEngine;
using view;

public class ScoreLotteryFrameWrapper : MonoBehaviour
{
	public UILabel BuyOneLabel;
	public UILabel BuyTenLabel;

	private DataSysUser userData;

	private void Start()
	{
		userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		BuyOneLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1959"), 1);
		BuyTenLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1959"), 10);
	}

	private void Update()
	{
	}

	public void OnBuyOneClick()
	{
		// A free single draw skips the mojo check; otherwise the player's mojo has to be above the
		// single-recruit cost.
		if (ActivityFrame.Instance.isScoreLotteryIsFree || userData.ViewUser.mojo > ActivityFrame.Instance.ScoreLotteryOneRecruitCost)
		{
			Goto(BistroFrame.ActionType.OneRecruit);
		}
		else
		{
			ShopFrame.Instance.DealInsufficientMojo();
		}
	}

	public void OnBuyTenClick()
	{
		// The ten-draw has no free path and is gated by mojo alone.
		if (userData.ViewUser.mojo > ActivityFrame.Instance.ScoreLotteryTenRecruitCost)
		{
			Goto(BistroFrame.ActionType.TenRecruit);
		}
		else
		{
			ShopFrame.Instance.DealInsufficientMojo();
		}
	}

	private void Goto(BistroFrame.ActionType action)
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ActivityFrame, false);
		LogicObj tavern = App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.HeroTavern);
		IndicatorButton indicator = tavern.Go.transform.GetComponentInChildren<IndicatorButton>();
		if (indicator != null)
		{
			indicator.gameObject.SetActive(false);
		}
		// The reward score for the chosen action is cached on ActivityFrame, and the action is
		// stored on BistroFrame, before that frame is activated at the end.
		if (action == BistroFrame.ActionType.OneRecruit)
		{
			ActivityFrame.Instance.CachedRewardScore = ActivityFrame.Instance.ScoreLotteryOneRecruitRewardScore;
		}
		else
		{
			ActivityFrame.Instance.CachedRewardScore = ActivityFrame.Instance.ScoreLotteryTenRecruitRewardScore;
		}
		BistroFrame.Instance.CameraMoveDoneAction = action;
		App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroFrame);
	}

	public void OnShopClick()
	{
		App.Game.GUIFrameMgr.Active((int)GameFrameID.IntegralShopUIFrame);
	}

	public void OnInfoClick()
	{
		App.Game.GUIFrameMgr.Active((int)GameFrameID.IntegralInfoUIFrame);
	}

	public void OnBoxClick()
	{
		// Reads lottery reward table 2 and keeps only hero rewards, at most one entry per reward
		// type, so a hero listed twice appears once.
		PBTavernRewardConf lotteryRewardConf = App.Game.ConfigureMgr.GetLotteryRewardConf(2);
		List<PBViewReward> rewards = App.Game.ConfigureMgr.ConvertToViewReward(lotteryRewardConf.rewards);
		List<PBViewReward> heroRewards = new List<PBViewReward>();
		foreach (PBViewReward item in rewards)
		{
			if (!((global::GlobalType)item.type).IsHero())
			{
				continue;
			}
			bool typeListed = false;
			foreach (PBViewReward listed in heroRewards)
			{
				if (listed.type == item.type)
				{
					typeListed = true;
					break;
				}
			}
			if (!typeListed)
			{
				heroRewards.Add(item);
			}
		}
		// After sorting, the heroes are shown in the reward frame without counts and without the
		// player's own heroes.
		heroRewards.Sort(DefaultComparator);
		ReceiveRewardFrame receiveRewardFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
		receiveRewardFrame.Rewards = heroRewards;
		receiveRewardFrame.ShowSelfHeros = false;
		receiveRewardFrame.ShowNum = false;
		receiveRewardFrame.SetTitle(MultilanguageMgr.GetMutiText("text_2003"));
		App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
	}

	/// <summary>
	/// Orders rewards by descending priority, then by descending quality, because returning 1
	/// places lhs after rhs. For example, priorities 3 and 5 give 1, so the priority-5 reward comes
	/// first; with equal priority, qualities 2 and 4 also give 1.
	/// </summary>
	private int DefaultComparator(PBViewReward lhs, PBViewReward rhs)
	{
		int result;
		if (lhs.GetPriority() == rhs.GetPriority() && lhs.GetQuality() == rhs.GetQuality())
		{
			result = 0;
		}
		else
		{
			result = ((lhs.GetPriority() < rhs.GetPriority() || (lhs.GetPriority() == rhs.GetPriority() && lhs.GetQuality() < rhs.GetQuality())) ? 1 : (-1));
		}
		return result;
	}

	protected void Awake()
	{
		// When an XData companion exists, its enabled state and label references replace this
		// component's; without it the inspector values stay.
		XDataScoreLotteryFrameWrapper data = GetComponent<XDataScoreLotteryFrameWrapper>();
		if (!(data != null))
		{
			return;
		}
		base.enabled = data.enabled;
		BuyOneLabel = data.BuyOneLabel;
		BuyTenLabel = data.BuyTenLabel;
	}
}
