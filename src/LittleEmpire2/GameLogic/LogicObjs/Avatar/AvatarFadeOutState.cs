/*
 * Walks an avatar in a straight line to finalTarget and fades it out, then destroys it. Enter
 * gives a fresh PathFollower a one-point path. Update first waits 0.5 s, then switches the
 * materials to a transparent shader and lowers alpha. The logic object is destroyed as soon as the
 * target is reached or alpha hits 0, whichever comes first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarFadeOutState : LogicObjState
    {
        private const float AlphaSpeed = 2F;

        /// <summary>
        /// Must be set before this state is entered, since Enter builds the path from it; the
        /// follow-building state sets it.
        /// </summary>
        public Vector3 finalTarget;

        private Assets.Scripts.GameLogic.LogicObjs.Avatar.PathFollower pathFollower;
        private SkinnedMeshRenderer render;
        private MaterialModifier modifier;

        private float alpha;

        private float delayTime;

        public AvatarFadeOutState(LogicObjStateMgr mgr)
            : base(LogicObjStateID.AST_FadeOut, mgr)
        {
        }

        public override void Enter()
        {
            // Both lookups run only on the first Enter; modifier comes from the root object and is
            // reused by Update.
            if (null == render)
            {
                render = Mgr.Owner.Go.GetComponentInChildren<SkinnedMeshRenderer>();
                modifier = Mgr.Owner.Go.GetComponent<MaterialModifier>();
            }
            
            // A new follower each time, so no target from an earlier visit carries over.
            pathFollower = new Assets.Scripts.GameLogic.LogicObjs.Avatar.PathFollower();
            pathFollower.controller = Mgr.Owner.Go;
            pathFollower.speed = 2.5f;
            pathFollower.OnEnable();
            List<Vector3> targets = new List<Vector3>();
            targets.Add(finalTarget);
            pathFollower.OnPathComplete(targets);

            delayTime = 0.5F;
            alpha = 1F;
        }

        public override void Update()
        {
            if (null == Mgr.Owner.Go)
            {
                return;
            }

            pathFollower.Update();

            if (alpha < 1F)
            {
                alpha -= Time.deltaTime * AlphaSpeed;
                if (alpha >= 0F)
                {
                    modifier.SetColor(new Color(1F, 1F, 1F, alpha));
                }
            }
            else
            {
                if (delayTime <= 0F)
                {
                    // Dropping alpha below 1 moves Update into the fading branch from the next
                    // frame, so the shader swap runs only once. From 0.99 at 2 per second, alpha
                    // reaches 0 after about 0.5 s.
                    alpha = 0.99F;
                    modifier.Execute(
                        (Material material) =>
                        {
                            material.shader = Shader.Find("Custom/BatchTransparentColor");
                            material.color = new Color(1F, 1F, 1F, alpha);
                        });
                }
                else
                {
                    delayTime -= Time.deltaTime;
                }
            }

            // Destruction ends this state, whichever condition is met first.
            if (pathFollower.TargetReached || alpha <= 0)
            {
                App.Game.LogicSceneMgr.DestroyLogicObj(Mgr.Owner.Guid);
            }
        }
    }
}
