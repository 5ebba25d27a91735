/*
 * Component on the clan hero character that greys the model out when the hero is dead, returns its
 * Animator to idle after another clip finishes, and reacts to clicks. A dead flag set before the
 * model loads is only stored, and OnResLoaded applies it. Later changes reapply materials only
 * when the flag actually changes. A click invokes the external callback and glides the camera to a
 * point behind the hero. For a living hero it also fires one of two animation triggers at random.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.Core;

namespace Assets.Scripts.GameLogic.LogicObjs.Building
{
    class ShowingHeroComp : LogicObjComp
    {

        /// <summary>
        /// Same id that ShowingHero uses to add this component and to look it up again.
        /// </summary>
        public override int ID
        {
            get { return LogicObjCompID.COMPID_CLAN_HERO; }
        }

        public System.Action ClickDelegate
        {
            get;
            set;
        }
        bool showAsDead;

        Animator anitor;

        string currentAnimation = "idle";

        protected override void OnResLoaded(GameObject go)
        {
            go.transform.localRotation = Quaternion.Euler(45f, -90, -90);
            // Cached for Update and PlayAnimationOnce; it is null until the model has loaded.
            anitor = go.GetComponent<Animator>();

            Show();
        }

        public void ShowAsDead(bool dead)
        {
            // Before loading there are no materials to change, so only the flag is stored for
            // OnResLoaded to apply.
            if (owner.IsLoaded)
            {
                if (dead != showAsDead)
                {
                    showAsDead = dead;
                    Show();
                }
            }
            else
            {
                showAsDead = dead;
            }
        }

        void Update()
        {
            var currentState = anitor.GetCurrentAnimatorStateInfo(0);
            // A normalizedTime above 1 means the non-idle clip on layer 0 has played through at
            // least once.
            if (!currentState.IsName("idle") && currentState.normalizedTime > 1)
            {
                anitor.SetTrigger("idle");
            }
        }

        public void OnClick()
        {
            if (ClickDelegate != null)
            {
                ClickDelegate();
            }

            // GetDirection returns the camera's backward axis, so the camera target sits 50 units
            // back from the hero along the view direction.
            var pos = OwnerGo.transform.position + GetDirection(ClanMap.cameraRotation) * 50;

            var normalCamAi = LittleEmpire2.App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            normalCamAi.LinearLerpTo(pos, ClanMap.cameraRotation, duration: 0.5f);

            if (showAsDead)
            {
                return;
            }

            const int aniCount = 2;
            // Integer Random.Range excludes its maximum, so choice is 0 or 1, one case per
            // trigger.
            var choice = Random.Range(0, aniCount);

            switch (choice)
            {
                case 0:
                    PlayAnimationOnce(SampleGoAnimEventName.Play);
                    break;
                case 1:
                    PlayAnimationOnce(SampleGoAnimEventName.Skill);
                    break;
            }
        }

        /// <summary>
        /// For a unit quaternion this is minus the forward axis (minus rotation times
        /// Vector3.forward), normalized; the identity rotation (0,0,0,1) gives x 0, y 0 and z
        /// 0+0-(0+1), that is (0,0,-1).
        /// </summary>
        public static Vector3 GetDirection(Quaternion orientation)
        {
            Vector3 direction = Vector3.zero;

            direction.x = -2 * (orientation.x * orientation.z + orientation.w * orientation.y);
            direction.y = 2 * (orientation.w * orientation.x - orientation.y * orientation.z);
            direction.z = orientation.x * orientation.x + orientation.y * orientation.y -
                (orientation.z * orientation.z + orientation.w * orientation.w);
            return direction.normalized;
        }

        public void PlayAnimationOnce(string aniName)
        {
            anitor.SetTrigger(aniName);
        }

        /// <summary>
        /// Modifier for dead heroes: it swaps only the shader.
        /// </summary>
        static MaterialModifier.Modify deadModify = (Material material) =>
        {
            material.shader = Shader.Find("Custom/GrayColor");
        };

        /// <summary>
        /// Modifier for living heroes: it restores the unlit shader and sets the same value on all
        /// three color channels.
        /// </summary>
        static MaterialModifier.Modify aliveModify = (Material material) =>
        {
            material.shader = Shader.Find("Custom/Unlit");
            material.color = new Color(0.61960787f, 0.61960787f, 0.61960787f);
        };

        /// <summary>
        /// Hands the owner's GameObject and the modifier that matches showAsDead to
        /// MaterialModifier; this runs on load and on each change of the dead flag.
        /// </summary>
        void Show()
        {
            if (showAsDead)
            {
                MaterialModifier.ModifySkinnedMeshMaterial(OwnerGo, deadModify);
            }
            else
            {
                MaterialModifier.ModifySkinnedMeshMaterial(OwnerGo, aliveModify);
            }
        }
    }
}
