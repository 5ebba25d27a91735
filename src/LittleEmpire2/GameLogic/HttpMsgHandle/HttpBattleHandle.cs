/*
 * Applies server replies for arena, campaign instance, alliance, raid and elite battles to static
 * client state. Prepare replies turn the server's playback data into a battle through
 * Battle3DState, either by fading in or by entering directly. The campaign, alliance, raid and
 * elite fight replies copy the battle summary, a flat reward list and mode-specific data into
 * static fields of BattleResultFrame and the data systems, then set
 * Battle3DState.BattleResultMessageBack. Each handler reads only its own sub-message of
 * PBBaseMessage. On failure only the arena handler does anything: it logs the error code.
 */
using System.Collections.Generic;
using LBE.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using rpc;
using view;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    class HttpBattleHandle
    {
        public HttpBattleHandle()
        {
        }

        public static void HandleLayoutArmyMessageResponse(PBBaseMessage msg)
        {
        }

        public static void HandleArenaPVPFightMessageResponse(PBBaseMessage msg)
        {
            // A reply marked successful but with a null response falls through to the error branch
            // below, which then logs whatever error code it carries.
            PBArenaPVPFightMessage m_GuildChange = msg.arenaPVPFight;
            if (m_GuildChange.commonResponse.success && m_GuildChange.response != null)
            {

                // The list of heroes not in battle is replaced, not merged, with the reply's
                // heroData on every successful reply.
                DataSysPlayBackData.ArenaNotInBattleHeros.Clear();
                DataSysPlayBackData.ArenaNotInBattleHeros.AddRange(m_GuildChange.response.heroData);
                // Without a summary, BattleResultFrame.Summary and BattleListFrame.Win keep the
                // values from the previous battle, and only an error is logged.
                if (m_GuildChange.response.summary != null)
                {
                    BattleResultFrame.Summary.leftWin = m_GuildChange.response.summary.leftWin;
                    BattleResultFrame.Summary.leftWarriorDead.Clear();
                    BattleResultFrame.Summary.leftWarriorDead.AddRange(m_GuildChange.response.summary.leftWarriorDead);
                    BattleResultFrame.Summary.rightWarriorDead.Clear();
                    BattleResultFrame.Summary.rightWarriorDead.AddRange(m_GuildChange.response.summary.rightWarriorDead);
                    BattleListFrame.Instance.Win = m_GuildChange.response.summary.leftWin;
                }
                else
                {
                    Logger.LogError("No Summary");
                }
                // NeedShowBattleRet is set whether or not a summary arrived.
                BattleListFrame.Instance.NeedShowBattleRet = true;
                BattleResultFrame.rewards.Clear();
                // Rewards are flattened into one int list with three entries per reward, in type,
                // count, level order. For example, rewards (1,100,0) and (5,3,2) become
                // [1,100,0,5,3,2], so readers must step through the list in threes.
                foreach (var reward in m_GuildChange.response.reward)
                {
                    BattleResultFrame.rewards.Add(reward.type);
                    BattleResultFrame.rewards.Add(reward.count);
                    BattleResultFrame.rewards.Add(reward.level);
                    // RewardScore takes the count of the ArenaScore reward. If several are present
                    // the last one wins, and if none is present the previous score is kept.
                    if (reward.type == (int)GlobalType.ArenaScore)
                    {
                        BattleListFrame.Instance.RewardScore = reward.count;
                    }
                }
                // The playback is cached only when the active game state is a Battle3DState; in
                // any other state it is not stored here.
                if ((App.Game.GameStateMgr.ActiveState) is Battle3DState)
                {
                    (App.Game.GameStateMgr.ActiveState as Battle3DState).CachePlaybackAsset(new PlaybackData[] { m_GuildChange.response.playback });
                }

                BattleListFrame.Instance.OppName = m_GuildChange.response.oppName;

                // The opponent list in DataSysBattleList is rebuilt only when the reply carries at
                // least one opponent. A null or empty list leaves the previous entries in place.
                if (m_GuildChange.response.opps != null && m_GuildChange.response.opps.Count > 0)
                {

                    DataSysBattleList battlelist = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;

                    battlelist.BattleItemInfos.Clear();
                    DataSysUser user = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)) as DataSysUser;
                    foreach (var opp in m_GuildChange.response.opps)
                    {
                        BattleItemInfo battleInfo = new BattleItemInfo();
                        battleInfo.Opponent = opp;
                        // Self marks the entry whose opponent id equals the logged-in user's id.
                        if (battleInfo.Opponent.userSimple.id == user.ViewUser.userInfo.id)
                        {
                            battleInfo.Self = true;
                        }
                        else
                        {
                            battleInfo.Self = false;
                        }
                        // BattleItemInfos is keyed by opponent user id. On a duplicate id the
                        // first entry is kept and later ones are dropped with a warning.
                        if (!battlelist.BattleItemInfos.ContainsKey(battleInfo.Opponent.userSimple.id))
                        {
                            battlelist.BattleItemInfos.Add(battleInfo.Opponent.userSimple.id, battleInfo);
                        }
                        else
                        {
                            Logger.LogWarning("key exsit!!!");
                        }
                    }
                }
            }
            else
            {
                // Each known arena failure code logs its own message key, and any other code is
                // logged with its number.
                if (m_GuildChange.commonResponse.error == 451)
                {
                    //didn't find target
                    Logger.Log("error_arena_not_found_opp");
                }
                else if (m_GuildChange.commonResponse.error == 452)
                {
                    Logger.Log("error_arena_already_attack");
                }
                else if (m_GuildChange.commonResponse.error == 453)
                {
                    Logger.Log("error_arena_defence_protocted");
                }
                else
                {
                    Logger.Log("error code:" + m_GuildChange.commonResponse.error);
                }
            }
        }

        public static void HandlePBInstancePrepareMessageResponse(PBBaseMessage msg)
        {
            PBInstancePrepareMessage m_GuildChange = msg.instancePrepare;
            if (m_GuildChange.commonResponse.success)
            {
                int levelId;
                // When App.Game.NeedCg is set, a fixed level id is used instead of the configured
                // current level, and the tracker records entry into the battle CG.
                if (App.Game.NeedCg)
                {
                    levelId = 89900001;
                    Log.GameTracker.Instance.Track("battleCG", "enter");
                }
                else
                {
                    levelId = Battle3DState.CurrInstanceLevelConfig.LevelID;
                }
                // InstanceLevelData receives the first playback separately plus all playbacks as
                // an array. The reply must therefore contain at least one playback, or the [0]
                // index throws.
                var levelData = new InstanceLevelData(m_GuildChange.response.playbacks[0], levelId,
                    m_GuildChange.response.specialBattle, m_GuildChange.response.playbacks.ToArray());
                // The level data is handed to Battle3DState before the battle starts, so it is
                // already stored when EnterBattle or TryFadeinBattle runs.
                Battle3DState.PrepareInstanceData(levelData);
                if (App.Game.NeedCg)
                {
                    // The CG path enters the battle directly with the extra flag set to true,
                    // while normal instances go through TryFadeinBattle.
                    Battle3DState.EnterBattle(EBattle3DType.eInstance, m_GuildChange.response.playbacks.ToArray(), true);
                }
                else
                {
                    Battle3DState.TryFadeinBattle(EBattle3DType.eInstance, m_GuildChange.response.playbacks.ToArray());
                }
            }
        }

        public static void HandlePBAllianceInstancePrepareResponse(PBBaseMessage msg)
        {
            PBAllianceInstancePrepare m_GuildChange = msg.allianceInstancePrepare;
            if (m_GuildChange.commonResponse.success)
            {
                // All open frames are closed before the fighting index is stored and the alliance
                // battle fades in.
                App.Game.GUIFrameMgr.CloseAllActiveFrm();
                DataSysAlliance fightinfo = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
                fightinfo.FightingIndex = m_GuildChange.response.fightingIndex;
                PlaybackData playback = m_GuildChange.response.playback;
                Battle3DState.TryFadeinBattle(EBattle3DType.eAllianceInstance, new PlaybackData[] { playback});
            }
        }


        public static void HandlePBAllianceInstanceFightMessageResponse(PBBaseMessage msg)
        {
            PBAllianceInstanceFight m_GuildChange = msg.allianceInstanceFight;
            if (m_GuildChange.commonResponse.success)
            {
                if (m_GuildChange.response.summary != null)
                {
                    BattleResultFrame.Summary.leftWin = m_GuildChange.response.summary.leftWin;
                    BattleResultFrame.Summary.leftWarriorDead.Clear();
                    BattleResultFrame.Summary.leftWarriorDead.AddRange(m_GuildChange.response.summary.leftWarriorDead);
                    BattleResultFrame.Summary.rightWarriorDead.Clear();
                    BattleResultFrame.Summary.rightWarriorDead.AddRange(m_GuildChange.response.summary.rightWarriorDead);
                }
                else
                {
                    Logger.LogError("No Summary");
                }
                BattleResultFrame.rewards.Clear();
                foreach (var reward in m_GuildChange.response.reward)
                {
                    BattleResultFrame.rewards.Add(reward.type);
                    BattleResultFrame.rewards.Add(reward.count);
                    BattleResultFrame.rewards.Add(reward.level);
                }
                // Unlike the other fight handlers, this one fills allianceReward and only clears
                // heroLevelUps, so heroLevelUps is left empty after an alliance battle.
                BattleResultFrame.allianceReward.Clear();
                BattleResultFrame.allianceReward.AddRange(m_GuildChange.response.allianceReward);
                BattleResultFrame.heroLevelUps.Clear();

                // NextLevelData is cleared, so no next-level data from an earlier instance fight
                // remains after an alliance battle.
                DataSysPlayBackData.NextLevelData = null;

                DataSysAlliance alliancedata = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
                alliancedata.AllianceInstanceProgressAfter = m_GuildChange.response.afterProgress;
                alliancedata.AllianceInstanceTotalDamage = m_GuildChange.response.powerRank;//power is synrax with totaldamage
                alliancedata.AllianceInstanceGold = m_GuildChange.response.dpsGold;
                alliancedata.AllianceInstanceProgressBefore = m_GuildChange.response.beforeProgress;
                // The result flag is raised only after every result field above has been written.
                Battle3DState.BattleResultMessageBack = true;
            }
        }

        public static void HandlePBInstanceFightMessageResponse(PBBaseMessage msg)
        {
            PBInstanceFightMessage m_GuildChange = msg.instanceFight;
            if (m_GuildChange.commonResponse.success)
            {
                // A successful reply with no response body still raises the result flag but
                // returns before writing any result field. BattleResultFrame then keeps the
                // previous battle's data.
                if (m_GuildChange.response == null)
                {
                    Battle3DState.BattleResultMessageBack = true;
                    return;
                }

                // Score and stars are copied only here; the other fight handlers leave them
                // unchanged.
                BattleResultFrame.score = m_GuildChange.response.score;
                BattleResultFrame.starNum = m_GuildChange.response.star;

                if (m_GuildChange.response.summary != null)
                {
                    BattleResultFrame.Summary.leftWin = m_GuildChange.response.summary.leftWin;
                    BattleResultFrame.Summary.leftWarriorDead.Clear();
                    BattleResultFrame.Summary.leftWarriorDead.AddRange(m_GuildChange.response.summary.leftWarriorDead);
                    BattleResultFrame.Summary.rightWarriorDead.Clear();
                    BattleResultFrame.Summary.rightWarriorDead.AddRange(m_GuildChange.response.summary.rightWarriorDead);
                }
                else
                {
                    Logger.LogError("No Summary");
                }
                BattleResultFrame.rewards.Clear();
                foreach (var reward in m_GuildChange.response.reward)
                {
                    BattleResultFrame.rewards.Add(reward.type);
                    BattleResultFrame.rewards.Add(reward.count);
                    BattleResultFrame.rewards.Add(reward.level);
                }
                BattleResultFrame.heroLevelUps.Clear();
                BattleResultFrame.heroLevelUps.AddRange(m_GuildChange.response.heroLevelUp);

                // SpecialReward is replaced whenever the reply carries a list, so an empty reply
                // clears any earlier value.
                if (m_GuildChange.response.specialReward != null)
                {
                    // Only a non-null specialReward replaces the stored value. A reply without one
                    // leaves the previous SpecialReward in place.
                    BattleResultFrame.SpecialReward = m_GuildChange.response.specialReward;
                }

                //record next level data for preparing next battle in battle result frame
                if (!App.Game.NewbieGuideMgr.HasNewGuide && m_GuildChange.response.nextLevelId != 0 && m_GuildChange.response.nextLevelPlaybacks.Count > 0)
                {
                    // The next level is packed the same way as in the prepare handler: first
                    // playback, level id, special-battle data and all playbacks.
                    DataSysPlayBackData.NextLevelData = new InstanceLevelData(m_GuildChange.response.nextLevelPlaybacks[0],
                    m_GuildChange.response.nextLevelId,
                    m_GuildChange.response.nextLevelSpecialBattle,
                    m_GuildChange.response.nextLevelPlaybacks.ToArray());
                }
                else
                {
                    // A running newbie guide, a nextLevelId of 0 or an empty next-level playback
                    // list each lead here, so no earlier next level survives.
                    DataSysPlayBackData.NextLevelData = null;
                }

                DataSysAdventure adventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
                // Instance rewards are handed to the adventure data system before the result flag
                // is raised.
                adventure.SetInstanceRewards(m_GuildChange.response.instanceRewards);

                Battle3DState.BattleResultMessageBack = true;
            }
        }

        public static void HandlePBRaidInstancePrepareMessage(PBBaseMessage msg)
        {
            PBRaidInstancePrepareMessage m_GuildChange = msg.raidInstancePrepare;
            if (m_GuildChange.commonResponse.success)
            {
                // Raid and elite prepare replies carry a single playback, which is wrapped in a
                // one-element array for TryFadeinBattle.
                Battle3DState.TryFadeinBattle(EBattle3DType.eRaidInstance, new PlaybackData[] { m_GuildChange.response.playback });
            }
        }

        public static void HandlePBRaidInstanceFightMessage(PBBaseMessage msg)
        {
            PBRaidInstanceFightMessage m_GuildChange = msg.raidInstanceFight;
            if (m_GuildChange.commonResponse.success)
            {
                // Raid results use the same summary, reward-triple and hero level-up handling as
                // campaign instances, but without score, stars, special rewards or next-level
                // data.
                if (m_GuildChange.response.summary != null)
                {
                    BattleResultFrame.Summary.leftWin = m_GuildChange.response.summary.leftWin;
                    BattleResultFrame.Summary.leftWarriorDead.Clear();
                    BattleResultFrame.Summary.leftWarriorDead.AddRange(m_GuildChange.response.summary.leftWarriorDead);
                    BattleResultFrame.Summary.rightWarriorDead.Clear();
                    BattleResultFrame.Summary.rightWarriorDead.AddRange(m_GuildChange.response.summary.rightWarriorDead);
                }
                else
                {
                    Logger.LogError("No Summary");
                }
                BattleResultFrame.rewards.Clear();
                foreach (var reward in m_GuildChange.response.reward)
                {
                    BattleResultFrame.rewards.Add(reward.type);
                    BattleResultFrame.rewards.Add(reward.count);
                    BattleResultFrame.rewards.Add(reward.level);
                }
                BattleResultFrame.heroLevelUps.Clear();
                BattleResultFrame.heroLevelUps.AddRange(m_GuildChange.response.heroLevelUp);
                Battle3DState.BattleResultMessageBack = true;
            }
        }

        public static void HandlePBEliteInstancePrepareMessage(PBBaseMessage msg)
        {
            // Elite replies are read from the ACT_ELITE_PREPARE and ACT_ELITE_CONFIRM fields of
            // the message.
            PBEliteInstancePrepareMessage m_GuildChange = msg.ACT_ELITE_PREPARE;
            if (m_GuildChange.commonResponse.success)
            {
                Battle3DState.TryFadeinBattle(EBattle3DType.eEliteInstance, new PlaybackData[] { m_GuildChange.response.playback });
            }
        }

        public static void HandlePBEliteInstanceFightMessage(PBBaseMessage msg)
        {
            // Elite fight results are filled exactly like raid results, with the flag raised last.
            PBEliteInstanceFightMessage m_GuildChange = msg.ACT_ELITE_CONFIRM;
            if (m_GuildChange.commonResponse.success)
            {
                if (m_GuildChange.response.summary != null)
                {
                    BattleResultFrame.Summary.leftWin = m_GuildChange.response.summary.leftWin;
                    BattleResultFrame.Summary.leftWarriorDead.Clear();
                    BattleResultFrame.Summary.leftWarriorDead.AddRange(m_GuildChange.response.summary.leftWarriorDead);
                    BattleResultFrame.Summary.rightWarriorDead.Clear();
                    BattleResultFrame.Summary.rightWarriorDead.AddRange(m_GuildChange.response.summary.rightWarriorDead);
                }
                else
                {
                    Logger.LogError("No Summary");
                }
                BattleResultFrame.rewards.Clear();
                foreach (var reward in m_GuildChange.response.reward)
                {
                    BattleResultFrame.rewards.Add(reward.type);
                    BattleResultFrame.rewards.Add(reward.count);
                    BattleResultFrame.rewards.Add(reward.level);
                }
                BattleResultFrame.heroLevelUps.Clear();
                BattleResultFrame.heroLevelUps.AddRange(m_GuildChange.response.heroLevelUp);
                Battle3DState.BattleResultMessageBack = true;
            }
        }
    }
}
