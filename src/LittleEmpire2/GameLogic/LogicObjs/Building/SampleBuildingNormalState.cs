/*
 * Idle state of a building. Enter starts the building's animation, hides the scaffold, refreshes
 * pathfinding if that component is present, and moves the building back to its last valid position
 * when it was dropped on a forbidden spot. Update then watches the server status and time left and
 * leaves for the broken, countdown or production state.
 */
using Assets.Scripts.GameLogic.LogicObjs.Building;
namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    using config;
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic;
    using LittleEmpire2.GameLogic.Controller;
    using LittleEmpire2.GameLogic.DataSystem;
    using LittleEmpire2.GameLogic.HttpMsgSender;
    using LittleEmpire2.GameLogic.LogicObjs;
    using UnityEngine;
    using view;

    public class SampleBuildingNormalState : LogicObjState
    {
        private SampleBuildingDataComp dataComp;

        public SampleBuildingNormalState(int id, LogicObjStateMgr mgr) : base(id, mgr)
        {
        }

        public override void Enter()
        {
            this.dataComp = base.Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            this.dataComp.PlayAnimation(true);
            base.Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDHELPER, false);
            BuildingAStar comp = base.Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDASTAR) as BuildingAStar;
            if (comp != null)
            {
                comp.RefreshAstar();
            }
            ConnectionComp connectionComp = base.Mgr.Owner.GetComp(LogicObjCompID.COMPID_CONNECTION) as ConnectionComp;
            if (connectionComp != null)
            {
                connectionComp.testing = false;
            }
            // Snap back only if the building moved, the new spot is forbidden and a valid position
            // was recorded (zero counts as none); the move is then passed to TransformBuilding.
            if (((base.Mgr.Owner.Go.transform.position != this.dataComp.LastValidPos) && App.Game.LogicSceneMgr.IsForbidenBuild(base.Mgr.Owner.Go.transform.position, base.Mgr.Owner)) && (this.dataComp.LastValidPos != Vector3.zero))
            {
                base.Mgr.Owner.Go.transform.position = this.dataComp.LastValidPos;
                DataSysBuildings dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
                dataSys.TransformBuilding(base.Mgr.Owner);
            }
        }

        public override void Update()
        {
            // Each status moves on only while timeLeft is positive; at zero,
            // SampleBuildingDataComp.Update handles the finished timer instead.
            if (this.dataComp.BuildingData != null)
            {
                switch (this.dataComp.BuildingData.status)
                {
                    case 0:
                        // A burning castle in the normal status switches to the broken state.
                        if (((this.dataComp.BuildingData != null) && (this.dataComp.BuildingData.type == (int)GlobalType.Castle)) && this.dataComp.BuildingData.isBurning)
                        {
                            base.Mgr.ChangeToState(LogicObjStateID.BST_BUILDINGBROKEN);
                        }
                        break;

                    // Construction (status 1) and upgrade (status 4) share the countdown state.
                    case 1:
                        if (this.dataComp.BuildingData.timeLeft > 0L)
                        {
                            base.Mgr.ChangeToState(LogicObjStateID.BST_BUILDING_COUNTDOWN);
                        }
                        break;

                    case 2:
                        if (this.dataComp.BuildingData.timeLeft > 0L)
                        {
                            base.Mgr.ChangeToState(LogicObjStateID.BST_BUILDINGPRODUCE);
                        }
                        break;

                    case 4:
                        if (this.dataComp.BuildingData.timeLeft > 0L)
                        {
                            base.Mgr.ChangeToState(LogicObjStateID.BST_BUILDING_COUNTDOWN);
                        }
                        break;
                }
            }
        }
    }
}
