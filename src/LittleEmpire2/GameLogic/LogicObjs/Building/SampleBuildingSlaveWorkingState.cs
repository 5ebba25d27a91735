using LittleEmpire2.Base.AssetBundling;
using LittleEmpire2.Base.Input;
using LittleEmpire2.Base.Coroutine;
using org.payonline.unity3d.core;
using LittleEmpire2.Base;
using LittleEmpire2.Base.AssetBundling;
using LittleEmpire2.Base.Input;
using LittleEmpire2.Base.Core.Camera;
using LittleEmpire2.Base.Core;
using LittleEmpire2.Base.Core.Terrain;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Coroutine;
using LittleEmpire2.GameLogic.LogicObjs.Actor;
using LittleEmpire2.GUISystem.FrameSystem;
using LittleEmpire2.Math;
using UnityEngine;
using LittleEmpire2.Core;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    /// <summary>
    /// State entered while a worker is busy at the building. The worker is made visible and sent
    /// into its move state.
    /// </summary>
    public class SampleBuildingSlaveWorkingState : LogicObjState
    {

        public SampleBuildingSlaveWorkingState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {
        }

        public override void Enter()
        {
            // The owner stays disabled until Exit, which re-enables it.
            Mgr.Owner.enabled = false;
            Debug.Log("Enter SlaveWorking State");
            SampleBuildingDataComp comp = Mgr.Owner.GetComp(LogicObjCompIDs.SampleBuildingDataID) as SampleBuildingDataComp;
            if (comp.BuildingData.timeLeft <= 0)
            {
            }
            Mgr.Owner.EnableComp(LogicObjCompIDs.SampleBuildingSlaveWorkCompleteCompID, true);
            SampleBuildingDataComp dataComp = Mgr.Owner.GetComp(LogicObjCompIDs.SampleBuildingDataID) as SampleBuildingDataComp;
            dataComp.Slave.Go.SetActive(true);
            dataComp.Slave.LogicObjStateMgr.ChangeToState(LogicObjStateIDs.SampleActorMove);
        }

        public override void Exit()
        {
            Mgr.Owner.enabled = true;
            Mgr.Owner.EnableComp(LogicObjCompIDs.SampleBuildingSlaveWorkCompleteCompID, false);
        }
    }
}
