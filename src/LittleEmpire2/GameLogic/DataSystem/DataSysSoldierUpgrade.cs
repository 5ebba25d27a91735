/*
 * Builds the list of troops that one building can upgrade and announces whether any of them is
 * available now. InitSoldierUpgradeInfo rebuilds the single shared SoldierUpgradeInfos list for a
 * building's server id. That list therefore holds one building's troops at a time, and each call
 * discards the previous building's entries. Entries follow the same rules as recruitment: one per
 * config row at the troop's current level, locked when the building is too low, unlocked entries
 * first.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
    using LittleEmpire2.GameLogic;
    using LittleEmpire2.GameLogic.GameEvent;
    using LittleEmpire2.GameLogic.LogicObjs;
    using LittleEmpire2.GameLogic.LogicObjs.Building;
    using config;
    using System;
    using System.Collections.Generic;

    public class SoldierUpgradeInfo
    {
        public int Type;
        public int Level;
        public int CostGold;
        public string AttackType;
        public string DefenseType;
        public int CurrnetNum;
        public int CostPopulation;
        public bool IsLock;
        public long SpendTime;
        public long LeftTime;
        public long OwnerId;
        public int NeedBuildingLevel;
        public int ShowId;
    }

    public class DataSysSoldierUpgrade : DataSys
    {
        public SoldierUpgradeInfo UpgradeInfo;
        public List<SoldierUpgradeInfo> SoldierUpgradeInfos;

        public DataSysSoldierUpgrade(int id) : base(id)
        {
            this.SoldierUpgradeInfos = new List<SoldierUpgradeInfo>();
        }

        /// <summary>
        /// Same order as the recruitment comparator: unlocked before locked, then ascending ShowId.
        /// Equal lock state and equal ShowId return 0.
        /// </summary>
        private int DefaultComparator(SoldierUpgradeInfo lI, SoldierUpgradeInfo rI)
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

        /// <summary>
        /// Id is the building's server id, used to find its building data and from that its config.
        /// </summary>
        public void InitSoldierUpgradeInfo(long Id)
        {
            bool anyUnlocked = false;
            // Cleared first so that entries from the previously shown building do not remain.
            this.SoldierUpgradeInfos.Clear();
            LogicObj objByServerId = App.Game.LogicSceneMgr.GetObjByServerId(Id);
            SampleBuildingDataComp comp = objByServerId.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            PBBuildingConf buildingConf = App.Game.ConfigureMgr.GetBuildingConf(comp.BuildingData.type);
            DataSysWarrior dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            // Sorts buildingConf.productionConf itself, not a copy made here, ascending by the
            // building level that unlocks each row.
            buildingConf.productionConf.Sort(delegate (PBBuildingProductionConf a, PBBuildingProductionConf b) {
                return a.buildingLevel - b.buildingLevel;
            });
            foreach (PBBuildingProductionConf productionConf in buildingConf.productionConf)
            {
                // Only rows at the level the warrior data system reports for that troop type are
                // kept.
                if (dataSys.GetSoldierProductLevel(productionConf.productionId) == productionConf.productionLevel)
                {
                    SoldierUpgradeInfo item = new SoldierUpgradeInfo();
                    item.Type = productionConf.productionId;
                    item.Level = productionConf.productionLevel;
                    item.CostGold = App.Game.ConfigureMgr.GetCostGold(productionConf);
                    PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(item.Type);
                    item.CurrnetNum = dataSys.GetSoldierCount(productionConf.productionId);
                    item.SpendTime = productionConf.useTime;
                    // anyUnlocked becomes true once any kept row is reachable at the building's
                    // current level.
                    if (comp.BuildingData.level >= productionConf.buildingLevel)
                    {
                        item.IsLock = false;
                        item.NeedBuildingLevel = productionConf.buildingLevel;
                        anyUnlocked = true;
                    }
                    else
                    {
                        item.IsLock = true;
                        item.NeedBuildingLevel = productionConf.buildingLevel;
                    }
                    this.SoldierUpgradeInfos.Add(item);
                }
            }
            // ShowId is not set here, so lock state alone separates entries. List.Sort is not
            // stable, so entries with the same lock state may not keep the building-level order.
            this.SoldierUpgradeInfos.Sort(new Comparison<SoldierUpgradeInfo>(this.DefaultComparator));
            // Sent even when the list is empty, in which case anyUnlocked is false.
            App.Game.EventMgr.SendEvent(new ShowBuildingIndicatorByTypeEvent(comp.BuildingData.type, anyUnlocked, 3));
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
