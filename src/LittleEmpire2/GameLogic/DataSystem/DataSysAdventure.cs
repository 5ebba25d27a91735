/*
 * Keeps the player's adventure progress: play, reset and star-rank counts per level, the furthest
 * normal and elite level reached, and a sweep cooldown. UpdateData applies each server snapshot:
 * it overwrites the progress fields whose Specified flag is set, rebuilds the counts and ranks
 * from flat integer lists, and then raises Change. While rebuilding ranks, UpdateLevelRank diffs
 * against the previous snapshot to fill the NewlyRanked and NewlyOpenInstanceID markers, which
 * stay set until the Reset methods clear them. Lock and chest queries combine this state with the
 * instance configuration and with the star-chest history held by the user data system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
    [DataMessageAttribute(view.pb.DataType.DT_VIEW_USER_INSTANCE)]
    public class DataSysAdventure : DataSys
    {
        /// <summary>
        /// Play count per level ID, cleared and rebuilt from scratch by UpdateLevelCount on every
        /// update.
        /// </summary>
        private Dictionary<int, int> levelCounts = new Dictionary<int, int>();

        /// <summary>
        /// Reset count per level ID, filled from the same triples as levelCounts.
        /// </summary>
        private Dictionary<int, int> levelResetCounts = new Dictionary<int, int>();

        /// <summary>
        /// Star rank per level ID; a level missing here reads as rank 0 in GetLevelRank.
        /// </summary>
        private Dictionary<int, int> levelRanks = new Dictionary<int, int>();

        /// <summary>
        /// Snapshot of levelRanks taken before the latest rebuild; it stays null until the first
        /// rank update, which is how that first update is told apart and kept from producing a
        /// "newly ranked" notice.
        /// </summary>
        private Dictionary<int, int> preLevelRanks;

        /// <summary>
        /// Zero means no value has been received yet; LastLevelID then falls back to the
        /// configuration.
        /// </summary>
        private int lastLevelID;

        private int lastEliteLevelID;

        /// <summary>
        /// Rewards held between SetInstanceRewards and PopInstanceRewardsAndClear.
        /// </summary>
        private List<PBViewReward> instanceRewards = new List<PBViewReward>();

        /// <summary>
        /// Cooldown length in seconds, measured from sweepCoolDownUpdateTime.
        /// </summary>
        private int sweepCoolDown;

        /// <summary>
        /// Null until the first assignment to SweepCoolDown; while it is null,
        /// SweepCoolDownTimeOffset reports zero.
        /// </summary>
        private DateTime? sweepCoolDownUpdateTime;

        public DataSysAdventure(int id) : base(id) { }

        /// <summary>
        /// Raised at the end of UpdateData, once the counts and ranks have been rebuilt.
        /// </summary>
        public event Action<DataSysAdventure> Change;

        /// <summary>
        /// Set by UpdateLevelRank only when exactly one level changed rank in an update; cleared by
        /// ResetNewlyOpenLevel or by an update that changes several ranks.
        /// </summary>
        public int? NewlyRankedLevelID { get; private set; }

        public int NewlyRankedLevelOldRank { get; private set; }

        public int NewlyRankedLevelNewRank { get; private set; }

        /// <summary>
        /// Set when a level that ends an instance gets its first rank and the user level meets the
        /// next instance's requirement; cleared by ResetNewlyOpenInstance.
        /// </summary>
        public int? NewlyOpenInstanceID { get; private set; }

        public int LastLevelID
        {
            get
            {
                // The fallback is written into the field, so later reads skip the config lookup
                // until UpdateData sends a real value.
                if (lastLevelID == 0)
                {
                    lastLevelID = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(0).MinLevelID;
                }
                return lastLevelID;
            }

            private set
            {
                lastLevelID = value;
            }
        }

        public int LastEliteLevelID
        {
            get
            {
                if (lastEliteLevelID == 0)
                {
                    // Same lazy fallback as LastLevelID, using the first instance's
                    // MinEliteLevelID.
                    lastEliteLevelID = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(0).MinEliteLevelID;
                }
                return lastEliteLevelID;
            }

            private set
            {
                lastEliteLevelID = value;
            }
        }

        public bool LastLevelFinished { get; private set; }

        public bool LastEliteInstanceFinished { get; private set; }

        public void ResetNewlyOpenLevel()
        {
            NewlyRankedLevelID = null;
            NewlyRankedLevelOldRank = NewlyRankedLevelNewRank = 0;
        }

        public void ResetNewlyOpenInstance()
        {
            NewlyOpenInstanceID = null;
        }

        public int SweepCoolDown
        {
            get { return sweepCoolDown; }
            private set
            {
                // The log runs before the assignment, so it prints the value being replaced.
                Logger.Log("Sweep cool down: " + sweepCoolDown);
                sweepCoolDown = value;
                // Stamps local time here so the remaining cooldown can be measured from this
                // moment.
                sweepCoolDownUpdateTime = DateTime.Now;
            }
        }

        public DateTime? SweepCoolDownUpdateTime
        {
            get
            {
                return sweepCoolDownUpdateTime;
            }
        }

        public TimeSpan SweepCoolDownTimeOffset
        {
            get
            {
                // The remaining time is the stamp plus sweepCoolDown seconds, minus now, clamped
                // at zero. For example, a 60 s cooldown set 45 s ago leaves 15 s, and one set 70 s
                // ago leaves zero.
                var timeLeft = TimeSpan.Zero;
                if (sweepCoolDownUpdateTime != null)
                {
                    var now = DateTime.Now;
                    var endTime = sweepCoolDownUpdateTime.Value.AddSeconds(sweepCoolDown);
                    if (now < endTime)
                    {
                        timeLeft = endTime - now;
                    }
                }
                return timeLeft;
            }
        }

        #region Level Info
        public int GetLevelCount(int levelID)
        {
            int count;
            return levelCounts.TryGetValue(levelID, out count) ? count : 0;
        }

        public int GetLevelSweepCountLeft(int levelID)
        {
            // The smaller of the global per-sweep default and the plays left under the level's
            // MaxPlayCount. For example, a default of 10 with a maximum of 3 and 1 play used gives
            // 2.
            return Mathf.Min(App.Game.ConfigureMgr.Cfg.globalConf.sweepDefaultCount,
                             App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(levelID).MaxPlayCount - GetLevelCount(levelID));
        }

        public int GetLevelResetCount(int levelID)
        {
            int resetCount;
            return levelResetCounts.TryGetValue(levelID, out resetCount) ? resetCount : 0;
        }

        public int GetLevelRank(int levelID)
        {
            int rank;
            return levelRanks.TryGetValue(levelID, out rank) ? rank : 0;
        }

        /// <summary>
        /// Adventure levels are locked when they lie past LastLevelID. Any other level is locked if
        /// it has no config, lies past LastEliteLevelID, or its OpenLevelID prerequisite is itself
        /// locked, checked recursively down that chain.
        /// </summary>
        public bool IsLevelLocked(int levelID)
        {
            var locked = false;
            if (((GlobalType)levelID).IsAdventureLevel())
            {
                locked = levelID > LastLevelID;
            }
            else
            {
                var confMgr = App.Game.ConfigureMgr.InstanceConfMgr;
                var levelConfig = confMgr.GetInstanceLevelConfig(levelID);
                locked = levelConfig == null || levelID > LastEliteLevelID || IsLevelLocked(levelConfig.OpenLevelID);
            }
            return locked;
        }

        public bool IsEliteInstanceLocked(int instanceID)
        {
            // Compares instance IDs against the ID of the first locked elite instance, so the
            // result depends on instance IDs rising with their config index.
            return instanceID >= App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(GetFirstLockedEliteInstanceIndex()).ID;
        }
        #endregion

        #region Instance
        public bool HasAvailableChestReward(int instanceID)
        {
            var val = false;
            int chestLevel;
            // Finds the lowest chest level (0 to 2) that has not been withdrawn; if all three have
            // been withdrawn, the loop ends with chestLevel at 3.
            for (chestLevel = 0; chestLevel < 3; ++chestLevel)
            {
                if (!IsStarChestWithdrawn(instanceID, chestLevel))
                {
                    break;
                }
            }
            var openCounts = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceStarChestOpenCounts(instanceID);
            // Example: chests 0 and 1 withdrawn, open counts [5, 10, 15] and 16 stars gives level
            // 2 and 16 >= 15, so true. A chestLevel past the end of the list yields false.
            if (chestLevel < openCounts.Count)
            {
                var starCount = GetTotalLevelRank(instanceID);
                val = starCount >= openCounts[chestLevel];
            }
            return val;
        }

        /// <summary>
        /// Reads the user's star-chest history as flat pairs [instanceID, bitmask, ...] and returns
        /// the withdrawn-chest bitmask for the instance, or 0 when the instance or the user data is
        /// missing.
        /// </summary>
        private int GetInstanceChestStatus(int instanceID)
        {
            int res = 0;
            DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            if (dataSysUser != null && dataSysUser.ViewUser.starChest != null)
            {
                var history = dataSysUser.ViewUser.starChest.history;
                int index = -1;
                // The i + 1 < Count bound keeps an unpaired trailing entry from being read as an
                // ID.
                for (int i = 0; i + 1 < history.Count; i += 2)
                {
                    if (history[i] == instanceID)
                    {
                        index = i;
                        break;
                    }
                }
                res = (index == -1) ? 0 : history[index + 1];
            }
            return res;
        }

        public bool IsStarChestWithdrawn(int instanceID, int chestLevel)
        {
            int res = GetInstanceChestStatus(instanceID);
            // Bit chestLevel of the mask marks that chest as withdrawn; for example, mask 5
            // (binary 101) means chests 0 and 2 are taken.
            return ((res & (1 << chestLevel)) != 0);
            
        }

        /// <summary>
        /// Returns the lowest chest level whose star threshold is met and that is not yet
        /// withdrawn, or -1 when there is none.
        /// </summary>
        public int GetMinWidrawableChestLevel(int instanceID)
        {
            int targetLevel = -1;
            DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

            int withdrawnChestStatus = 0;
            if (dataSysUser.ViewUser.starChest != null)
            {

                int index = dataSysUser.ViewUser.starChest.history.IndexOf(14);
                withdrawnChestStatus = (index == -1) ? 0 : dataSysUser.ViewUser.starChest.history[index + 1];
            }
            

            var starcount = GetTotalLevelRank(instanceID);
            var openCounts = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceStarChestOpenCounts(instanceID);

            // openCounts is indexed up to 2, so the instance config must supply at least three
            // thresholds.
            for (var chestLevel = 0; chestLevel < 3; ++chestLevel)
            {
                if (starcount >= openCounts[chestLevel] && !IsStarChestWithdrawn(instanceID, chestLevel))
                {
                    targetLevel = chestLevel;
                    break;
                }
            }

            return targetLevel;
        }

        /// <summary>
        /// Returns the index of the first instance, from index 1 upward, whose MinLevelID lies past
        /// the reachable level or whose MinUserLevel is above the user's level. It returns the
        /// instance count when none is locked.
        /// </summary>
        public int GetFirstLockedInstanceIndex()
        {
            var res = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount();
            var dataSysAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
            var dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            // A finished last level makes the next level reachable. For example, LastLevelID 1010
            // with LastLevelFinished gives 1011, so an instance starting at 1011 counts as open.
            var maxUnlockLevelID = dataSysAdventure.LastLevelID + (dataSysAdventure.LastLevelFinished ? 1 : 0);
            for (int i = 1; i < App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount(); ++i)
            {
                var instanceConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(i);
                if (instanceConfig.MinLevelID > maxUnlockLevelID || instanceConfig.MinUserLevel > dataSysUser.ViewUser.level)
                {
                    res = i;
                    break;
                }
            }
            return res;
        }

        public int GetFirstLockedEliteInstanceIndex()
        {
            var res = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount();
            // Same reachability rule as the normal path, using the elite progress fields; the scan
            // starts at index 0 here.
            var maxUnlockLevelID = LastEliteLevelID + (LastEliteInstanceFinished ? 1 : 0);
            for (int i = 0; i < App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount(); ++i)
            {
                var instanceConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(i);
                if (instanceConfig.MinEliteLevelID > maxUnlockLevelID)
                {
                    res = i;
                    break;
                }
            }
            // Capped by the first locked normal instance, so an elite instance never opens before
            // its normal counterpart.
            return Mathf.Min(res, GetFirstLockedInstanceIndex());
        }

        public int GetLastOpenEliteInstanceID()
        {
            // Clamped to index 0, so the first instance's ID is returned even when no elite
            // instance is open.
            return App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(Mathf.Max(0, GetFirstLockedEliteInstanceIndex() - 1)).ID;
        }
        #endregion

        public void UpdateData(PBViewInstance data)
        {
            // Each progress field is overwritten only when its Specified flag is set, so a partial
            // snapshot keeps the earlier values.
            if (data.lastLevelIdSpecified)
            {
                LastLevelID = (int)data.lastLevelId;
            }
            if (data.lastFinishedSpecified)
            {
                LastLevelFinished = data.lastFinished;
            }
            if (data.lastEliteLevelIdSpecified)
            {
                LastEliteLevelID = (int)data.lastEliteLevelId;
            }
            if (data.lastEliteFinishedSpecified)
            {
                LastEliteInstanceFinished = data.lastEliteFinished;
            }

            // An absent cooldown becomes 0, and because this goes through the setter, the
            // timestamp is refreshed on every update.
            SweepCoolDown = data.sweepCoolDownSpecified ? (int)data.sweepCoolDown : 0;

            // Counts are rebuilt on every update, while ranks are rebuilt only when the snapshot
            // says it carries star data.
            UpdateLevelCount(data.historyNew);
            if (data.hasStarDataSpecified && data.hasStarData)
            {
                UpdateLevelRank(data.starData);
            }

            // Fired last, so handlers see the complete new state.
            if(Change != null)
            {
                Change(this);
            }
        }

        public int GetTotalLevelRank(int instanceID)
        {
            var instanceConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfig(instanceID);
            if (instanceConfig == null)
            {
                Logger.LogWarning("Failed to get adventure config of ID: " + instanceID);
                return 0;
            }
            // Sums the star ranks over the instance's normal levels. Aggregate has no seed here,
            // so the instance must have at least one level.
            var count = instanceConfig.LevelConfigDict.Values.Select(e => GetLevelRank(e.LevelID)).Aggregate((x, y) => x + y);
            return count;
        }

        public int GetPassedEliteLevelCount(int instanceID)
        {
            var count = 0;
            var instanceConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfig(instanceID);
            if (instanceConfig != null)
            {
                // Counts the elite levels that have any rank above zero, meaning they have been
                // passed.
                count = instanceConfig.EliteLevelConfigDict.Values.Count(e => GetLevelRank(e.LevelID) > 0);
            }
            else
            {
                Logger.LogWarning("Failed to get elite adventure config of ID: " + instanceID);
            }
            return count;
        }

        #region Custom Methods

        void DumpIntList(List<int> list, string messagePrefix)
        {
            StringBuilder sb = new StringBuilder(messagePrefix);
            foreach (var n in list)
            {
                sb.Append(n.ToString()).Append(" ");
            }
            Logger.Log(sb);
        }

        /// <summary>
        /// Copies the current ranks into preLevelRanks, then rebuilds levelRanks from flat
        /// [levelID, rank] pairs and compares each entry with its old value. The NewlyRanked values
        /// are not cleared at the start, so a marker from an earlier update survives an update with
        /// no changes.
        /// </summary>
        void UpdateLevelRank(List<int> rawRankData)
        {
            bool isFirstTimeRank;
            if (preLevelRanks == null)
            {
                preLevelRanks = new Dictionary<int, int>();
                isFirstTimeRank = true;
            }
            else
            {
                isFirstTimeRank = false;
            }
            preLevelRanks.Clear();
            foreach (var key in levelRanks.Keys)
            {
                preLevelRanks[key] = levelRanks[key];
            }

            int rankChangeCounter = 0;

            levelRanks.Clear();
            DumpIntList(rawRankData, "Raw Rank Data: ");
            // Data is read in pairs, so rawRankData must have an even length.
            for (int i = 0; i < rawRankData.Count; i += 2)
            {
                var key = rawRankData[i];
                var val = rawRankData[i + 1];
                levelRanks[key] = val;

                int oldRank;
                // A level absent from the previous snapshot counts as rank 0, so clearing a level
                // for the first time shows as 0 -> n.
                oldRank = preLevelRanks.TryGetValue(key, out oldRank) ? oldRank : 0;
                if (oldRank != val && !isFirstTimeRank)
                {
                    // The first changed level fills the markers, and any further change clears
                    // them. For example, if levels A and B both change, A is recorded and B's
                    // change resets it, so no single level is reported.
                    if (++rankChangeCounter > 1)
                    {
                        ResetNewlyOpenLevel();
                    }
                    else
                    {
                        NewlyRankedLevelID = key;
                        NewlyRankedLevelOldRank = oldRank;
                        NewlyRankedLevelNewRank = val;
                    }
                }
            }

            if (NewlyRankedLevelID != null)
            {
                Logger.LogCyan("Newly ranked level: " + NewlyRankedLevelID.Value + ", rank: " + NewlyRankedLevelOldRank + " -> " + NewlyRankedLevelNewRank);
            }

            // Only a first-time rank (old rank 0) can open an instance. The loop stops one short
            // of the count so that index i + 1 always exists.
            if (NewlyRankedLevelID != null && NewlyRankedLevelOldRank == 0)
            {
                for (int i = 0; i < App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount() - 1; ++i)
                {
                    var currentConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(i);
                    if (currentConfig.MaxLevelID == NewlyRankedLevelID.Value)
                    {
                        var nextConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(i + 1);
                        var user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                        if (nextConfig.MinUserLevel <= user.ViewUser.level)
                        {
                            NewlyOpenInstanceID = nextConfig.ID;
                        }
                    }
                }
            }
        }

        void UpdateLevelCount(List<int> rawCountData)
        {
            levelCounts.Clear();
            levelResetCounts.Clear();
            DumpIntList(rawCountData, "Raw Count Data: ");
            // Data is read as flat triples [levelID, playCount, resetCount], so the list length
            // must be a multiple of 3.
            for (int i = 0; i < rawCountData.Count; i += 3)
            {
                levelCounts[rawCountData[i]] = rawCountData[i + 1];
                levelResetCounts[rawCountData[i]] = rawCountData[i + 2];
            }
        }
        #endregion

        #region Instance Rewards
        public void SetInstanceRewards(List<PBViewReward> instanceRewards)
        {
            Logger.LogYellow("Setting instance rewards w/ count: " + instanceRewards.Count);
            // Keeps the caller's list object itself, not a copy.
            this.instanceRewards = instanceRewards;
        }

        public List<PBViewReward> PopInstanceRewardsAndClear()
        {
            // Hands over the held list and replaces it with a new empty one, so the same rewards
            // are returned only once.
            var rewards = instanceRewards;
            instanceRewards = new List<PBViewReward>();
            Logger.LogYellow("Popping instance rewards w/ count: " + rewards.Count);
            return rewards;
        }

        public void ClearInstanceRewards()
        {
            instanceRewards = new List<PBViewReward>();
        }

        #endregion
    }
}
