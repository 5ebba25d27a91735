/*
 * Drives the Unity Animator on the owner's loaded resource by named states. Most playback goes
 * through CrossFadeAnimation, which records the state in currentAnimation and skips a request for
 * the state already recorded. HaveAnimation decides whether a name exists by probing a bool
 * parameter of the same name, so a state without that parameter is treated as missing. A second
 * animation can be queued; Update plays it once the first has finished. LaunchSkill reads skill
 * config to pick animations and then fires effects through the EffectComp passed to Initiate,
 * which must be called before any skill is launched.
 */
using System;
using UnityEngine;
using LBE;
using LBE.Utils;
using Assets.Scripts.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class AnimationComp : LogicObjComp
    {
        /// <summary>
        /// Several names share one Animator state: wait and faint play "idle", and win and rush
        /// both play "play".
        /// </summary>
        public const string idleAnimation = "idle";
        public const string waitAnimation = "idle";
        public const string moveAnimation = "walk";
        public const string faintAnimation = "idle";
        public const string hurtAnimation = "hurt";
        public const string heavyhurtAnimation = "heavyhurt";
        public const string dyingAnimation = "dead";
        public const string spellAnimation = "skill";
        public const string winAnimation = "play";
        public const string rushAnimation = "play";
        public const string flyAnimation = "fly";
        /// <summary>
        /// Passed to Animator.CrossFade, which treats its duration as a fraction of the state's
        /// length, not as seconds.
        /// </summary>
        private const float crossFadeTime = 0.2f;
        private Animator animator;
        private float walkSpeedScale = 1.0f;
        private float timer;
        public string currentAnimation = string.Empty;
        private EffectComp effectComp;
        private bool dead;
        private float stateSpeed = 1.0f;
        /// <summary>
        /// Loops over this list stop at Count, not at the length of Items.
        /// </summary>
        private CompactArray<AnimationState> runningStates = new CompactArray<AnimationState>();
        private AnimationState hurtState;
        /// <summary>
        /// Holds a single queued name; queuing again overwrites the one before.
        /// </summary>
        private bool haveQueuedAnimation;
        private string queuedAnimationName = string.Empty;

        public AnimationComp()
        {
        }

        public override int ID
        {
            get { return LogicObjCompID.COMPID_ANIMATION; }
        }

        public bool IsPlaying 
        {
            get
            {
                // True only for a one-shot state on layer 0 that has not yet finished. A looping
                // state always reads as not playing.
                if (animator != null
                    && !animator.GetCurrentAnimatorStateInfo(0).loop
                    && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        public bool IsDeadPlayOver
        {
            get
            {
                // The death pose can be either "dead" or "fly". Completion means layer 0's
                // normalized time has passed 1.
                if (animator != null && (animator.GetCurrentAnimatorStateInfo(0).IsName(dyingAnimation) || animator.GetCurrentAnimatorStateInfo(0).IsName(flyAnimation)))
                {
                    return animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1;
                }
                return false;
            }
        }

        public void ForcePlayDead()
        {
            if (animator == null)
            {
                return;
            }
            // Does nothing if layer 0 is already in the dead or fly state. The state is switched
            // at once with no crossfade.
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName(AnimationComp.dyingAnimation))
            {
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName(AnimationComp.flyAnimation))
                {
                    // A unit whose last recorded animation was fly keeps flying as its death. Any
                    // other unit plays dead.
                    if (currentAnimation.Equals(AnimationComp.flyAnimation))
                    {
                        animator.Play(AnimationComp.flyAnimation);
                    }
                    else
                    {
                        animator.Play(AnimationComp.dyingAnimation);
                    }
                }
            }
        }

        public void Initiate(EffectComp effectComp, float walkSpeedScale = 1.0f)
        {
            this.effectComp = effectComp;
            this.walkSpeedScale = walkSpeedScale;
        }

        public void Shake(int shakeCount)
        {
            // Needs a second layer to hold the hurt blend. It is skipped while layer 0 is already
            // in the full hurt state.
            if(animator != null && animator.layerCount > 1)
            {
                if(!animator.GetCurrentAnimatorStateInfo(0).IsName(hurtAnimation))
                {
                    // The trigger is set only while layer 1 is idle in "empty", so repeated hits
                    // during one blend do not stack triggers.
                    if (animator.GetCurrentAnimatorStateInfo(1).IsName("empty"))
                    {
                        animator.SetTrigger("hurtblend");
                    }
                }
            }
        }

        public void UpdateSpeed(float stateSpeed)
        {
            // This writes the Animator's speed directly. The stateSpeed field, which SetSpeed
            // uses, is left unchanged.
            this.animator.speed = stateSpeed;
        }

        private void SetSpeed(AnimationState state)
        {
            // Only the walk state is scaled. For example, stateSpeed 1 with walkSpeedScale 1.5
            // gives walk 1.5 and every other state 1.
            state.speed = state.name == AnimationComp.moveAnimation ? stateSpeed * walkSpeedScale : stateSpeed;
        }

        private void Update()
        {
            if (dead)
            {
                return;
            }

            if (haveQueuedAnimation)
            {
                // Normalized time passes 1 once the current state has played one full cycle,
                // whether or not it loops. The queued state then plays without replay.
                if(animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
                {
                    CrossFadeAnimation(queuedAnimationName, false, crossFadeTime);
                    haveQueuedAnimation = false;
                }
            }
        }

        private void LateUpdate()
        {
            if (dead)
            {
                return;
            }
        }

        /// <summary>
        /// Falls back to idle when no state in runningStates is enabled.
        /// </summary>
        private void MakeSomethingAnimating()
        {
            bool found = false;
            int count = runningStates.Count;
            AnimationState[] states = runningStates.Items;
            for(int i = 0; i < count; ++i)
            {
                if (states[i].enabled)
                {
                    found = true;
                    break;
                }
            }
            if(!found)
            {
                PlayAnimation(AnimationComp.idleAnimation);
            }
        }

        public void LaunchSkill(int attackId, int spellType, int spellLevel, Vector3 attackPos)
        {
            // Throws a NullReferenceException if Initiate has not set effectComp, because effects
            // are fired after the animation starts.
            var config = App.Game.ConfigureMgr.GetSkillConf(spellType);

            if (config.animations.Count > 0)
            {
                string first, second;
                // Only the first config entry is checked for a comma pair. For example,
                // "cast,channel" plays cast and then loops channel.
                string[] arr = config.animations[0].Split(',');

                if (arr.Length > 1)
                {
                    first = arr[0];
                    second = arr[1];
                    PlayDoubleAnimationWithSecoundLooped(first, second);
                }
                else
                {
                    // With no comma in the first entry, the animation is taken from the entry at
                    // index attackId, not from the first entry.
                    CrossFadeAnimation(config.animations[attackId], true, crossFadeTime);
                }
            }
            else
            {
                // A skill with no configured animations falls back to "skill" and restarts it even
                // if it is already playing.
                CrossFadeAnimation(spellAnimation, true, crossFadeTime);
            }

            effectComp.LaunchStartEffects(spellType);

            // The end effect is created only for skills that have a nonzero attack delay.
            if (config.attackDelay != 0)
            {
                effectComp.CreateAttackDoTimeEndEffect(attackPos, spellType, spellLevel);
            }

            if (config.shakeCamera)
            {
                effectComp.LaunchCameraShake(spellType);
            }
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);

            animator = go.GetComponent<Animator>();
            // The random start offset keeps units from animating in step. This call does not set
            // currentAnimation, so the first CrossFadeAnimation("idle") is not skipped as a
            // repeat.
            animator.CrossFade(idleAnimation, crossFadeTime, 0, UnityEngine.Random.Range(0.0f, 1.0f));
        }

        public float GetAnimationDuration()
        {
            if (currentAnimation != null)
            {
                // Returns the length of the state layer 0 is in right now, which may differ from
                // currentAnimation during a crossfade.
                return animator.GetCurrentAnimatorStateInfo(0).length;
            }
            return 0;
        }

        public bool HaveAnimation(string aniName)
        {
            if (animator == null)
            {
                return false;
            }
            // Existence is tested by setting a bool parameter with the state's name. A name with
            // no such parameter reads back false. A found parameter is reset to false, so the
            // probe leaves nothing set.
            animator.SetBool(aniName,true);
            if(animator.GetBool(aniName))
            {
                animator.SetBool(aniName, false);
                return true;
            }
            return false;
        }

        public bool CrossFadeAnimationOnce(string aniName)
        {
            if(HaveAnimation(aniName))
            {
                CrossFadeAnimation(aniName, false,crossFadeTime);
                return true;
            }
            return false;
        }

        public void PlayAnimation(string aniName)
        {
            if(HaveAnimation(aniName))
                CrossFadeAnimation(aniName, false, crossFadeTime);
        }

		public void PlayAnimationRandomProgress(string aniName)
		{
			if(HaveAnimation(aniName))
			{
                ResetTrigger();
			    // The short 0.02 fade jumps to a random point in the state. The call below then
			    // records the state and, if it was not already current, crossfades again with the
			    // standard fade.
			    animator.CrossFade(aniName, 0.02f, 0, UnityEngine.Random.Range(0.0f, 1.0f));
				CrossFadeAnimation(aniName, false, crossFadeTime);
			}
		}

        public void PlayDoubleAnimationWithSecoundLooped(string first, string second)
        {
            // A null or empty name for either part plays nothing.
            if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
            {
                return;
            }
            if(first.Equals(second))
            {
                CrossFadeAnimation(first, false, crossFadeTime);
                return;
            }
            // If either state is missing, neither is played or queued.
            if (HaveAnimation(first) && HaveAnimation(second))
            {
                CrossFadeAnimation(first, false, crossFadeTime);
                PlayQueuedAnimation(second);
            }
        }

        public void PlayQueuedAnimation(string aniName)
        {
            haveQueuedAnimation = true;
            queuedAnimationName = aniName;
        }

        public bool CrossFadeAnimation(string aniName, bool replayIfTheSame = false, float fadeTime = 0.2f)
        {
            // A repeat request returns true without touching the Animator, unless replayIfTheSame
            // is set.
            if (aniName == currentAnimation)
            {
                if (replayIfTheSame)
                {
                    animator.CrossFade(aniName, crossFadeTime);
                    currentAnimation = aniName;
                }

                return true;
            }
            if (HaveAnimation(aniName))
            {
                animator.CrossFade(aniName, crossFadeTime);
                currentAnimation = aniName;
                return true;
            }

            // A missing fly state falls back to dead. The method still returns false and leaves
            // currentAnimation as it was.
            if(aniName.Equals(AnimationComp.flyAnimation))
            {
                animator.CrossFade(AnimationComp.dyingAnimation, crossFadeTime);
            }

            return false;
        }

        private void ResetTrigger()
        {
            // Clears pending triggers so that one set earlier cannot pull the Animator away from
            // the state just chosen.
            animator.ResetTrigger(idleAnimation);
            animator.ResetTrigger(hurtAnimation);
            animator.ResetTrigger(moveAnimation);
        }

        private void AddRunningState(AnimationState state)
        {
            SetSpeed(state);
            runningStates.Add(state);
            currentAnimation = state.name;

            // The hurt state is set to blend at full weight from its start, so it overlays other
            // running states and does not replace them.
            if (state == hurtState)
            {
                hurtState.blendMode = AnimationBlendMode.Blend;
                hurtState.weight = 1f;
                hurtState.normalizedTime = 0f;
            }
        }

        public void SetDead()
        {
            // Stops Update from starting queued animations. It does not stop the Animator itself.
            dead = true;
        }

        private void ClearRunnings()
        {
            int runningCount = runningStates.Count;

            if (runningCount > 0)
            {
                var states = runningStates.Items;
                for (int i = 0; i < runningCount; ++i)
                {
                    // Speed is set again on each state before the list is emptied.
                    SetSpeed(states[i]);
                }
                runningStates.Clear();
            }
        }
    }
}
