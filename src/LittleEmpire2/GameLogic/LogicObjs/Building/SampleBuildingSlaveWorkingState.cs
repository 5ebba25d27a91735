/*
 * State for a building whose slave worker is busy. Enter disables the building's logic object,
 * enables the slave-work-complete component and shows the slave in its working state. Exit
 * re-enables the building and disables that component, leaving the slave as it is.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingSlaveWorkingState : LogicObjState
    {

        public SampleBuildingSlaveWorkingState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {
        }

        public override void Enter()
        {
            Mgr.Owner.enabled = false;
            Debug.Log("Enter SlaveWorking State");
            SampleBuildingDataComp comp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            if (comp.BuildingData.timeLeft <= 0)
            {
            }
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_SLAVEWORKCOMPLETE, true);
            SampleBuildingDataComp dataComp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            dataComp.Slave.Go.SetActive(true);
            dataComp.Slave.LogicObjStateMgr.ChangeToState(LogicObjStateID.AST_SLAVEWORKING);
        }

        public override void Exit()
        {
            Mgr.Owner.enabled = true;
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_SLAVEWORKCOMPLETE, false);
        }
    }
}
