/*
 * Sends building, territory-expansion and task-reward requests to the server. The methods build a
 * typed message through HttpMessageBuilder.Instance.BuildCommonMessage and fill it from a
 * LogicObj's ServerId, a data system or plain ids. They then wrap it in a PBBaseMessage with the
 * matching action and post it via HttpMgr.Instance.Request with no callback. Troop production,
 * soldier upgrade and science upgrade all share the BuildingProduce action and differ only in
 * where their production entries come from. Building moves are collected in
 * DataSysBuildings.TransformedBuildings, and the move request empties that list as it sends.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using rpc;
using UnityEngine;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    internal class Http_Building_Sender
    {
        /// <summary>
        /// 请求建筑信息
        /// </summary>
        public static void GetBuildingsInfoRequest()
        {

        }

        #region 新建手的操作（建造）
        /// <summary>
        /// 建造建筑的请求
        /// </summary>
        public static void CreateBuildingRequest(LogicObj Building)
        {
            // Returns without sending if the object or its scene GameObject is missing, because
            // the centre is read from the GameObject's transform.
            if (Building == null || Building.Go == null)
                return;
            // The `as` cast gives null if the building-data component is not a
            // SampleBuildingDataComp, and reading CreateType would then throw.
            SampleBuildingDataComp buildingComp = Building.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            PBCreateBuildingMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBCreateBuildingMessage>();
            // World x maps to centX and world z maps to centY; height y is not sent. For example,
            // position (12, 0, 5) sends centX 12 and centY 5.
            message.request.centX = Building.Go.transform.position.x;
            message.request.centY = Building.Go.transform.position.z;
            message.request.type = buildingComp.CreateType;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CreateBuilding;
            baseMessage.createBuilding = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }
        #endregion

        #region 引导快速操作


        /// <summary>
        /// 新手建筑收获新手建造建筑
        /// </summary>
        /// <param name="BuildId"></param>
        public static void BuildingConstructHarvestRequest(long BuildId)
        {
            PBHarvestConstructBuildingMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBHarvestConstructBuildingMessage>();
            // BuildId is the building's server key. This harvest and the two below differ only in
            // message type and action: construct harvest, upgrade harvest and ordinary harvest.
            message.request.key = BuildId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BuildingHarvestConstruct;
            baseMessage.buildingHarvestConstruct = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));

        }

        /// <summary>
        /// 新手任务建筑收获建筑升级物资
        /// </summary>
        /// <param name="BuildId"></param>
        public static void BuildingUpgradeHarvestRequest(long BuildId)
        {
            /**
			 * @brief 	新手任务建筑升级物资收获
			 */
            Logger.Log("BuildingUpgradeHarvestRequestBuildingUpgradeHarvestRequestBuildingUpgradeHarvestRequest");
            PBHarvestUpgradeBuildingMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBHarvestUpgradeBuildingMessage>();
            // Same key-only shape as the construct harvest, sent under the BuildingHarvestUpgrade
            // action.
            message.request.key = BuildId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BuildingHarvestUpgrade;
            baseMessage.buildingHarvestUpgrade = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }
        /// <summary>
        /// 收获
        /// </summary>
        /// <param name="BuildId"></param>
        public static void BuildingHarvestRequest(long BuildId)
        {
            Logger.Log("BuildingHarvestRequestBuildingHarvestRequestBuildingHarvestRequestBuildingHarvestRequest");
            // Ordinary harvest, sent with the key only under the BuildingHarvest action.
            PBHarvestBuildingMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBHarvestBuildingMessage>();
            message.request.key = BuildId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BuildingHarvest;
            baseMessage.buildingHarvest = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        /// <summary>
        /// 请求兵种生产 引导中用来点击的
        /// </summary>
        /// <param name="Building"></param>
        public static void BuildingProduceRequest(LogicObj Building)
        {
            // Sends the building key with the troops queued in its recruitment unit (the type and
            // count of each entry); a building with no unit (the cage) sends the key alone.
            PBProduceBuildingMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBProduceBuildingMessage>();
            DataSysSoldierRecruitment recruitmentDataSys =
                App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
            PBProduceBuildingMessage.PBProduceBuilding build = new PBProduceBuildingMessage.PBProduceBuilding();
            build.key = Building.ServerId;
            // The recruitment unit is looked up by the same ServerId used as the key.
            SoldierRecruitmentUnit unit = recruitmentDataSys.GetUnit(Building.ServerId);
            if (unit != null)
            {
                // Each SoldierProduceInfo becomes one production entry, in queue order. For
                // example, entries (type 1, count 5) and (type 2, count 3) become two productions
                // with those counts.
                foreach (SoldierProduceInfo info in unit.SoldierProduceInfos)
                {
                    PBProduceBuildingMessage.PBBuildingProduction soldier = new PBProduceBuildingMessage.PBBuildingProduction();
                    soldier.production = info.Type;
                    soldier.productionCount = info.ProduceNum;
                    build.productions.Add(soldier);
                }
            }
            // The request holds a list of buildings, but only this one building is added.
            message.request.buildings.Add(build);
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BuildingProduce;
            baseMessage.buildingProduce = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));

        }

        /// <summary>
        /// 请求兵营升级 引导中用来点击的
        /// </summary>
        /// <param name="Building"></param>
        public static void BuildingUpgradeSoldierRequest(LogicObj Building)
        {
            // Reuses the BuildingProduce message with a single production entry. Its type is the
            // soldier upgrade in DataSysSoldierUpgrade.UpgradeInfo, and its count is fixed at 1.
            // UpgradeInfo must be set before this call or the read throws.
            PBProduceBuildingMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBProduceBuildingMessage>();
            DataSysSoldierUpgrade upgradeDataSys =
                App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERUPGRADE) as DataSysSoldierUpgrade;
            PBProduceBuildingMessage.PBProduceBuilding build = new PBProduceBuildingMessage.PBProduceBuilding();
            build.key = Building.ServerId;
            PBProduceBuildingMessage.PBBuildingProduction soldier = new PBProduceBuildingMessage.PBBuildingProduction();
            soldier.production = upgradeDataSys.UpgradeInfo.Type;
            soldier.productionCount = 1;
            build.productions.Add(soldier);
            message.request.buildings.Add(build);
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BuildingProduce;
            baseMessage.buildingProduce = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        /// <summary>
        /// 请求科技馆升级 引导中用来点击的
        /// </summary>
        /// <param name="Building"></param>
        public static void BuildingUpgradeScienceRequest(LogicObj Building)
        {
            // Same shape as the soldier upgrade request, except that the type comes from
            // DataSysHeroScienceUpgrade.UpgradeInfo. The action is still BuildingProduce and the
            // count is still fixed at 1.
            PBProduceBuildingMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBProduceBuildingMessage>();
            DataSysHeroScienceUpgrade upgradeDataSys =
                App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SCIENCEUPGRADE) as DataSysHeroScienceUpgrade;
            PBProduceBuildingMessage.PBProduceBuilding build = new PBProduceBuildingMessage.PBProduceBuilding();
            build.key = Building.ServerId;
            PBProduceBuildingMessage.PBBuildingProduction soldier = new PBProduceBuildingMessage.PBBuildingProduction();
            soldier.production = upgradeDataSys.UpgradeInfo.Type;
            soldier.productionCount = 1;
            build.productions.Add(soldier);
            message.request.buildings.Add(build);
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BuildingProduce;
            baseMessage.buildingProduce = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        /// <summary>
        /// 请求建筑升级 引导中用来点击的
        /// </summary>
        /// <param name="Building"></param>
        public static void UpgradeBuildingRequest(LogicObj Building)
        {
            // Only the building's server key is sent; nothing about level or cost is attached.
            PBBuildingUpgradeMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBBuildingUpgradeMessage>();
            message.request.key = Building.ServerId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BuildingUpgrade;
            baseMessage.buildingUpgrade = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }
        #endregion
        /// <summary>
        /// 加速
        /// </summary>
        /// <param name="Building"></param>
        public static void SpeedUpBuildingRequest(LogicObj Building)
        {
            // Only the building key is sent, under the SpeedUpBuilding action.
            PBSpeedUpBuildingMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBSpeedUpBuildingMessage>();
            message.request.key = Building.ServerId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.SpeedUpBuilding;
            baseMessage.speedUpBuilding = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        /// <summary>
        /// 销毁建筑
        /// </summary>
        /// <param name="Building"></param>
        public static void SellBuildingRequest(LogicObj Building)
        {
            // Only the building key is sent, under the BuildingSell action. The local object is
            // not removed here.
            PBSellBuildingMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBSellBuildingMessage>();
            message.request.key = Building.ServerId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BuildingSell;
            baseMessage.buildingSell = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        /// <summary>
        /// 建筑坐标修改
        /// </summary>
        public static void SendBuildingTransformChangeRequest()
        {
            DataSysBuildings buildingsDataSys =
                App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;

            // This is the shared list of buildings whose position changed. It is read live, and it
            // is cleared further down.
            System.Collections.Generic.List<BuildingInfo> changedBuildings = buildingsDataSys.TransformedBuildings;

            // When no building has been moved, the method returns early and nothing is sent.
            if (changedBuildings.Count == 0)
            {
                return;
            }

            PBMoveBuildingMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBMoveBuildingMessage>();
            foreach (BuildingInfo building in changedBuildings)
            {
                // Moved buildings that the logic scene can no longer find by ServerId are left out
                // of the request. They are still dropped from the list by the Clear below.
                if (App.Game.LogicSceneMgr.GetObjByServerId(building.ServerId) != null)
                {
                    PBMoveBuildingMessage.PBMoveMessage mesage = new PBMoveBuildingMessage.PBMoveMessage();
                    mesage.key = building.ServerId;
                    // Pos.x goes to centerX and Pos.z goes to centerY, the same axis mapping
                    // CreateBuildingRequest uses.
                    mesage.centerX = building.Pos.x;
                    mesage.centerY = building.Pos.z;
                    message.request.buildings.Add(mesage);
                }
            }
            // The list is emptied before the send, so a later call does not resend these moves. If
            // every entry was skipped above, an empty move request still goes out.
            buildingsDataSys.TransformedBuildings.Clear();

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.MoveBuilding;
            baseMessage.moveBuilding = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }



        /// <summary>
        /// 扩展领地,乡土界面中点击 “升级” 时
        /// </summary>
        public static void ExpandTerrainRequest()
        {
            // Sends EnlargeCity with only the common fields; no city level or progress is
            // attached.
            PBEnlargeCityMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBEnlargeCityMessage>();

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EnlargeCity;
            baseMessage.enlargeCity = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }
        /// <summary>
        /// 进入扩展领地战斗前的准备消息
        /// </summary>
        public static void ExpandTerrainPrepareRequest()
        {
            // Sends the prepare step with only the common fields. ExpandTerrainFightRequest later
            // reports the outcome of that fight.
            PBEnlargeCityPrepareMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBEnlargeCityPrepareMessage>();

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EnlargeCityPrepare;
            baseMessage.enlargeCityPrepare = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }
        /// <summary>
        /// 扩展领地战斗结果数据发送
        /// </summary>
        public static void ExpandTerrainFightRequest(LBE.Data.PlaybackData playback, bool leftWin)
        {
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            PBEnlargeCityFightMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBEnlargeCityFightMessage>();
            // cityLevel and enlargeProgress are copied from DataSysUser.ViewUser as they stand
            // when the report is built.
            message.request.cityLevel = dataSysUser.ViewUser.cityLevel;
            message.request.enlargeProgress = dataSysUser.ViewUser.enlargeProgress;
            message.request.playback = playback;
            // This uses the PBResultType nested in PBEnlargeCityFightMessage.
            message.request.type = leftWin ? PBEnlargeCityFightMessage.PBResultType.WIN : PBEnlargeCityFightMessage.PBResultType.LOSE;
            message.request.heroLayoutData.AddRange(LittleEmpire2.GameLogic.DataSystem.DataSysPlayBackData.fightHeros);

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EnlargeCityFight;
            baseMessage.enlargeCityFight = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
            // NeedShowBattleRet becomes true only after a loss and false after a win. It is set
            // after the request has been queued.
            UI.ExpandTerrainFrame.Instance.NeedShowBattleRet = !leftWin; // 不要在这里弹（动效时机不对）
            Logger.Log("DataSysPlayBackData.fightHeros: " + LittleEmpire2.GameLogic.DataSystem.DataSysPlayBackData.fightHeros.Count);
        }

        #region 任务

        /// <summary>
        /// 一阶任务奖励
        /// </summary>
        /// <param name="TaskId"></param>
        public static void CompleteTaskRequest(long TaskId)
        {
            PBGetTaskRewardMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBGetTaskRewardMessage>();
            // The long TaskId is sent as taskId under the GetTaskReward action.
            message.request.taskId = TaskId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.GetTaskReward;
            baseMessage.getTaskReward = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        /// <summary>
        /// 每日任务奖励
        /// </summary>
        /// <param name="TaskId"></param>
        public static void CompleteDailyTaskRequest(int TaskId)
        {
            PBGetDailyTaskRewardMessage message =
                HttpMessageBuilder.Instance.BuildCommonMessage<PBGetDailyTaskRewardMessage>();
            // The int TaskId fills the taskGId field, not taskId, under the GetDailyTaskReward
            // action.
            message.request.taskGId = TaskId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.GetDailyTaskReward;
            baseMessage.getDailyTaskReward = message;
            LittleEmpire2.Base.NetWork.HttpMgr.Instance.Request(new LittleEmpire2.Base.NetWork.HttpMsg(baseMessage));
        }

        #endregion
    }
}
