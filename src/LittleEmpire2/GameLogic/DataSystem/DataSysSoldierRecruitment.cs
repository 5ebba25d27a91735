/*
 * Builds, per building, the list of troops it can recruit, and advances that building's recruiting
 * queue once per second. AddUnitSoldierInfo creates a unit from the building config and the
 * warrior data system, keyed by the building's server id, and does nothing if that unit already
 * exists. GetUnit reads a unit and DeleteUnit drops it. UpdataPerSec works only on units whose
 * BeginRecruit is set: it finishes one soldier at a time from the head of each queue, sends a
 * harvest request to the server and raises a HarvestSoldierEvent. The Units dictionary is the
 * state shared by all of these.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
    using LittleEmpire2.GameLogic;
    using LittleEmpire2.GameLogic.GameEvent;
    using LittleEmpire2.GameLogic.HttpMsgSender;
    using LittleEmpire2.GameLogic.LogicObjs;
    using LittleEmpire2.GameLogic.LogicObjs.Building;
    using config;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// A troop a building can recruit, at the level the player has reached for it.
    /// </summary>
    public class SoldierRecruitmentInfo
    {
        public int Type;
        public int Level;
        public string Name;
        public int CostGold;
        public int CostPopulation;
        public float SpendTime;
        /// <summary>
        /// Taken from the warrior data system's soldier count for this type when the entry is
        /// built.
        /// </summary>
        public int CurrnetNum;
        public bool IsLock;
        public int NeedBuildingLevel;
        public int ShowId;
    }

    /// <summary>
    /// Troops of one type and level in a building's recruiting queue: ProduceNum still to come,
    /// PerLeftTime until the next, LeftTime until the last.
    /// </summary>
    public class SoldierProduceInfo
    {
        public int Type;
        public int Level;
        public string Name;
        public int ProduceNum;
        public float LeftTime;
        public float PerLeftTime;
        /// <summary>
        /// UpdataPerSec reloads PerLeftTime from this each time a soldier completes.
        /// </summary>
        public float PerNeedTime;
        public long OwnerId;
        public int CostPopulation;
        public int CostGold;
    }

    /// <summary>
    /// One building's recruitment: what it can recruit and what it is recruiting.
    /// </summary>
    public class SoldierRecruitmentUnit
    {
        /// <summary>
        /// While this is false, UpdataPerSec leaves this unit's queue untouched.
        /// </summary>
        public bool BeginRecruit;
        public List<SoldierRecruitmentInfo> SoldierRecruitmentInfos = new List<SoldierRecruitmentInfo>();
        public List<SoldierProduceInfo> SoldierProduceInfos = new List<SoldierProduceInfo>();
    }

    public class DataSysSoldierRecruitment : DataSys
    {
        /// <summary>
        /// The last queue entry that completed a soldier in UpdataPerSec. It is the live entry,
        /// which may since have been removed from its queue.
        /// </summary>
        public SoldierProduceInfo CurProduceSoldier;
        public long CurrentId;
        /// <summary>
        /// Realtime of the last whole-second boundary consumed by Sync; 0 means no baseline has
        /// been recorded yet.
        /// </summary>
        private float previousSyncTime;

        public DataSysSoldierRecruitment(int id) : base(id)
        {
        }

        /// <summary>
        /// Puts unlocked entries before locked ones, then orders by ascending ShowId within the
        /// same lock state. For example, unlocked ShowId 5 against locked ShowId 1 gives -1, and
        /// two unlocked entries with ShowId 3 and 2 give 1. Equal lock state and equal ShowId
        /// return 0.
        /// </summary>
        private int DefaultComparator(SoldierRecruitmentInfo lI, SoldierRecruitmentInfo rI)
        {
            int order;
            int leftLocked = 0;
            if (lI.IsLock)
            {
                leftLocked = 1;
            }
            else
            {
                leftLocked = 0;
            }
            int rightLocked = 0;
            if (rI.IsLock)
            {
                rightLocked = 1;
            }
            else
            {
                rightLocked = 0;
            }
            if ((leftLocked == rightLocked) && (lI.ShowId == rI.ShowId))
            {
                return 0;
            }
            if ((leftLocked >= rightLocked) && ((leftLocked != rightLocked) || (lI.ShowId >= rI.ShowId)))
            {
                order = 1;
            }
            else
            {
                order = -1;
            }
            return order;
        }

        public void AddUnitSoldierInfo(long buildingObjId)
        {
            if (!this.Units.ContainsKey(buildingObjId))
            {
                LogicObj objByServerId = App.Game.LogicSceneMgr.GetObjByServerId(buildingObjId);
                SampleBuildingDataComp comp = objByServerId.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                PBBuildingConf buildingConf = App.Game.ConfigureMgr.GetBuildingConf(comp.BuildingData.type);
                // Copies the config list so that the sort below reorders only this local list,
                // ascending by the building level that unlocks each production.
                List<PBBuildingProductionConf> productionConf = new List<PBBuildingProductionConf>(buildingConf.productionConf);
                productionConf.Sort(delegate (PBBuildingProductionConf a, PBBuildingProductionConf b) {
                    return a.buildingLevel - b.buildingLevel;
                });
                DataSysWarrior dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                SoldierRecruitmentUnit unit = new SoldierRecruitmentUnit();
                foreach (PBBuildingProductionConf conf in productionConf)
                {
                    // Keeps only rows whose production level equals the level the warrior data
                    // system reports for that troop type; rows for other levels of the same type
                    // are skipped.
                    if (dataSys.GetSoldierProductLevel(conf.productionId) == conf.productionLevel)
                    {
                        SoldierRecruitmentInfo item = new SoldierRecruitmentInfo();
                        item.Type = conf.productionId;
                        item.Level = conf.productionLevel;
                        item.CostGold = App.Game.ConfigureMgr.GetCostGold(conf);
                        item.SpendTime = conf.useTime;
                        PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(item.Type);
                        item.CurrnetNum = dataSys.GetSoldierCount(conf.productionId);
                        item.Name = MultilanguageMgr.GetMutiText(warriorConf.nameId);
                        // A row whose required building level is above the building's current
                        // level is kept but locked. For example, building level 3 against
                        // buildingLevel 5 gives IsLock true with NeedBuildingLevel 5.
                        if (comp.BuildingData.level >= conf.buildingLevel)
                        {
                            item.IsLock = false;
                            item.NeedBuildingLevel = conf.buildingLevel;
                        }
                        else
                        {
                            item.IsLock = true;
                            item.NeedBuildingLevel = conf.buildingLevel;
                        }
                        unit.SoldierRecruitmentInfos.Add(item);
                    }
                }
                // ShowId is not assigned in this method, so it stays 0 and lock state alone
                // separates entries. List.Sort is not stable, so entries that compare equal may
                // lose the building-level order set above.
                unit.SoldierRecruitmentInfos.Sort(new Comparison<SoldierRecruitmentInfo>(this.DefaultComparator));
                this.Units.Add(buildingObjId, unit);
            }
        }

        public void DeleteUnit(long Id)
        {
            if (this.Units.ContainsKey(Id))
            {
                this.Units.Remove(Id);
            }
        }

        /// <summary>
        /// Returns null when no unit exists for the id.
        /// </summary>
        public SoldierRecruitmentUnit GetUnit(long Id)
        {
            SoldierRecruitmentUnit unit = null;
            if (this.Units.ContainsKey(Id))
            {
                unit = this.Units[Id];
            }
            return unit;
        }

        /// <summary>
        /// Returns the whole seconds passed since the previous call, using
        /// Time.realtimeSinceStartup. The first call only records a baseline and returns 0. The
        /// baseline moves forward by the whole seconds returned, so the fraction carries over: a
        /// baseline of 10.0 and a current time of 12.7 return 2 and leave the baseline at 12.0.
        /// </summary>
        private int Sync()
        {
            int elapsedSeconds = 0;
            if (this.previousSyncTime == 0f)
            {
                this.previousSyncTime = Time.realtimeSinceStartup;
            }
            else
            {
                elapsedSeconds = (int) (Time.realtimeSinceStartup - this.previousSyncTime);
                if (elapsedSeconds > 0)
                {
                    this.previousSyncTime += elapsedSeconds;
                }
            }
            return elapsedSeconds;
        }

        /// <summary>
        /// Delta is in seconds. For each recruiting unit only the first queue entry is processed,
        /// because the loop breaks after it; later entries wait until the first one is removed.
        /// </summary>
        public void UpdataPerSec(int Delta)
        {
            foreach (SoldierRecruitmentUnit unit in this.Units.Values)
            {
                if (unit.BeginRecruit)
                {
                    foreach (SoldierProduceInfo info in unit.SoldierProduceInfos)
                    {
                        info.LeftTime -= Delta;
                        info.PerLeftTime -= Delta;
                        // At most one soldier finishes per call, even if Delta is larger than
                        // PerNeedTime. PerLeftTime is reset to the full PerNeedTime and any
                        // overshoot is dropped.
                        if (info.PerLeftTime <= 0f)
                        {
                            info.ProduceNum--;
                            if (info.ProduceNum < 0)
                            {
                                // Keeps ProduceNum from going below zero when more completions
                                // arrive than were queued.
                                info.ProduceNum = 0;
                            }
                            info.PerLeftTime = info.PerNeedTime;
                            this.CurProduceSoldier = info;
                            // Asks the server to harvest from the owning building, and tells
                            // listeners that one soldier of this type has arrived.
                            Http_Building_Sender.BuildingHarvestRequest(info.OwnerId);
                            App.Game.EventMgr.SendEvent(new HarvestSoldierEvent(info.Type, 1, info.OwnerId));
                        }
                        // The entry leaves the queue only when its total LeftTime runs out,
                        // whatever ProduceNum is. The break that follows ends the foreach before
                        // it advances, which it could not do on a list changed during enumeration.
                        if (info.LeftTime <= 0f)
                        {
                            info.LeftTime = -1f;
                            unit.SoldierProduceInfos.Remove(info);
                        }
                        break;
                    }
                }
            }
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Keyed by building server id, the same id that AddUnitSoldierInfo, GetUnit and DeleteUnit
        /// take.
        /// </summary>
        public Dictionary<long, SoldierRecruitmentUnit> Units = new Dictionary<long, SoldierRecruitmentUnit>();
    }
}
