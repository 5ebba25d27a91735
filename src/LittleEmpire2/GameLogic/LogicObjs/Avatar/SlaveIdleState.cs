/*
 * Plays the idle animation on entering and does nothing per frame beyond checking that the owner's
 * game object exists.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class SlaveIdleState : LogicObjState
    {
        public SlaveIdleState(int Id, LogicObjStateMgr mgr) :
            base(Id, mgr)
        {

        }

        public override void Enter()
        {
            Mgr.Owner.Go.GetComponent<Animator>().Play("idle");
        }

        public override void Update()
        {
            if (null == Mgr.Owner.Go)
            {
                return;
            }
        }
    }
}
