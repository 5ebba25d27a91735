/*
 * While a building is in this state its owner's enabled flag is off and its cage worker is shown
 * idle; Exit turns the flag back on.
 */
namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    using LittleEmpire2.GameLogic;
    using LittleEmpire2.GameLogic.LogicObjs;
    using UnityEngine;

    public class SampleBuildingGotSlaveState : LogicObjState
    {
        public SampleBuildingGotSlaveState(int id, LogicObjStateMgr mgr) : base(id, mgr)
        {
        }

        public override void Enter()
        {
            base.Mgr.Owner.enabled = false;
            UnityEngine.Debug.Log("Enter GotSlaveState");
            // Assumes Slave was created, which LoadShadow does only for cage buildings.
            SampleBuildingDataComp dataComp = base.Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            dataComp.Slave.Go.SetActive(true);
            dataComp.Slave.LogicObjStateMgr.ChangeToState(LogicObjStateID.AST_SLAVEIDLE);
        }

        public override void Exit()
        {
            base.Mgr.Owner.enabled = true;
        }
    }
}
