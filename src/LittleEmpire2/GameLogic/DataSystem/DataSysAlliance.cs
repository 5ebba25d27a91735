/*
 * Holds the client's alliance state: the alliance instances and their states, the name, the
 * announcement, temporary ranking and random lists, war reports, and shared battle timing.
 * Instance entries are created or merged either from flat id/state pairs or from full instance
 * objects, and both update paths raise onAllianceInstChange; lookups by instance ID or by config
 * index read that one list. An extension method derives each level's state from its instance's
 * state and the level currently being fought. The file also holds event text templates, an
 * opponent record parsed from flat integers, and a reward data system reachable through a static
 * Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using view;
using LittleEmpire2.GameLogic.Conf;
namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Format templates whose {n} placeholders are filled by the caller.
    /// </summary>
    public class AllianceEventTemplate
    {
        public const string alliance_allow = "new member {0} has joined our alliance.";
        public const string alliance_dismiss = "{0} quit our alliance";
        public const string alliance_kick = "{0} was kicked out by our chief";
        public const string alliance_promotion = "{0} is promoted";
        public const string alliance_demotion = "{0} demotion";
        public const string alliance_change_chief = "{0} let {1} become our cheif";
        public const string alliance_contribution = "{0} contribute {1} {2}, contribution + {3}";
        public const string alliance_tech = "alliance tech {0} level up to {1}";
        public const string alliance_deny = "{0} deny";
    }

    public class AllianceOpponentInfo
    {
        public int Gid;
        public int Level;
        public int Upgrade;
        public int Star;
        public int Hp;

        public bool ShowHP = true;

        /// <summary>
        /// Reads one opponent from rawData starting at startIndex, in the order gid, level,
        /// upgrade, star and, for five-wide records, hp.
        /// </summary>
        public AllianceOpponentInfo(List<int> rawData, int startIndex, bool fourLen)
        {
            Gid = rawData[startIndex];
            Level = rawData[startIndex + 1];
            Upgrade = rawData[startIndex + 2];
            Star = rawData[startIndex + 3];
            // Four-field records carry no HP, so full health (100) is assumed.
            if (fourLen)
            {
                Hp = 100;
            }
            else
            {
                Hp = rawData[startIndex + 4];
            }
        }
    }

    [DataMessageAttribute(view.pb.DataType.DT_VIEW_ALLIANCE_SIMPLE)]
    public class DataSysAlliance : DataSys
    {
        /// <summary>
        /// Instance state codes, matched against PBViewAllianceInstance.state; InstanceLevelState
        /// also returns InstStateOtherInBattle when a fightUser is set.
        /// </summary>
        public const int InstStateClose = 0;
        public const int InstStateOpen = 1;
        public const int InstStateComplete = 2;
        public const int InstStateOtherInBattle = 3;

        public static int AllianceMaxMember = 25;

        public long FightingIndex = -1;
        /// <summary>
        /// Null until the first update call, and GetAllianceInstanceByInstId reads it directly, so
        /// lookups need at least one update first.
        /// </summary>
        private List<view.PBViewAllianceInstance> allianceInst;
        public List<view.PBViewAllianceInstance> ViewAllianceInstance
        {
            get { return allianceInst; }
        }
        public string AllianceName;
        public string Announcement;
        public int IconRelatedGid;

        public int AllianceInstanceTotalDamage;
        public int AllianceInstanceGold;
        public int AllianceInstanceProgressAfter;
        public int AllianceInstanceProgressBefore;

        public List<PBViewAllianceSimple> TempRankList = new List<PBViewAllianceSimple>();
        public List<PBViewAllianceSimple> TempRandomList = new List<PBViewAllianceSimple>();
        public List<rpc.PBAllianceWarReportList.PBWarSimpleView> WarReportList = new List<rpc.PBAllianceWarReportList.PBWarSimpleView>();

        /// <summary>
        /// Static fields are shared by every DataSysAlliance object.
        /// </summary>
        public static long AllianceBattleLeftTimeSeconds = 0;
        public static float AllianceBattlePreviousSyncTime = 0.0f;
        public static PBViewUserSimple CurrentOpponentUser = new PBViewUserSimple();
        public event Action onAllianceInstChange;
        public List<view.PBViewAllianceInstanceDropDistr> DistrList { get; set; }
        public int LastIslandIndex = -1;
        public PBViewAllianceInstance GetAllianceInstanceByInstId(int instid)
        {
            PBViewAllianceInstance inst = null;
            // Returns the first entry with a matching ID, or null.
            int index = allianceInst.FindIndex((e) => { return e.instanceId == instid; });
            if (index != -1)
            {
                inst = allianceInst[index];
            }
            return inst;
        }

        public void Clear()
        {
            // Empties the list but keeps it non-null, so the next UpdateAllianceInstance merges
            // into it instead of adopting the incoming list.
            if (allianceInst != null)
            {
                allianceInst.Clear();
            }
        }

        public PBViewAllianceInstance GetAllianceInstanceByIndex(int index)
        {
            PBViewAllianceInstance inst = null;
            AllianceInstanceConfigManager mgr = App.Game.ConfigureMgr.AllianceInstanceConfigMgr;
            // The config converts a display index to an instance ID; a result of -1 means no such
            // index and yields null.
            int instid = mgr.ConvertIndex2InstId(index);
            if (instid == -1)
            {
                return inst;
            }
            inst = GetAllianceInstanceByInstId(instid);

            return inst;
        }

        public int GetAllianceInstanceStateByIndex(int index)
        {
            int state = InstStateClose;
            PBViewAllianceInstance inst = GetAllianceInstanceByIndex(index);
            // An instance that is missing or unknown reads as InstStateClose.
            if (inst == null)
            {
                return state;
            }
            state = inst.state;
            return state;
        }

        public void UpdateAllianceInstanceState(List<int> state)
        {
            if (allianceInst == null)
            {
                allianceInst = new List<PBViewAllianceInstance>();
            }

            // Input is flat [instanceId, state] pairs. An unknown ID gets a new entry with only
            // its ID and state set, and the event fires once after all pairs, even for an empty
            // list.
            for (int i = 0; i < state.Count; i += 2)
            {
                int instid = state[i];
                int instst = state[i + 1];
                Logger.LogYellow("Common res alliance : " +instid + " st " + instst);
                PBViewAllianceInstance targetInst = GetAllianceInstanceByInstId(instid);
                if (targetInst == null)
                {
                    targetInst = new PBViewAllianceInstance();
                    targetInst.instanceId = instid;
                    allianceInst.Add(targetInst);
                }
                targetInst.state = instst;
            }
            if (onAllianceInstChange != null)
            {
                onAllianceInstChange();
            }
        }

        public void UpdateAllianceInstance(List<PBViewAllianceInstance> list)
        {
            // The first call adopts the caller's list object itself; later calls merge into the
            // existing list.
            if (allianceInst == null)
            {
                allianceInst = list;
            }
            else
            {
                foreach (var item in list)
                {
                    int instid = item.instanceId;
                    PBViewAllianceInstance targetInst = GetAllianceInstanceByInstId(instid);
                    if (targetInst == null)
                    {
                        allianceInst.Add(item);
                    }
                    else
                    {
                        // Existing entries are updated in place, with bossType refilled instead of
                        // replaced, so anyone holding one of these objects sees the new values.
                        targetInst.state = item.state;
                        targetInst.progress = item.progress;
                        targetInst.fightUser = item.fightUser;
                        targetInst.levelId = item.levelId;
                        targetInst.bossType.Clear();
                        targetInst.bossType.AddRange(item.bossType);
                    }
                }
            }
            if (onAllianceInstChange != null)
            {
                onAllianceInstChange();
            }
        }

        public int GetValidAllianceInstanceChallengedTimes(int instid)
        {
            // Remaining fights equal the global allianceInstanceFightCount minus the count used on
            // this instance, taken from the member's parallel instanceId and instanceCount lists.
            // For example, a limit of 3 with 1 used leaves 2.
            int validFightCount = App.Game.ConfigureMgr.Cfg.globalConf.allianceInstanceFightCount;
            var user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var member = user.ViewUser.allianceMember;
            if (member == null)
            {
                // A user with no alliance membership gets 0 remaining fights.
                Logger.LogRed("Alliance info not found.");
                return 0;
            }
            int used = 0;
            var index = member.instanceId.FindIndex((e) => { return e == instid; });
            if(index != -1)
            {
                used = (int)member.instanceCount[index];
            }
            return validFightCount - used;
        }

        public DataSysAlliance(int id)
            : base(id)
        {

        }
    }

    public static class PBViewAllianceInstanceExtension
    {
        /// <summary>
        /// Only an open instance is refined; any other state is returned unchanged.
        /// </summary>
        public static int InstanceLevelState(this PBViewAllianceInstance instance, int levelId)
        {
            int res = instance.state;
            if (instance.state == DataSysAlliance.InstStateOpen)
            {
                res = DataSysAlliance.InstStateClose;
                // Another user fighting marks every level as in battle, and the level being fought
                // is open. A level earlier in the island's order than the fought one is complete,
                // and any later or unknown level is closed. For example, if the fight is at index
                // 2, index 0 is complete and index 3 is closed.
                if (instance.fightUser != null)
                {
                    res = DataSysAlliance.InstStateOtherInBattle;
                }
                else if (levelId == instance.levelId)
                {
                    res = DataSysAlliance.InstStateOpen;
                }
                else
                {
                    var mgr = App.Game.ConfigureMgr.AllianceInstanceConfigMgr;
                    var conf = mgr.GetIslandConfigByInstanceId(instance.instanceId);
                    int targetLevelIndex = conf.GetLevelIndex(levelId);
                    int fightingLevelIndex = conf.GetLevelIndex(instance.levelId);
                    if (targetLevelIndex != -1 &&
                        fightingLevelIndex != -1 &&
                        targetLevelIndex < fightingLevelIndex)
                    {
                        res = DataSysAlliance.InstStateComplete;
                    }
                }
            }
            return res;
        }
    }

    [DataMessageAttribute(view.pb.DataType.DT_VIEW_ALLIANCE_INSTANCE_REWARD)]
    public class DataSysAllianceInstanceReward : DataSys
    {
        public DataSysAllianceInstanceReward(int id)
            : base(id)
        {
            // Each construction overwrites the static Instance, so it refers to the most recently
            // created object.
            Instance = this;
        }

        public static DataSysAllianceInstanceReward Instance = null;

        public List<long> GetRewardApplyList(int Gid)
        {
            // Returns a new empty list on every call.
            List<long> res = new List<long>();
            return res;
        }

    }
}
