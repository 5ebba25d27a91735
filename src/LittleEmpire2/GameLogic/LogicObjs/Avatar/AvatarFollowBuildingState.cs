/*
 * Walks an avatar to a target building and hands it over to the fade-out state on arrival. The
 * first Enter adds a Seeker and an AvatarAI to the avatar. Enter then looks up the building by
 * server key and searches a path to a point in front of it. Each frame after the AI arrives and is
 * free to search, the state either searches again because the building moved, or passes
 * finalTarget to the fade-out state. It then switches to that state and sends ArriveHomeEvent.
 * Pause and Resume turn the AI off and on.
 */
using UnityEngine;
using Pathfinding;
using LittleEmpire2.GameLogic.GameEvent;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarFollowBuildingState : LogicObjState
    {
        private Assets.Scripts.GameLogic.LogicObjs.Avatar.AvatarAI avatarAI;
        private GameObject targetObj;
        private int soldierType;
        private long targetBuildingKey;
        private Vector3 targetPosition;
        private Vector3 finalTarget;

        public AvatarFollowBuildingState(LogicObjStateMgr mgr, int soldierType, long targetBuildingKey) :
            base(LogicObjStateID.AST_FollowBuilding, mgr)
        {
            this.targetBuildingKey = targetBuildingKey;
            this.soldierType = soldierType;
        }

        public override void Enter()
        {
            if (null == avatarAI)
            {
                // The Seeker goes on first because AvatarAI caches it in Awake.
                Mgr.Owner.Go.AddComponent<Seeker>();
                avatarAI = Mgr.Owner.Go.AddComponent<Assets.Scripts.GameLogic.LogicObjs.Avatar.AvatarAI>();
                avatarAI.Controller = Mgr.Owner.Go;
            }
            avatarAI.enabled = true;

            LogicObj tmpObj = App.Game.LogicSceneMgr.GetObjByServerId(targetBuildingKey);
            targetObj = tmpObj.Go;

            Mgr.Owner.Go.GetComponent<Animator>().SetTrigger("walk");

            SearchPath();
        }

        public override void Update()
        {
            if (null == Mgr.Owner.Go)
            {
                return;
            }

            if (avatarAI.enabled && avatarAI.TargetReached && avatarAI.CanSearchAgain)
            {
                // Compares against the position recorded by the last SearchPath call.
                if (targetPosition != targetObj.transform.position)
                {
                    SearchPath();
                }
                else
                {
                    // finalTarget must be set before ChangeToState, because the fade-out state
                    // reads it in Enter.
                    AvatarFadeOutState state = Mgr.GetState(LogicObjStateID.AST_FadeOut) as AvatarFadeOutState;
                    if (null != state)
                    {
                        state.finalTarget = finalTarget;
                    }

                    Mgr.ChangeToState(LogicObjStateID.AST_FadeOut);
                
                    App.Game.EventMgr.SendEvent(new ArriveHomeEvent(soldierType, targetBuildingKey));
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
            Mgr.Owner.Go.GetComponent<Animator>().SetTrigger("walk");
            // A fresh search, since the building may have moved while paused.
            SearchPath();
        }

        private void SearchPath()
        {
            targetPosition = targetObj.transform.position;

            //建筑物的右侧边缘且不带旋转,否则要计算边缘坐标
            Vector3 size = targetObj.GetComponent<Collider>().bounds.size;
            // Example: a collider 4 wide and 6 deep gives finalTarget = position + (0.6, 0, 0) and
            // a walk target = position + (0, 0, 2.7).
            finalTarget = targetPosition + new Vector3(size.x * 0.15f, 0, 0);
            Vector3 target = targetPosition + new Vector3(0, 0, size.z * 0.45f);
            // AvatarAI ignores this call while a previous search is still pending or when its
            // canSearch is false.
            avatarAI.SearchPath(target);
        }

        /// <summary>
        /// Disabling the AI also aborts any pending path and releases the current one in
        /// AvatarAI.OnDisable.
        /// </summary>
        public override void Exit()
        {
            avatarAI.enabled = false;
        }
    }
}
