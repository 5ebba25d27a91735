/*
 * Entering this state disables the owner, enables its building-collision component and attaches
 * the building/sc_chengbaohuo effect under the owner's game object. Leaving the state undoes all
 * three.
 */
using UnityEngine;
using System;

namespace LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding
{
    public class RemoteBuildingBrokenState : LogicObjState
    {
        public RemoteBuildingBrokenState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {
        }

        public override void Enter()
        {
            Mgr.Owner.enabled = false;
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDCOLLISION, true);
            UnityEngine.Object obj = App.ResourceMgr.LoadRes("building/sc_chengbaohuo");
            if (obj != null)
            {
                // Zero local position and unit local scale put the effect at the building's
                // origin, at the building's own scale.
                childGo = UnityEngine.Object.Instantiate(obj) as GameObject;
                childGo.transform.parent = Mgr.Owner.Go.transform;
                childGo.transform.localPosition = UnityEngine.Vector3.zero;
                childGo.transform.localScale = UnityEngine.Vector3.one;
            }
        }

        /// <summary>
        /// Effect instance created in Enter. It stays null when the resource fails to load, and
        /// Exit then has nothing to destroy.
        /// </summary>
        GameObject childGo;
		
		public override void Exit()
		{
            Mgr.Owner.enabled = true;
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDCOLLISION, false);
            if (childGo != null)
            {
                GameObject.Destroy(childGo);
            }
		}
    }
}
