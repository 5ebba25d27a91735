/*
 * Lets an avatar wander between random points of the city terrain. The first Enter adds a Seeker
 * and an AvatarAI and, if randomStart is set, moves the avatar to a random point from the active
 * BuildingState's PathfindingManager. After each arrival, Update waits a little over 2 s with the
 * idle animation, then plays walk and searches a new random target. When totalTime is positive and
 * elapsed time in the state exceeds it, the avatar switches to following its building instead.
 */
using UnityEngine;
using Pathfinding;
using Assets.Scripts.GameLogic.LogicObjs.Avatar;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarIdleState : LogicObjState
    {
        /// <summary>
        /// Seconds to wander before heading home; with 0, accumulatedTime never grows past it, so
        /// the avatar wanders forever.
        /// </summary>
        public float totalTime = 0;
        private Assets.Scripts.GameLogic.LogicObjs.Avatar.AvatarAI avatarAI;

        /// <summary>
        /// Zero means the avatar has just arrived; it is not reset in Enter.
        /// </summary>
        private float timeWaited;
        private float accumulatedTime;

		private Assets.Scripts.GameLogic.LogicObjs.Component.WanderWarriorComp warriorComp;

        /// <summary>
        /// Only read on the first Enter, when the AI is created.
        /// </summary>
        public bool randomStart = true;

        public AvatarIdleState(int id, LogicObjStateMgr mgr) : 
            base(id, mgr)
        {
        }

        public override void Enter()
        {
            if (null == avatarAI)
            {
                Mgr.Owner.Go.AddComponent<Seeker>();
                avatarAI = Mgr.Owner.Go.AddComponent<Assets.Scripts.GameLogic.LogicObjs.Avatar.AvatarAI>();
                avatarAI.Controller = Mgr.Owner.Go;
                if (randomStart)
                {
                    BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
                    if(null != state)
                    { 
                        avatarAI.Controller.transform.position = state.pathfindingManager.GetRandomTarget();
                    }
                }
            }

            warriorComp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_WANDER_WARRIOR)
                as Assets.Scripts.GameLogic.LogicObjs.Component.WanderWarriorComp;
            
            Animator control = Mgr.Owner.Go.GetComponent<Animator>();
            control.ResetTrigger("walk");
            control.SetTrigger("idle");
            control.Play("idle");

            avatarAI.enabled = true;

            accumulatedTime = 0;
        }

        public override void Update()
        {
            if (null == Mgr.Owner.Go)
            {
                return;
            }

            if (totalTime > 0)
            {
                // Counts all time in the state, walking included, but only when a limit is set.
                accumulatedTime += Time.deltaTime;
            }

            // Waiting only starts when the AI has arrived and no path search is pending.
            if (null != avatarAI && avatarAI.enabled && avatarAI.TargetReached && avatarAI.CanSearchAgain)
            {
                // Idle plays once per arrival, because timeWaited is zero only before the first
                // waiting frame.
                if (0 == timeWaited)
                {
					warriorComp.PlayAnimation("idle");
                }

                timeWaited += Time.deltaTime;

                // Example: at 60 fps, timeWaited passes 2 after 121 frames.
                if (timeWaited > 2f)
                {
					warriorComp.PlayAnimation("walk");
                    // The home check runs only at the end of a wait, so the avatar always finishes
                    // its current walk first.
                    if (accumulatedTime > totalTime)
                    {
                        Mgr.ChangeToState(LogicObjStateID.AST_FollowBuilding);
                        return;
                    }

                    BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
                    if (null != state)
                    {
                        avatarAI.SearchPath(state.pathfindingManager.GetRandomTarget());
                    }
                    // Resetting makes the next arrival replay the idle animation.
                    timeWaited = 0;
                }
            }
        }

        public void Pause()
        {
            avatarAI.enabled = false;
        }

        public void Resume()
        {
            avatarAI.enabled = true;
			warriorComp.PlayAnimation("idle");
			// A nonzero value skips the idle replay in Update and shortens the next wait by 0.1 s.
			timeWaited = 0.1f;
        }

        public override void Exit()
        {
            avatarAI.enabled = false;
        }
    }
}
