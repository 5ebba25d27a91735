/*
 * Building state for a running timer. If time is left on entry, it turns on the countdown and
 * broken components; if none is left, it changes nothing. On exit it turns off only the countdown
 * component.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingCountdownState : LogicObjState
    {

        public SampleBuildingCountdownState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {

        }

        public override void Enter()
        {
            SampleBuildingDataComp dataComp = this.Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            if (dataComp.BuildingData.timeLeft <= 0)
            {
                return;
            }
            this.Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDCOUNTDOWN, true);
            this.Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDBROKEN, true);
        }

        public override void Exit()
        {
            this.Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDCOUNTDOWN, false);
        }
    }
}
