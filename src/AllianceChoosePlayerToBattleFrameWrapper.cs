/*
 * Shows alliance members in a picker for the alliance war and submits the chosen ones. InitUI
 * sorts the member list in place, copies it into an ArrayList for the list populator, and shows
 * the selected count against the configured maximum. BattlePlayerConfirm reads the same static
 * AllianceBattleMemberItem.AllianceSelectedMembers collection. If the count equals the maximum it
 * submits at once, if it is lower it asks for confirmation first, and if it is higher it shows a
 * toast. Awake copies field references from an XData component on the same object when one is
 * present.
 */
using System;
using System.Collections;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using view;

public class AllianceChoosePlayerToBattleFrameWrapper : MonoBehaviour
{
	public UILabel PlayerCount;

	public InfiniteListPopulator listPopulator;

	private void InitUI()
	{
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// Sorts the shared members list itself, so the new order stays in the user data. The keys
		// apply in turn: title, then powerRank, then level. Each boolean picks the direction as
		// CompareChain defines it.
		dataSysUser.ViewUser.alliance.members.Sort(new CompareChain<PBViewAllianceMember>(false).Add((PBViewAllianceMember item) => item.title, false).Add((PBViewAllianceMember item) => item.powerRank, true)
			.Add((PBViewAllianceMember item) => item.level, true));
		// Copies the members one by one into a non-generic ArrayList, the form that InitTableView
		// is given here.
		ArrayList arrayList = new ArrayList();
		foreach (PBViewAllianceMember member in dataSysUser.ViewUser.alliance.members)
		{
			arrayList.Add(member);
		}
		listPopulator.InitTableView(arrayList);
		RefreshWarMemberCount();
	}

	private void BattlePlayerConfirm()
	{
		int guildWarMaxMember = App.Game.ConfigureMgr.Cfg.globalConf.guildWarMaxMember;
		if (guildWarMaxMember == AllianceBattleMemberItem.AllianceSelectedMembers.Count)
		{
			HttpAllianceSender.SendPBAllianceWarSelectPlayerMessage(AllianceBattleMemberItem.AllianceSelectedMembers);
			CloseUI();
			return;
		}
		if (AllianceBattleMemberItem.AllianceSelectedMembers.Count < guildWarMaxMember)
		{
			// Below the maximum, for example 3 of 5 chosen, the player must confirm first. The
			// dialog frame is deactivated whether or not they confirm.
			UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1209"), delegate(bool confirm)
			{
				if (confirm)
				{
					HttpAllianceSender.SendPBAllianceWarSelectPlayerMessage(AllianceBattleMemberItem.AllianceSelectedMembers);
					CloseUI();
				}
				App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
			});
		}
		else
		{
			// Reached only when more members are selected than guildWarMaxMember allows.
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1305"));
		}
	}

	private void RefreshWarMemberCount()
	{
		PlayerCount.text = AllianceBattleMemberItem.AllianceSelectedMembers.Count + "/" + App.Game.ConfigureMgr.Cfg.globalConf.guildWarMaxMember;
	}

	private void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceChoosePlayerToBattleFrame);
	}

	private void Awake()
	{
		XDataAllianceChoosePlayerToBattleFrameWrapper xData = GetComponent<XDataAllianceChoosePlayerToBattleFrameWrapper>();
		if (xData != null)
		{
			base.enabled = xData.enabled;
			PlayerCount = xData.PlayerCount;
			if (xData.listPopulator != null)
			{
				// Reuses an InfiniteListPopulator already on the referenced object and adds one
				// only if none is there.
				listPopulator = xData.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
				if (listPopulator == null)
				{
					listPopulator = xData.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
				}
			}
		}
	}
}
