/*
 * Turns harvest UI messages into server harvest requests for a building. Both handlers send the
 * building's ServerId and zero the local timeLeft on its SampleBuildingDataComp, so the panel
 * shows no time left at once. They also show the network wait indicator. HarvestMsg is ignored
 * unless the scene's operation manager is a BuildingOperationMgr, while HarvestSelectMsg always
 * goes ahead.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;

namespace LittleEmpire2.GameLogic.UI
{
    class HarvestMenuFrame : GUIFrame
    {
        public HarvestMenuFrame(int id)
            : base(id)
        {

        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("HarvestMsg"), HandleHarvestMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("HarvestSelectMsg"), HandleHarvestSelectMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HarvestMsg"), HandleHarvestMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HarvestSelectMsg"), HandleHarvestSelectMsg);
        }

        private void HandleHarvestMsg(GUIMsg msg)
        {
            HarvestMsg harvestmsg = msg as HarvestMsg;
            // Outside building-operation mode the message is dropped before anything is sent or
            // changed.
            if (!(App.Game.LogicSceneMgr.OperationMgr is Operation.BuildingOperationMgr))
            {
                return;
            }

            Http_Building_Sender.BuildingHarvestRequest(harvestmsg.Building.ServerId);

            //面板时间为0
            LogicObj harvest = App.Game.LogicSceneMgr.GetObjByServerId(harvestmsg.Building.ServerId);
            // The component is looked up on the scene object found by server id. If it is not a
            // SampleBuildingDataComp, the countdown is left as it is, but the request and the wait
            // indicator still go ahead.
            SampleBuildingDataComp toProduce = harvest.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            if (toProduce != null)
            {
                toProduce.BuildingData.timeLeft = 0;
            }

            UICommon.ShowNetWait(true);
        }

        private void HandleHarvestSelectMsg(GUIMsg msg)
        {
            HarvestSelectMsg harvestmsg = msg as HarvestSelectMsg;

            LogicObj harvest = App.Game.LogicSceneMgr.GetObjByServerId(harvestmsg.Building.ServerId);
            SampleBuildingDataComp toProduce = harvest.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            if (toProduce != null)
            {
                toProduce.BuildingData.timeLeft = 0;
            }

            // Here the countdown is zeroed before the request is sent, and no operation-mode check
            // guards this path.
            Http_Building_Sender.BuildingHarvestRequest(harvestmsg.Building.ServerId);
            UICommon.ShowNetWait(true);
        }
    }
}
