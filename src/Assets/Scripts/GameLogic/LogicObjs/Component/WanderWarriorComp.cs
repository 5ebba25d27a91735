/*
 * Drives an idle wandering warrior avatar outside battle. On resource load it adds the effect and
 * animation components, starts a walk cross-fade, and may enlarge the model based on hero data.
 * RandomActing pauses the current idle or follow-building state, then plays a one-shot clip or a
 * tap-to-launch skill. It plays a hero sound for non-zero types and, on success, spawns an effect
 * at the avatar. Update watches the `paused` flag and resumes the paused state once the animation
 * stops playing. A failed action resumes the state at once.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.LogicObjs.Avatar;

namespace Assets.Scripts.GameLogic.LogicObjs.Component
{
    class WanderWarriorComp : LogicObjComp
    {
        public override int ID
        {
            get { return 105; }
        }

        /// <summary>
        /// Used as the hero gid for the data lookup and as the warrior config id. A value of 0 only
        /// ever plays the "play" clip and skips the hero sound.
        /// </summary>
        public int warriorType = 0;
        AnimationComp animationComp;

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);
            // The effect component is created first because the animation component is initiated
            // with it.
            EffectComp effectComp = Owner.AddCompImmediate<EffectComp>(203);
            animationComp = Owner.AddCompImmediate<AnimationComp>(204, true, c => c.Initiate(effectComp));
            animationComp.CrossFadeAnimation("walk", false, 0.2f);

            DataSysWarrior dw = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior; 
            view.PBViewHero heroInfo = dw.GetHeroWithSameGid(warriorType);
            if (heroInfo != null)
            {
                // Scales the model by 1.3 only when the hero's third skill has this exact gid and
                // a level other than -1. A missing hero leaves the scale unchanged.
                if (heroInfo.skill3Gid == 40000223 && heroInfo.skill3Level != -1)
                {
                    go.transform.localScale = Vector3.one * 1.3f;
                }
            }
        }

        /// <summary>
        /// True from the moment RandomActing pauses a state until ResumeState runs. Update polls
        /// it.
        /// </summary>
        bool paused;


        void Update()
        {
            // The one-shot has finished, so control goes back to the paused state.
            if (paused && !animationComp.IsPlaying)
            {
                ResumeState();
            }
        }

        public bool PlayAnimation(string animation)
        {
            return animationComp.CrossFadeAnimation(animation, false, 0.2f);
        }

        bool PlayAnimationOnce(string animation)
        {
            return animationComp.CrossFadeAnimationOnce(animation);
        }

        /// <summary>
        /// Does nothing unless the current state is one of the two pausable avatar states. Other
        /// states are left running with no animation.
        /// </summary>
        public void RandomActing()
        {
            LogicObjState currentState = Owner.LogicObjStateMgr.currentState;
            if (currentState is AvatarIdleState)
            {
                ((AvatarIdleState)currentState).Pause();
                paused = true;
            }
            else if(currentState is AvatarFollowBuildingState)
            {
                ((AvatarFollowBuildingState)currentState).Pause();
                paused = true;
            }

            if (!paused)
            {
                return;
            }
            bool success = false;
            if (paused)
            {
                if (warriorType == 0)
                {
                    success = PlayAnimationOnce("play");
                }
                else
                {                    
                    int t = UnityEngine.Random.Range(0, 3);
                    switch (t)
                    {
                        case 0: success = PlayAnimationOnce("play"); break;
                        case 1: success = PlayAnimationOnce("hurt"); break;
                        case 2: success = PlayAnimationOnce("skill"); break;
                        case 3:
                            success = PlaySkill();
                            break;
                    }
                    // Plays the hero's sound for every non-zero type, whether or not the clip
                    // started.
                    GameLogicUtil.PlayHeroSound(warriorType, -1, true);                    
                }

                // Resuming at once on failure keeps the state from staying paused, since Update
                // would otherwise wait on an animation that never started.
                if (!success)
                {
                    ResumeState();
                }
                else
                {
                    UnityEngine.Object effect = App.ResourceMgr.LoadRes("fxs008");
                    GameObject effectGO = GameObject.Instantiate(effect) as GameObject;
                    effectGO.transform.position = this.transform.position;
                }
            }
        }

        /// <summary>
        /// Launches the first spell in the warrior's configured list whose config is tap-to-launch.
        /// It returns false if the list is null, empty or has no such spell.
        /// </summary>
        bool PlaySkill()
        {
            LBE.Configs.WarriorConfig warriorConfig = LBE.Configs.ConfigsManager.Instance.GetWarriorConfig(warriorType, 0);
            int[] spellIds = warriorConfig.allSpellIds;
            if (spellIds != null)
            {
                var idLength = spellIds.Length;
                if (idLength > 0)
                {
                    for (int i = 0; i < idLength; i++)
                    {
                        var id = spellIds[i];
                        if (LBE.Configs.ConfigsManager.Instance.GetSpellConfig(id, 0).IsTapToLaunch)
                        {
                            // The skill is aimed at a point 10 units straight ahead of the avatar.
                            var playerPos = Owner.Go.transform.position + Owner.Go.transform.forward * 10;
                            animationComp.LaunchSkill(0, id, 0, playerPos);
                            return true;
                        }  
                    }
                }                
            }

            return false;
        }

        void ResumeState()
        {
            LogicObjState currentState = Owner.LogicObjStateMgr.currentState;
            if (currentState is AvatarIdleState)
            {
                ((AvatarIdleState)currentState).Resume();
            }
            else if (currentState is AvatarFollowBuildingState)
            {
                ((AvatarFollowBuildingState)currentState).Resume();
            }
            // Cleared even when the current state is neither avatar type, so Update stops polling
            // either way.
            paused = false;
        }
    }
}
