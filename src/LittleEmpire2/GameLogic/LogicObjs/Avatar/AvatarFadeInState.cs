/*
 * Fades an avatar in at a building. Enter places the avatar one unit above the building found by
 * server key and swaps every skinned mesh material to a transparent shader at alpha 0. Update then
 * raises alpha while moving the avatar along +z. At full opacity it restores the original shader,
 * waits waitTime seconds and switches to nextStateType.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarFadeInState : LogicObjState
    {
        /// <summary>
        /// Alpha gained per second: from 0, full opacity takes about 1.33 s.
        /// </summary>
        private const float AlphaSpeed = 0.75F;

        private readonly long buildingKey;
        private readonly float waitTime;
        private readonly float speed;
        
        /// <summary>
        /// State entered after the fade and wait; settable before Enter runs.
        /// </summary>
        public int nextStateType = LogicObjStateID.AST_FollowBuilding;
        
        MaterialModifier modifier;
        SkinnedMeshRenderer render;
        Shader originalShader;

        float delayTime;
        float alpha = 0F;

        public AvatarFadeInState(LogicObjStateMgr mgr, long buildingKey, float waitTime = 0, float speed = 2.5F)
            : base(LogicObjStateID.AST_FadeIn, mgr)
        {
            this.buildingKey = buildingKey;
            this.waitTime = waitTime;
            this.speed = speed;
        }

        public override void Enter()
        {
            LogicObj building = App.Game.LogicSceneMgr.GetObjByServerId(buildingKey);
            // With no building found, render stays null on a first Enter, so Update does nothing
            // and the avatar never fades in.
            if (null == building)
            {
                return;
            }

            Mgr.Owner.Go.transform.position = building.Go.transform.position + new Vector3(0, 1, 0);

            if (null == render)
            {
                render = Mgr.Owner.Go.GetComponentInChildren<SkinnedMeshRenderer>();
            }

            Mgr.Owner.Go.GetComponent<Animator>().SetTrigger("walk");

            delayTime = waitTime;
            alpha = 0F;
            modifier = MaterialModifier.ModifySkinnedMeshMaterial(Mgr.Owner.Go, 
                (Material material) =>
                {
                    // Records the shader each material had before the swap, so Update can put it
                    // back at alpha 1.
                    originalShader = material.shader;
                    material.shader = Shader.Find("Custom/BatchTransparentColor");
                    material.color = new Color(1F, 1F, 1F, alpha);
                });
        }

        public override void Update()
        {
            if (null == Mgr.Owner.Go || null == render)
            {
                return;
            }

            if (alpha < 1F)
            {
                alpha += Time.deltaTime * AlphaSpeed;

                if (alpha < 1F)
                {
                    modifier.SetColor(new Color(0x9E / 255F, 0x9E / 255F, 0x9E / 255F, alpha));
                }
                else
                {
                    modifier.SetShader(originalShader);
                }

                // The avatar only moves while fading; during the wait afterwards it stands still.
                Mgr.Owner.Go.transform.position += new Vector3(0, 0, Time.deltaTime * speed);
            }
            else
            {
                // The countdown only starts once alpha reaches 1, so the total time in this state
                // is the fade time plus waitTime.
                delayTime -= Time.deltaTime;
                if (delayTime <= 0)
                {
                    Mgr.ChangeToState(nextStateType);
                }
            }
        }
    }
}
