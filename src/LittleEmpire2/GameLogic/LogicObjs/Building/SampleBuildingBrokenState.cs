/*
 * Building state for the broken look. Entering turns on the broken component and attaches an
 * effect prefab under the building. Leaving turns that component off and destroys the effect.
 */
using System;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingBrokenState : LogicObjState
    {
        private GameObject childGo;

        public SampleBuildingBrokenState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {

        }

        public override void Enter()
        {
            this.Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDBROKEN, true);

            UnityEngine.Object res = App.ResourceMgr.LoadRes("building/sc_chengbaohuo");
            if (res != null)
            {
                childGo = GameObject.Instantiate(res) as GameObject;
                // The effect is parented at the building's origin with unit scale so it follows
                // the building. If the resource fails to load, no child is made.
                childGo.transform.parent = this.Mgr.Owner.Go.transform;
                childGo.transform.localPosition = Vector3.zero;
                childGo.transform.localScale = Vector3.one;
            }
        }

        public override void Exit()
        {
            this.Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDBROKEN, false);
            if (childGo != null)
            {
                GameObject.Destroy(childGo);
            }
        }
    }
}
