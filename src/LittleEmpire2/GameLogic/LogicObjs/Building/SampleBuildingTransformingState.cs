/*
 * State for a building being moved: while in it, the ground under the building is shown and the
 * selection effect and indicator are on. Setting IsValid recolours that ground as valid or
 * invalid. It needs Enter to have run first, since it uses the data component that Enter caches.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Core;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingTransformingState : LogicObjState
    {
        private SampleBuildingDataComp dataComp;

        private bool valid;
        public bool IsValid
        {
            get { return valid; }
            set
            {
                valid = value;
                dataComp.ShowGround(valid ? DynamicTileMapComp.Valid : DynamicTileMapComp.Invalid);
            }
        }

        public SampleBuildingTransformingState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {
        }

        public override void Enter()
        {
            dataComp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            dataComp.ShowGround(DynamicTileMapComp.Valid);

            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDSELEFFECT, true);
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDINDICATOR, true);
        }

        public override void Exit()
        {
            // Turns off the ground display and both components that Enter turned on.
            dataComp.HideGround();

            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDSELEFFECT, false);
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDINDICATOR, false);
        }
    }
}
