/*
 * Enables the owner's top-menu and path components when the avatar enters this state and disables
 * them again on exit. A component the owner lacks is skipped. While the owner is in any other
 * state, both components stay off.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarAttackState : LogicObjState
    {
        public AvatarAttackState(int id, LogicObjStateMgr mgr) :
            base(id, mgr)
        {

        }

        public override void Enter()
        {
            LogicObjComp comp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_AVATARTOPMENU);
            if (comp != null)
            {
                comp.enabled = true;
            }

            comp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_AVATARPATH);
            if (comp != null)
            {
                comp.enabled = true;
            }
        }

        /// <summary>
        /// Mirrors Enter step for step.
        /// </summary>
        public override void Exit()
        {
            LogicObjComp comp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_AVATARTOPMENU);
            if (comp != null)
            {
                comp.enabled = false;
            }

            comp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_AVATARPATH);
            if (comp != null)
            {
                comp.enabled = false;
            }
        }

    }
}
