/*
 * Keeps the owner's Animator on the "work" animation, starting it on Enter and playing it again on
 * each Update while the owner still has a game object.
 */
using LittleEmpire2.GameLogic.LogicObjs.Building;
using UnityEngine;
using LittleEmpire2.GameLogic;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class SlaveWorkingState : LogicObjState
    {
        public SlaveWorkingState(int Id, LogicObjStateMgr mgr)
            : base(Id, mgr)
        {
        }

        public override void Enter()
        {
            Mgr.Owner.Go.GetComponent<Animator>().Play("work");
        }

        public override void Update()
        {
            if (null == Mgr.Owner.Go)
            {
                return;
            }

            Mgr.Owner.Go.GetComponent<Animator>().Play("work");
        }
    }
}
