/*
 * Keeps the client-side state of the chicken run event: whether it is preparing or running, the
 * chosen path and its targets, the loot window, escort heroes, invited friends and cached battle
 * reports. Server data comes in through SetState and the Update/Init methods, and each of these
 * replaces the whole field or list instead of merging. PrepareFriendEmbattle stores the friend's
 * chicken id before opening the prepare frame, so later code can read it from
 * CachedFriendChickenId.
 */
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.UI;
using rpc;
using System.Collections.Generic;
using UnityEngine;

public class DataSysChickenRun : LittleEmpire2.GameLogic.DataSystem.DataSys
{
	/// <summary>
	/// The values start at 1, but the server sends 0 and 1, so SetState maps each id by hand
	/// instead of casting it.
	/// </summary>
	public enum ChickRunState
	{
		prepare = 0x1,
		running = 0x2,
	}
	public PBChickenPrepareView PrepareView;
	public PBChickenRunningView RunningView;
	public int TotalDefenceCount_Global;

	public int CurrentTargetsPathIndex;

	public int CurrentTargetsPathBuffId;

	public int CurrentTargetsPathBuffLevel;

	public int RemainAttackCount;

	public bool IsRunOpen;
	public bool IsLootOpen;

	public int LootStartTime;
	public int LootEndTime;

	public int CurrentChoosePath;

	public PBChickenRunLootSearchMessage.PBTarget CurrentLootTarget;

	/// <summary>
	/// Starts as prepare, and SetState leaves it unchanged for any id other than 0 or 1.
	/// </summary>
	public ChickRunState CurrState = ChickRunState.prepare;

	public List<long> InvitedFriends = new List<long>();
	public List<PBChickenRunLootSearchMessage.PBTarget> CurrentPathTargets = new List<PBChickenRunLootSearchMessage.PBTarget>();
	public List<int> EscortHeros = new List<int>();
	public List<PBBattleReport> CachedAttackReports = new List<PBBattleReport>();
	public List<PBBattleReport> CachedLootPlaybackReports = new List<PBBattleReport>();

	public long CachedFriendIdForHelpEmbattle;
	public long CachedFriendChickenId;

	public DataSysChickenRun(int id) : base(id)
	{

	}

	#region 备用布阵
	public void PrepareFriendEmbattle(long chickId)
	{
		CachedFriendChickenId = chickId;

		// The delegate passed here marks both mail frames to be skipped by the stack pop, pushes
		// the frame store, and then enters the 3D battle state for helping a friend's embattle.
		FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(delegate
		{
			//堆栈弹出优化（这两个页面不是通过堆栈机制弹出的，为了不影响堆栈弹出，我们此处设置一个白名单）
			App.Game.GUIFrameMgr.SetOneIgnorePopFrameId((int)GameFrameID.PlayerMailContentFrame);
			//关闭备用布阵的界面
			App.Game.GUIFrameMgr.SetOneIgnorePopFrameId((int)GameFrameID.MailUIFrame);
			// The two ignore ids are set before the store is pushed, so the pop that follows will
			// skip those frames.
			App.Game.GUIFrameMgr.PushStoreFrame();

			LittleEmpire2.GameLogic.GameState.Battle3DState.EnterBattle(LittleEmpire2.GameLogic.GameState.EBattle3DType.eChickRunHelpFriendEmbattle, null, true);
		}, FightHeroPrepareFrame.EPrepareType.eChickenDefence);
	}
	#endregion

	#region 跑百万活动功能
	public void SetState(int id)
	{
		if (id == 0)
		{
			CurrState = ChickRunState.prepare;
		}
		else if (id == 1)
		{
			CurrState = ChickRunState.running;
		}

	}

	/// <summary>
	/// The elements are copied into the existing list, so later changes to the caller's list do not
	/// reach it; a null argument throws at AddRange.
	/// </summary>
	public void UpdataInvitedFriends(List<long> friends)
	{
		InvitedFriends.Clear();
		InvitedFriends.AddRange(friends);
	}

	/// <summary>
	/// Replaces the cache with a copy of the given reports; an empty list leaves the cache empty.
	/// </summary>
	public void InitAttackReports(List<PBBattleReport> reports)
	{
		CachedAttackReports.Clear();
		CachedAttackReports.AddRange(reports);
	}

	public void InitLootPlaybackReports(List<PBBattleReport> reports)
	{
		CachedLootPlaybackReports.Clear();
		CachedLootPlaybackReports.AddRange(reports);
	}

	/// <summary>
	/// Qualities 0 to 3 each map to a localized text key, and any other value returns an empty
	/// string.
	/// </summary>
	public static string GetChickenNameByQuality(int quality)
	{
		string ret = string.Empty;
		switch (quality)
		{
			case 0:
				ret = MultilanguageMgr.GetMutiText("text_1578");
				break;
			case 1:
				ret = MultilanguageMgr.GetMutiText("text_1579");
				break;
			case 2:
				ret = MultilanguageMgr.GetMutiText("text_1580");
				break;
			case 3:
				ret = MultilanguageMgr.GetMutiText("text_1581");
				break;
		}

		return ret;
	}

	/// <summary>
	/// For example, quality 2 gives "chicken2"; there is no range check, so -1 gives "chicken-1".
	/// </summary>
	public static string GetChickenModelNameByQuality(int quality)
	{
		return "chicken" + quality;
	}

	#endregion
}
