using UnityEngine;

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
            RemoteBuildingDataComp buildingData = Mgr.Owner.GetComp(LogicObjCompID.COMPID_REMOTEBUILDINGDATA) as RemoteBuildingDataComp;
            // Only a castle (the one building given a broken state) that the server marks as
            // burning switches state. This assumes BuildingData is already set on the data
            // component.
            if (buildingData.BuildingData.type == (int)GlobalType.Castle && buildingData.BuildingData.isBurning)
            {
                Mgr.ChangeToState(LogicObjStateID.StRemoteBuildingBroken);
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
