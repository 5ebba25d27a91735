using UnityEngine;
using LittleEmpire2.DataModel;

namespace LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding
{
    /// <summary>
    /// Default state of a remote building. On entry it hands burning obstacles over to the Burning
    /// state.
    /// </summary>
    public class RemoteBuildingNormalState : LogicObjState
    {
        public RemoteBuildingNormalState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {
        }

        public override void Enter()
        {
            Logger.Log("remote building normal state");
            RemoteBuildingDataComp buildingData = Mgr.Owner.GetComp((int)LogicObjCompType.RemoteBuildingDataComp) as RemoteBuildingDataComp;
            // Only obstacles that the server marks as burning switch state. This assumes
            // BuildingData is already set on the data component.
            if (buildingData.BuildingData.type == (int)BuildingType.Obstacle && buildingData.BuildingData.isBurning)
            {
                Mgr.ChangeToState(RemoteBuildingStateType.Burning);
            }
        }

        public override void Exit()
        {
        }

        public override void Update()
        {
        }
    }
}
