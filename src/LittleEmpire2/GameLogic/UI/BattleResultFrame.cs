/*
 * Fills a modal battle result screen from static data that other code sets before the frame is
 * activated. Summary supplies the win flag and the dead-unit pairs, rewards supplies reward
 * triples, and SpecialReward is handed once to the receive-reward frame. Active saves the input
 * penetration flag and turns it off, and DeActive restores it, so the two must run in that order.
 * Each reward triple goes into a category bucket, each bucket is sorted by a quality-like index,
 * and the buckets are sent to the view through CallWapperFunction in a fixed order. The message
 * handlers close the screen, replay the battle, or prepare the next instance level.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.Base;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LBE.Data;
using UnityEngine;
using JsonFx.Json;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class BattleResultFrame : GUIFrame
    {
        /// <summary>
        /// Shared static input; Active builds the result lists only when this is non-null.
        /// </summary>
        public static PBBattleSummaryMessage Summary = new PBBattleSummaryMessage();
        /// <summary>
        /// Flat list read in triples of gid, count and level; Active steps through it three at a
        /// time and expects its length to be a multiple of three.
        /// </summary>
        public static List<int> rewards = new List<int>();
        public static List<long> heroLevelUps = new List<long>();
        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed result frame.
        /// </summary>
        public static BattleResultFrame Instance = null;
        public static List<long> carriedHeros = new List<long>();
        public static List<PBViewReward> allianceReward = new List<PBViewReward>();
        public static int starNum = 0;
        public static int score = 0;
        public string tempOppName;
        public int tempOppIcon;
        /// <summary>
        /// Active passes this list to the receive-reward frame once and then sets it to null, so it
        /// must be assigned again for each battle that should show it.
        /// </summary>
        public static List<PBViewReward> SpecialReward = new List<PBViewReward>();
        public static int newRecordType = 0;

        public BattleResultFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            haveShowAnimation = false;
            needBlurScene = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseBattleResultMsg"), HandleCloseMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("BattleResultPlayPlayBack"), HandlePlayPlayBackMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("StartNextInstance"), HandleStartNextInstance);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseBattleResultMsg"), HandleCloseMessage);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BattleResultPlayPlayBack"), HandlePlayPlayBackMessage);
            mgr.UnRegisterHandler(SysUtil.StringToHash("StartNextInstance"), HandleStartNextInstance);
        }

        public override void DeActive()
        {
            base.DeActive();
            // Restores the value Active saved; if DeActive runs before any Active, the field still
            // holds its default of false.
            InputMgr.ForceUIPenerate = OldForceUIPenerateSetting;
        }

        public bool OldForceUIPenerateSetting;
        
        public override void Active()
        {
            base.Active();
            
            // Saved before it is changed so that DeActive can restore it when this modal frame
            // closes.
            OldForceUIPenerateSetting = InputMgr.ForceUIPenerate;
            InputMgr.ForceUIPenerate = false;

            Battle3DState.AutoSkipThisBattle = false;

            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EliteInstanceInfoFrame, false);

            if (Summary != null)
            {
                // GetReplay returns null when the active game state is not a Battle3DState, so the
                // view can get no playback.
                CallWapperFunction("ClearAll", GetReplay());
                CallWapperFunction("SetResult", Summary.leftWin);
                if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
                {
                    CrusadeFrame.lastBattleWin = Summary.leftWin;
                }

                var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

                // The player's own losses are always listed for alliance battles and crusades. For
                // other types they are listed only when the type is not arena, cross arena, chick
                // run fight or loot and the user level has reached rookieProtectEndLevel, so an
                // arena battle never lists them.
                if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceBattle
                    || Battle3DState.CurrentBattleType == EBattle3DType.eCrusade
                    || (Battle3DState.CurrentBattleType != EBattle3DType.eArena
                        && Battle3DState.CurrentBattleType != EBattle3DType.eCrossArena
                        && Battle3DState.CurrentBattleType != EBattle3DType.eChickRunFight
                        && Battle3DState.CurrentBattleType != EBattle3DType.eLoot
                        && dataSysUser.ViewUser.level >= App.Game.ConfigureMgr.Cfg.globalConf.rookieProtectEndLevel))
                {
                    // leftWarriorDead is read as gid and count pairs, so the loop steps by two;
                    // rightWarriorDead below is read the same way.
                    for (int i = 0; i < Summary.leftWarriorDead.Count; i = i + 2)
                    {
                        BattleResultInfo result = new BattleResultInfo();
                        result.Gid = Summary.leftWarriorDead[i];
                        result.Num = Summary.leftWarriorDead[i + 1];
                        CallWapperFunction("AddMyDeadWarriorItem", result);
                    }
                }
              
                for (int i = 0; i < Summary.rightWarriorDead.Count; i = i + 2)
                {
                    BattleResultInfo result = new BattleResultInfo();
                    result.Gid = Summary.rightWarriorDead[i];
                    result.Num = Summary.rightWarriorDead[i + 1];
                    CallWapperFunction("AddEnemyDeadWarriorItem", result);
                }
                
                List<BattleResultInfo> results = new List<BattleResultInfo>();
                
                List<BattleResultInfo> oreResults = new List<BattleResultInfo>();
                List<BattleResultInfo> goldResults = new List<BattleResultInfo>();
                
                List<BattleResultInfo> soulResults = new List<BattleResultInfo>();
                List<BattleResultInfo> artifactResults = new List<BattleResultInfo>();
                List<BattleResultInfo> fragResults = new List<BattleResultInfo>();
                
                List<BattleResultInfo> equipResults = new List<BattleResultInfo>();
                List<BattleResultInfo> gemResults = new List<BattleResultInfo>();
                List<BattleResultInfo> otherResults = new List<BattleResultInfo>();

                // Cleared before the loop so that it holds only this battle's rewards; the loop
                // fills it only for crusade battles.
                CrusadeFrame.lastWinRewards.Clear();

                // For example, a triple gid, 10, 1 gives Gid=gid, Num=10 and Level=1; Level is
                // used as the sort key only for gems.
                for (int i = 0; i < rewards.Count; i = i + 3)
                {
                    BattleResultInfo result = new BattleResultInfo();
                    result.Gid = rewards[i];
                    result.Num = rewards[i + 1];
                    result.Level = rewards[i + 2];
                    
                    // PlayerXP entries go to goldResults and Gold entries go to oreResults;
                    // neither list is sorted, and both are shown before every other category, XP
                    // first.
                    if (result.Gid == (int)GlobalType.PlayerXP)
                    {
                        goldResults.Add(result);
                    }
                    else if (result.Gid == (int)GlobalType.Gold)
                    {
                        oreResults.Add(result);
                    }
                    else if (result.Gid == (int)GlobalType.AllianceCoin)
                    {
                        // Alliance coin and alliance honor update their own view counters and are
                        // never added to the reward list.
                        CallWapperFunction("RefreshAllianceCoin", result.Num);
                    }
                    else if (result.Gid == (int)GlobalType.AllianceHonor)
                    {
                        CallWapperFunction("RefreshAllianceHonor", result.Num);
                    }
                    else if (DataSysUser.IsSoul(result.Gid))
                    {
                        result.SortIndex = App.Game.ConfigureMgr.GetSoulConf(result.Gid).quality;
                        soulResults.Add(result);
                    }
                    else if (DataSysUser.IsArtifact(result.Gid))
                    {
                        result.SortIndex = App.Game.ConfigureMgr.GetArtifactConf(result.Gid).quality;
                        artifactResults.Add(result);
                    }
                    else if (DataSysUser.IsArtifactFragment(result.Gid))
                    {
                        // A fragment sorts by the quality of the gid it synthesizes, looked up in
                        // the scroll config when that gid is a scroll and in the artifact config
                        // otherwise.
                        int artifactGid = App.Game.ConfigureMgr.GetArtifactFragmentConf(result.Gid).synthesisArtifactGid;
                        
                        if (DataSysUser.IsScorll(artifactGid))
                        {
                            result.SortIndex = App.Game.ConfigureMgr.GetScrollConf(artifactGid).quality;
                        }
                        else
                        {
                            result.SortIndex = App.Game.ConfigureMgr.GetArtifactConf(artifactGid).quality;
                        }
                        
                        fragResults.Add(result);
                    }
                    else if (DataSysUser.IsEquip(result.Gid))
                    {
                        result.SortIndex = App.Game.ConfigureMgr.GetEquipConf(result.Gid).quality;
                        equipResults.Add(result);
                    }
                    else if (DataSysUser.IsGem(result.Gid))
                    {
                        // Gems sort by the level carried in the triple, not by a config quality.
                        result.SortIndex = result.Level;
                        gemResults.Add(result);
                    }
                    else if (DataSysUser.IsItem(result.Gid))
                    {
                        result.SortIndex = App.Game.ConfigureMgr.GetItemConf(result.Gid).showId;
                        otherResults.Add(result);
                    }
                    else
                    {
                        // Unrecognised gids join the item bucket, but no config lookup sets their
                        // SortIndex.
                        otherResults.Add(result);
                    }
                    
                    // For crusades every triple, including alliance coin and honor, is copied into
                    // lastWinRewards.
                    if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
                    {
                        PBViewReward reward = new PBViewReward();
                        reward.type = result.Gid;
                        reward.count = result.Num;
                        reward.level = result.Level;
                        
                        CrusadeFrame.lastWinRewards.Add(reward);
                    }
                }
                
                // Each remaining bucket is sorted with DefaultComparator, so the highest SortIndex
                // comes first within its category.
                if (soulResults.Count > 0)
                {
                    soulResults.Sort(new Comparison<BattleResultInfo>(DefaultComparator));
                }
                
                if (artifactResults.Count > 0)
                {
                    artifactResults.Sort(new Comparison<BattleResultInfo>(DefaultComparator));
                }                
                
                if (fragResults.Count > 0)
                {
                    fragResults.Sort(new Comparison<BattleResultInfo>(DefaultComparator));
                }
                
                if (equipResults.Count > 0)
                {
                    equipResults.Sort(new Comparison<BattleResultInfo>(DefaultComparator));
                }
                
                if (gemResults.Count > 0)
                {
                    gemResults.Sort(new Comparison<BattleResultInfo>(DefaultComparator));
                }
                
                if (otherResults.Count > 0)
                {
                    otherResults.Sort(new Comparison<BattleResultInfo>(DefaultComparator));
                }
                
                // Display order: PlayerXP, Gold, souls, artifacts, fragments, equipment, gems,
                // then items and unrecognised gids.
                results.AddRange(goldResults);
                results.AddRange(oreResults);
                
                results.AddRange(soulResults);
                results.AddRange(artifactResults);
                results.AddRange(fragResults);
                
                results.AddRange(equipResults);
                results.AddRange(gemResults);
                results.AddRange(otherResults);
                
                for (int i = 0; i < results.Count; i++)
                {
                    CallWapperFunction("AddRewardItem", results[i]);
                }

            }

            App.SoundMgr.StopBkMusic();

            if (SpecialReward != null && SpecialReward.Count > 0)
            {
                var frame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                // The frame receives this same list reference before the static field is cleared,
                // so the reward frame keeps its rewards.
                frame.Rewards = SpecialReward;
                frame.SetTitle(MultilanguageMgr.GetMutiText("text_639"));
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
				
                SpecialReward = null;
            }
        }
        
        /// <summary>
        /// Orders by SortIndex, highest first: lhs 3 against rhs 5 returns 1, so 5 is placed first.
        /// Equal indexes return 0, and because List.Sort is unstable, equal entries may swap
        /// places.
        /// </summary>
        private int DefaultComparator(BattleResultInfo lhs, BattleResultInfo rhs)
        {
			if (lhs.SortIndex == rhs.SortIndex)
            {
                return 0;
            }
            else
            {
                return lhs.SortIndex < rhs.SortIndex ? 1 : -1;
            }
        }

        private void HandleCloseMessage(GUIMsg msg)
        {
            // The close message and the Android back button both go through GoToEvaluateGUIFrame
            // instead of deactivating this frame directly.
            GoToEvaluateGUIFrame.Instance.TryBreakBattleQuit();
        }

        private void HandlePlayPlayBackMessage(GUIMsg msg)
        {
            // The message is ignored while a newbie guide is active; HandleStartNextInstance has
            // the same guard.
            if (App.Game.NewbieGuideMgr.HasNewGuide)
                return;

            if (App.Game.GameStateMgr.ActiveState is Battle3DState)
            {
                (App.Game.GameStateMgr.ActiveState as Battle3DState).Replay();
            }
            // The result frame is deactivated even when there is no Battle3DState to replay.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleResultFrame, false);
            if (Battle3DState.CurrentBattleType == EBattle3DType.eBattleReport)
            {
                BattleMainFrame.Instance.CallWapperFunction("RefreshUserInfo", null);
            }
        }

        public void HandleStartNextInstance(GUIMsg msg)
        {
            if (App.Game.NewbieGuideMgr.HasNewGuide)
                return;

            // Overwrites the shared level config in place; when there is no next level the config
            // becomes null and the handler returns below without sending a request.
            Battle3DState.CurrInstanceLevelConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetNextLevelConfig(Battle3DState.CurrInstanceLevelConfig);
            if (Battle3DState.CurrInstanceLevelConfig != null)
            {
                AdventureChapterState.CurrentIslandIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetIslandIndexByID(Battle3DState.CurrInstanceLevelConfig.InstanceID);
            }
            if (Battle3DState.CurrInstanceLevelConfig == null)
                return;
            //如果当前选择的难度超过本关卡的当前最大难度，则以本关卡最大难度为准
            DataSysAdventure dataSysAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
            // For example, a selected difficulty of 3 against a rank of 2 becomes 2, while a
            // difficulty of 1 stays 1.
            int level = dataSysAdventure.GetLevelRank(Battle3DState.CurrInstanceLevelConfig.LevelID);
            if (Battle3DState.InstanceDifficulty > level)
            {
                Battle3DState.InstanceDifficulty = level;
            }
            // The request is sent with the new level's ID; this handler leaves the result frame
            // active.
            HttpBattleSender.InstancePrepareRequest(Battle3DState.CurrInstanceLevelConfig.LevelID); 
        }

        PlaybackData GetReplay()
        {
            PlaybackData result = null;
            Battle3DState state = App.Game.GameStateMgr.ActiveState as Battle3DState;
            if (state != null)
            {
                result = state.GetResultPlayback();
            }
            return result;
        }
        
        public override bool OnAndroidBackButton()
        {
            HandleCloseMessage(null);
            // Returning true reports the back button as handled.
            return true;
        }
    }
}
