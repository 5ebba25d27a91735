/*
 * Entered from the normal state at status 2 with time left. Enter and Exit set the countdown
 * component's producing and enabled flags to the same value, so it runs only inside this state.
 * The cage branch relies on the Slave created by the data component.
 */
namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    using LittleEmpire2.GameLogic;
    using LittleEmpire2.GameLogic.LogicObjs;

    /// <summary>
    /// Production state: it runs the countdown component (id 9) and shows the cage worker in its
    /// producing state (AST_SLAVEWORKING).
    /// </summary>
    public class SampleBuildingProduceState : LogicObjState
    {
        public SampleBuildingProduceState(int id, LogicObjStateMgr mgr) : base(id, mgr)
        {
        }

        public override void Enter()
        {
            SampleBuildingCountDownComp comp = base.Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDCOUNTDOWN) as SampleBuildingCountDownComp;
            // The countdown component is optional, so a building without one only gets the cage
            // handling.
            if (comp != null)
            {
                comp.producing = true;
                comp.enabled = true;
            }
            SampleBuildingDataComp dataComp = base.Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            if (dataComp.BuildingData.type == (int)GlobalType.Cage)
            {
                SampleBuildingDataComp cageComp = base.Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                cageComp.Slave.Go.SetActive(true);
                cageComp.Slave.LogicObjStateMgr.ChangeToState(LogicObjStateID.AST_SLAVEWORKING);
            }
        }

        /// <summary>
        /// The worker's pose is left as it is; for cages the following produce-complete state
        /// switches it to idle.
        /// </summary>
        public override void Exit()
        {
            SampleBuildingCountDownComp comp = base.Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDCOUNTDOWN) as SampleBuildingCountDownComp;
            if (comp != null)
            {
                comp.producing = false;
                comp.enabled = false;
            }
        }
    }
}
