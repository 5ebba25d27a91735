/*
 * Switches its owner to the configured start state on the first Update and then removes itself, so
 * the switch happens only once.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;

namespace Assets.Scripts.GameLogic.LogicObjs.Avatar
{
    class AvatarStartStateComp : LogicObjComp
    {
        override public int ID
        {
            get
            {
                return LogicObjCompID.COMPID_AVATARSTART;
            }
        }

        /// <summary>
        /// 需要切换的初始状态
        /// </summary>
        public int startState;

        void Update()
        {
            owner.LogicObjStateMgr.ChangeToState(startState);
            // Removing by ID stops any later Update from forcing the start state again.
            owner.RemoveComp(ID);
        }
    }
}
