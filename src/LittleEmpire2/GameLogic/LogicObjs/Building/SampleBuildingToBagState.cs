/*
 * State for a building moved to the bag: its logic object is disabled while in this state. On
 * leaving, it is re-enabled and moved to a free spot found by the scene manager.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    /// <summary>
    /// 到背包状态。
    /// </summary>
    public class SampleBuildingToBagState : LogicObjState
    {
        public SampleBuildingToBagState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {
        }

        public override void Enter()
        {
            Mgr.Owner.enabled = false;
        }

        public override void Exit()
        {
            Mgr.Owner.enabled = true;
            Mgr.Owner.Go.transform.position = App.Game.LogicSceneMgr.FindFreeBuildingPos(Mgr.Owner);
        }
    }
}
