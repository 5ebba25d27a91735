/*
 * Pays mojo to speed up the building with the least remaining build time. A confirm message closes
 * the frame and picks the building from LogicSceneMgr. It skips a building in
 * SampleBuildingNormalState, turns the remaining seconds into a mojo cost, and either hands off to
 * the shop's insufficient-mojo flow or sends the speed-up request.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class SpeedUpBuildingFrame : GUIFrame
    {
        /// <summary>
        /// Set by the constructor to the most recently constructed frame.
        /// </summary>
        public static SpeedUpBuildingFrame Instance = null;
        public SpeedUpBuildingFrame(int id) : base(id)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("SpeedUpBuildingMsg"),
                HandleSpeedUpBuildingMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseSpeedUpBuildingMsg"),
                HandleCloseSpeedUpBuildingMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SpeedUpBuildingMsg"),
                HandleSpeedUpBuildingMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseSpeedUpBuildingMsg"),
                HandleCloseSpeedUpBuildingMsg);
        }

        private void HandleSpeedUpBuildingMsg(GUIMsg msg)
        {
            // Closing first means every early return below still leaves the frame closed.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SpeedUpBuildingFrame, false);
            LogicObj building = App.Game.LogicSceneMgr.GetMinLeftTimeBuilding();
            if (building == null)
            {
                return;
            }
            // A building in SampleBuildingNormalState is not sped up.
            if (building.LogicObjStateMgr.currentState is SampleBuildingNormalState)
            {
                return;
            }
            SampleBuildingDataComp comp = building.GetComp(LogicObjCompID.COMPID_BUILDINGDATA)
                    as SampleBuildingDataComp;
            // Piecewise-linear cost in hours; the segments meet at 0.5 h (3), 2 h (9) and 12 h
            // (39). Example: timeLeft 5400 s is 1.5 h, so 4 × 1.5 + 1 = 7; 36000 s is 10 h, so 3 ×
            // 10 + 3 = 33.
            float scale = 0;
            float hour = comp.BuildingData.timeLeft / 3600f;
            if (hour < 0.5)
            {
                scale = 6 * hour;
            }
            else if (hour >= 0.5 && hour <= 2)
            {
                scale = 4 * hour + 1;
            }
            else if (hour > 2 && hour <= 12)
            {
                scale = 3 * hour + 3;
            }
            else if (hour > 12 && hour <= 24)
            {
                scale = 2 * hour + 15;
            }
            else if (hour > 24)
            {
                scale = hour + 19;
            }

            DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)
                    as DataSysUser;
            // The cost is only checked locally; the request below is sent with the building alone.
            if (user.ViewUser.mojo < scale)
            {
                ShopFrame.Instance.DealInsufficientMojo();
                return;
            }
            Http_Building_Sender.SpeedUpBuildingRequest(building);
            App.SoundMgr.Play(AudioResources.bubble);
        }

        private void HandleCloseSpeedUpBuildingMsg(GUIMsg msg)
        {
            // Close path; plays the same bubble sound as a successful request.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SpeedUpBuildingFrame, false);
            App.SoundMgr.Play(AudioResources.bubble);
        }
    }
}
