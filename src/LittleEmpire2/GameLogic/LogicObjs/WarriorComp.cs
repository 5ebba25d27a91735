/*
 * Drives the on-screen look of one battle warrior by subscribing to the logic-side LBE.Warrior's
 * events and turning them into animation, effects, sound, HP-bar popups, rotation, scale and
 * material changes. Initiate binds the warrior first. OnResLoaded then caches the sibling
 * animation, effect and HP components, subscribes the listeners, and builds the stone, ice, weak
 * and hit special effects, which all share one material. Each frame, Update copies the logic
 * position plus a hit-back offset onto the transform, advances the pending rotate and scale
 * tweens, sets the animation speed from the warrior state, and runs the death fade that ends by
 * destroying the logic object. OnDestoryInternal unsubscribes the same handlers and releases the
 * material, the special effects and the sheep model.
 */
namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class WarriorComp : LogicObjComp
    {
        private UnityEngine.Transform trans;
        private LittleEmpire2.GameLogic.GameState.Battle3DState battleState;
        private AnimationComp aniComp;
        private EffectComp effectComp;
        private HPComp hpComp;
        private UnityEngine.Material material;
        private UnityEngine.Shader originalShader;
        private UnityEngine.Shader transparentShader;
        /// <summary>
        /// Set by the eDead branch of OnStateChanged; from then on Update runs the death sequence
        /// instead of the special effect.
        /// </summary>
        private bool dead = false;
        /// <summary>
        /// True once the material has been switched to the transparent shader for the death fade;
        /// the eResumeFromFrozen effect switches it back.
        /// </summary>
        private bool isTransparent = false;
        /// <summary>
        /// Starts at 1 when the fade begins and drops by 2 per second, so a warrior fades out in
        /// about half a second.
        /// </summary>
        private float dyingAlpha = 0f;
        /// <summary>
        /// A value below 1 means a rotation tween is running; Update advances it until it reaches
        /// 1.
        /// </summary>
        private float currentRotateProgress = 1;
        private float currentScaleProgress = 1;
        /// <summary>
        /// Tween progress per second, so the default 4 turns a warrior in about 0.25 s.
        /// </summary>
        private float rotateSpeed = 4;
        private float spEffectProcess = 0;
        /// <summary>
        /// Seconds after death before Update destroys the warrior's remaining effects, if the fade
        /// has not already done so.
        /// </summary>
        private float buffRemainTimeAfterDead = 1f; 
        private float buffRemoveTimer = 0f;
        private bool buffRemoved = false;
        /// <summary>
        /// Filled in OnStateChanged when a dead hero's type has no living hero in the army it looks
        /// up; DestoryWarrior unloads the hit and start sounds of each entry.
        /// </summary>
        private System.Collections.Generic.HashSet<int> spellTypesForSoundUnload = new System.Collections.Generic.HashSet<int>();

        public override int ID { get { return LogicObjCompID.COMPID_WARRIOR; } }

        /// <summary>
        /// The special effect now running, one of the four below or null. While the warrior lives,
        /// Update ticks it and clears it once its Update returns true. OnDeltaHp only picks the hit
        /// effect when this is empty or already the hit effect.
        /// </summary>
        private SpecialEffect specialEffect;
        //石化
        private StoneSpecialEffect stoneSpecial;
        //冰冻
        private IceSpecialEffect iceSpecial;
        //虚弱
        private WeakSpecialEffect weakSpecial;
        //受击
        private HitSpecialEffect hitSpecial;

        /// <summary>
        /// From and to values for the scale tween that ScaleWarriorTo starts and Update plays over
        /// one second.
        /// </summary>
        private UnityEngine.Vector3 fromScale;
        private UnityEngine.Vector3 toScale;

        private UnityEngine.Quaternion fromQuater;
        private UnityEngine.Quaternion toQuater;

        /// <summary>
        /// The scale after facing, mirroring and spell enlargement. ScaleWarriorTo multiplies this
        /// value, so a buff of 1.2 and its removal at 1 are both relative to it.
        /// </summary>
        private UnityEngine.Vector3 baseLocalScale;
        private LBE.Warrior warrior;

        private bool fly = true;

        /// <summary>
        /// True while the warrior is shown as the sheep model; OnStateChanged then plays sheep idle
        /// and walk clips instead of the warrior's.
        /// </summary>
        private bool isSheep;
        private UnityEngine.GameObject sheep;
        private UnityEngine.Animation sheepAnimation;

        //后摇逻辑
        private bool bigSpellHurt;
        /// <summary>
        /// Added to the logic X position each fighting frame. While backRate is positive it equals
        /// (1 - backRate) * targetOffsetX, and later it is walked back to zero.
        /// </summary>
        private float offsetX;//击飞偏移
        /// <summary>
        /// Used as the return speed: Update moves offsetX back at 0.15 * 2 = 0.3 units per second.
        /// </summary>
        private const float hitBackDistance = 0.15f;
        private float targetOffsetX;
        /// <summary>
        /// Phase marker for the hit-back in Update. Above 0 it falls by 10 per second while the
        /// offset moves out; from 0 to -0.2 it is a 0.2 s hold; below -0.2 the warrior walks back.
        /// </summary>
        private float backRate;
        /// <summary>
        /// Set on a death fly; Update moves the body by it and damps it while flyTimeLeft is
        /// positive.
        /// </summary>
        private UnityEngine.Vector3 flyVelocity;
        private float flyTimeLeft;

        private int warriorGid;
        /// <summary>
        /// Set for warriors whose config type is 3, so the death fade starts without waiting for
        /// the dead animation to finish.
        /// </summary>
        private bool ignoreAniCheck = false;


        /// <summary>
        /// Returns the first entry of the warrior config's moveActRate, or 1 when there is no
        /// config or the list is empty.
        /// </summary>
        public static float GetWalkSpeedScale(int warriorType)
        {
            var cf = App.Game.ConfigureMgr.GetWarriorConf(warriorType);
            if (cf != null && cf.moveActRate.Count > 0)
            {
                return cf.moveActRate[0];
            }
            return 1;
        }

        /// <summary>
        /// Must run before OnResLoaded, since subscription, facing and scaling all read the bound
        /// warrior. Clearing the set makes it start empty for this warrior.
        /// </summary>
        public void Initiate(LBE.Warrior war)
        {
            warrior = war;
            warriorGid = warrior.Config.type;
            spellTypesForSoundUnload.Clear();
        }

        /// <summary>
        /// Walls only get the HP handler and the effect component's flag handlers.
        /// OnDestoryInternal mirrors this branch exactly, so each subscription has a matching
        /// removal as long as IsWall has not changed.
        /// </summary>
        private void AddListener()
        {
            warrior.OnDeltaHp += OnDeltaHp;
            if (!warrior.IsWall)
            {
                warrior.OnStartAction += OnStartAction;
                warrior.OnAddEffect += OnAddEffect;
                warrior.OnRemoveEffect += OnRemoveEffect;
                warrior.OnFlagOn += OnFlagOn;
                warrior.OnFlagOff += OnFlagOff;
                warrior.OnStateChanged += OnStateChanged;
                warrior.BigSpellFailed += OnBigSpellFailed;
                warrior.OnMiss += OnMiss;
                warrior.SpellInterrupted += this.SpellInterrupted;
            }
            // Uses effectComp, so this must run after OnResLoaded has cached it.
            warrior.OnFlagOn += this.effectComp.OnFlagOn;
            warrior.OnFlagOff += this.effectComp.OnFlagOff;
        }

        /// <summary>
        /// Removes the handlers that AddListener added, using the same wall split, then frees what
        /// OnResLoaded and ChangeToSheep created.
        /// </summary>
        protected override void OnDestoryInternal()
        {
            warrior.OnDeltaHp -= OnDeltaHp;
            if (!warrior.IsWall)
            {
                warrior.OnStartAction -= OnStartAction;
                warrior.OnAddEffect -= OnAddEffect;
                warrior.OnRemoveEffect -= OnRemoveEffect;
                warrior.OnFlagOn -= OnFlagOn;
                warrior.OnFlagOff -= OnFlagOff;
                warrior.OnStateChanged -= OnStateChanged;
                warrior.BigSpellFailed -= OnBigSpellFailed;
                warrior.OnMiss -= OnMiss;
                warrior.SpellInterrupted -= this.SpellInterrupted;
            }
            warrior.OnFlagOn -= this.effectComp.OnFlagOn;
            warrior.OnFlagOff -= this.effectComp.OnFlagOff;

            // Renderer.material hands back a per-renderer material instance, so it is destroyed
            // here with the component.
            if (this.material != null)
            {
                UnityEngine.Object.Destroy(material);
                this.material = null;
            }
            if (this.iceSpecial != null)
            {
                iceSpecial.Clean();
                iceSpecial = null;
            }
            if (this.stoneSpecial != null)
            {
                stoneSpecial.Clean();
                stoneSpecial = null;
            }
            if (this.weakSpecial != null)
            {
                weakSpecial.Clean();
                weakSpecial = null;
            }
            if (this.hitSpecial != null)
            {
                hitSpecial.Clean();
                hitSpecial = null;
            }
            if (this.sheep != null)
            {
                UnityEngine.Object.Destroy(sheep);
                sheep = null;
                sheepAnimation = null;
            }
        }

        /// <summary>
        /// Removes the logic object by its guid, then unloads the sounds gathered for dead heroes.
        /// </summary>
        private void DestoryWarrior()
        {
            App.Game.LogicSceneMgr.DestroyLogicObj(Owner.Guid);
            foreach (int spellType in spellTypesForSoundUnload)
            {
                this.UnloadSpellSound(spellType);
            }
        }

        /// <summary>
        /// Unloads both the hit sound and the start sound that the skill config names, skipping
        /// empty names.
        /// </summary>
        private void UnloadSpellSound(int spellType)
        {
            var spellCfg = App.Game.ConfigureMgr.GetSkillConf(spellType);
            if (!string.IsNullOrEmpty(spellCfg.hitSound))
            {
                App.SoundMgr.UnloadSound(spellCfg.hitSound);
            }
            if (!string.IsNullOrEmpty(spellCfg.starSound))
            {
                App.SoundMgr.UnloadSound(spellCfg.starSound);
            }
        }

        /// <summary>
        /// Order matters: sibling components and the battle state are cached before AddListener,
        /// because the handlers use them. Walls are hidden and return early, so their material and
        /// special effects stay null.
        /// </summary>
        protected override void OnResLoaded(UnityEngine.GameObject go)
        {
            base.OnResLoaded(go);
            this.trans = go.transform;
            aniComp = this.Owner.GetComp(LogicObjCompID.COMPID_ANIMATION) as AnimationComp;
            effectComp = this.Owner.GetComp(LogicObjCompID.COMPID_EFFECT) as EffectComp;
            hpComp = this.Owner.GetComp(LogicObjCompID.COMPID_HP) as HPComp;
            battleState = App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.Battle3DState;
            this.AddListener();
            if (warrior.IsWall)
            {
                go.SetActive(false);
                return;
            }
            // Prefers the skinned mesh; models without one use the first MeshRenderer found.
            UnityEngine.SkinnedMeshRenderer smr = go.GetComponentInChildren<UnityEngine.SkinnedMeshRenderer>();
            if (null == smr)
            {
                // for car
                material = go.GetComponentInChildren<UnityEngine.MeshRenderer>().material;
            }
            else
            {
                material = smr.material;
            }
            // Remembered so that AllFlagsOff and resume-from-frozen can restore the look after the
            // transparent death shader.
            this.originalShader = material.shader;
            this.transparentShader = UnityEngine.Shader.Find("Transparent/Diffuse");
            // All four effects change this same material instance, which is why only one is active
            // at a time through specialEffect.
            stoneSpecial = new StoneSpecialEffect(material);
            iceSpecial = new IceSpecialEffect(material);
            weakSpecial = new WeakSpecialEffect(material);
            hitSpecial = new HitSpecialEffect(material);

            var warriorCfg = App.Game.ConfigureMgr.GetWarriorConf(warrior.Config.type);

            baseLocalScale = this.trans.localScale;

            this.trans.localRotation = UnityEngine.Quaternion.identity;
            // Left-side warriors are turned to face +X and the others to face -X, matching
            // FaceForward's right and left.
            if (this.warrior.IsShowingLeft)
            {
                this.trans.rotation = UnityEngine.Quaternion.Euler(0, 90, 0);
            }
            else
            {
                this.trans.rotation = UnityEngine.Quaternion.Euler(0, -90, 0);
                if (warriorCfg.mirror == 1)
                {
                    // mirror effect
                    float v = this.trans.localScale.y;
                    // Mirrors on X using the Y scale for all axes; a Y scale of 1 gives (-1, 1,
                    // 1).
                    this.trans.localScale = new UnityEngine.Vector3(-v, v, v);
                }
            }

            // Warriors that have the spell 40000223 are drawn 1.3 times larger, so a scale of 1
            // becomes 1.3.
            if (warrior.HasSpell(40000223))
            {
                this.trans.localScale *= 1.3f;
            }

            // Taken after mirroring and enlargement so that later buff scaling keeps both.
            baseLocalScale = this.trans.localScale;
        }

        /// <summary>
        /// Returns at once while the warrior is idling or before OnResLoaded has cached the
        /// animation component.
        /// </summary>
        private void Update()
        {
            if (warrior.IsIdling)
            {
                return;
            }
            if (null == aniComp)
            {
                return;
            }
            // In other battles, Freezing == last warrior died; in observe battle, it means Ctrl-Down
            // So for movement, we need check whether it's in observe mode 
            if (!battleState.IsFreezing)
            {
                // Position and hit-back are only applied while fighting; otherwise only a pending
                // death flight moves the body.
                if (this.warrior.IsFighting)
                {
                    if (this.warrior.IsMoving)
                    {
                        float directionX = this.warrior.WorldMovingDirectionX;
                        float directionZ = this.warrior.WorldMovingDirectionZ;
                        // A zero direction is skipped because LookRotation needs a non-zero
                        // vector.
                        if (directionX != 0 || directionZ != 0)
                        {
                            this.RotateTo(new UnityEngine.Vector3(directionX, 0, directionZ), 6f);
                        }
                    }
                    // Y is forced to 0, so the model always stands on the ground plane.
                    this.trans.position = new UnityEngine.Vector3(warrior.WorldX + offsetX, 0, warrior.WorldZ);

                    // Outward phase: backRate falls to 0 in 0.1 s. For example, backRate 1 after
                    // 0.05 s becomes 0.5, so offsetX is half of targetOffsetX.
                    if (backRate > 0)
                    {
                        backRate -= UnityEngine.Time.deltaTime / 0.1f;
                        if (backRate <= 0)
                        {
                            backRate = 0;
                        }

                        offsetX = (1 - backRate) * targetOffsetX;
                    }
                    else if (backRate > -0.2f)
                    {
                        backRate -= UnityEngine.Time.deltaTime;
                    }
                    else if (offsetX != 0)
                    {
                        bool toIdle = false;

                        // A standing warrior in idle that is not stoned, not fainted and not
                        // time-stopped switches to walk and faces forward for the return. toIdle
                        // remembers to go back to idle afterwards.
                        if (warrior.WarriorState == LBE.Warrior.State.eStanding)
                        {
                            if (this.aniComp.currentAnimation == "idle" && specialEffect != stoneSpecial && (warrior.StateTimeScale > 0) && !warrior.IsFaint)
                            {
                                aniComp.CrossFadeAnimation("walk", false, 0.2f);
                                FaceForward();
                            }
                            toIdle = true;
                        }

                        // The offset only shrinks while walk is playing, so a stoned or fainted
                        // warrior keeps its offset until it can walk.
                        if (aniComp.currentAnimation == "walk")
                        {
                            var tmp = offsetX;
                            // Left-side warriors move +X and the others -X. For example, offsetX
                            // -0.1 on a left-side warrior reaches 0 after about a third of a
                            // second.
                            var rate = warrior.IsShowingLeft ? hitBackDistance : -hitBackDistance;
                            offsetX += rate * UnityEngine.Time.deltaTime * 2;

                            // A sign change or zero means the warrior has reached or passed home,
                            // so it snaps to 0 rather than overshoot.
                            if (tmp * offsetX <= 0)
                            {
                                offsetX = 0;

                                if (toIdle)
                                {
                                    aniComp.CrossFadeAnimation("idle", false, 0.2f);
                                }
                            }
                        }
                    }
                }
                else if (flyTimeLeft > 0)
                {
                    flyTimeLeft -= UnityEngine.Time.deltaTime;
                    trans.position += flyVelocity * UnityEngine.Time.deltaTime;
                    // Damps the flight speed each frame; at a 0.02 s frame the speed is multiplied
                    // by 0.96.
                    flyVelocity *= 1 - UnityEngine.Time.deltaTime * 2;
                }
            }

            // 动画播放速度           
            switch (this.warrior.WarriorState)
            {
                // Animation speed by state: full at the battle's end, 0 when frozen, 0 for the
                // dead while the battle freezes, and otherwise the state time scale, or 0 while
                // stoned.
                case LBE.Warrior.State.eSuccess:
                case LBE.Warrior.State.eFail:
                    {
                        aniComp.UpdateSpeed(1);
                        break;
                    }
                case LBE.Warrior.State.eFrozen:
                    {
                        aniComp.UpdateSpeed(0);
                        break;
                    }
                case LBE.Warrior.State.eDead:
                    aniComp.UpdateSpeed(this.battleState.IsFreezing ? 0 : 1);
                    break;
                default:
                    {
                        if (this.specialEffect == this.stoneSpecial)
                        {
                            aniComp.UpdateSpeed(0);
                        }
                        else
                        {
                            aniComp.UpdateSpeed(warrior.StateTimeScale);
                        }
                        break;
                    }
            }

            if (currentRotateProgress < 1)
            {
                // The progress is increased inside the Slerp argument. Unity's Slerp clamps t at
                // 1, so the last frame lands exactly on the target.
                trans.rotation = UnityEngine.Quaternion.Slerp(this.fromQuater, this.toQuater, currentRotateProgress += rotateSpeed * UnityEngine.Time.deltaTime);
            }
            if (currentScaleProgress < 1)
            {
                // The scale tween advances at 1 per second, so it takes one second.
                trans.localScale = UnityEngine.Vector3.Slerp(this.fromScale, this.toScale, currentScaleProgress += UnityEngine.Time.deltaTime);
            }
            if (dead)
            {
                // Stage one: keep forcing the dead clip until it ends, or skip the wait for type 3
                // warriors, then hide the HP bar, switch to the transparent shader and start the
                // fade at alpha 1.
                if (!this.isTransparent)
                {
                    aniComp.ForcePlayDead();
                    if (this.ignoreAniCheck || aniComp.IsDeadPlayOver)
                    {
                        if (hpComp != null)
                        {
                            hpComp.HideHPProgressBarImmediately();
                        }
                        this.material.shader = this.transparentShader;
                        this.isTransparent = true;
                        this.dyingAlpha = 1;
                        this.effectComp.DestroyAllEffectEffects();
                    }
                }
                else
                {
                    // Stage two: alpha goes from 1 to 0 in 0.5 s; the first frame below 0 destroys
                    // the warrior.
                    this.dyingAlpha -= UnityEngine.Time.deltaTime * 2;
                    if (dyingAlpha >= 0)
                    {
                        this.material.color = new UnityEngine.Color(1, 1, 1, dyingAlpha);
                    }
                    else
                    {
                        DestoryWarrior();
                    }
                }

                // Runs alongside both stages: one second after death the effects are destroyed,
                // even if the dead clip is still playing.
                if (!this.buffRemoved)
                {
                    this.buffRemoveTimer += UnityEngine.Time.deltaTime;
                    if (this.buffRemoveTimer > this.buffRemainTimeAfterDead) // buff remain time after dead
                    {
                        // destroy effect and buff
                        this.effectComp.DestroyAllEffectEffects();
                        this.buffRemoved = true;
                    }
                }
            }
            else
            {
                if (null != specialEffect)
                {
                    // A special effect's Update returning true means it has finished, so the slot
                    // is freed for the next one.
                    if (specialEffect.Update())
                    {
                        specialEffect = null;
                    }
                }
            }
        }

        #region listener

        /// <summary>
        /// Only weapon actions matter, and nothing is shown while the battle is being skipped. A
        /// pooled weapon visual is fetched only for actions with a non-zero duration, but skill
        /// linking is checked for every weapon action.
        /// </summary>
        private void OnStartAction(LBE.Actions.WarAction action)
        {
            if (action is LBE.Actions.WeaponAction)
            {
                if (global::LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle)
                {
                    return;
                }
                if (action.Duration != 0)
                {
                    Assets.Scripts.GameLogic.LogicObjs.Weapon.WeaponsPool.Instance.Fetch(action as LBE.Actions.WeaponAction);
                }

                LogicObjFactory.CheckSkillLinking(action as LBE.Actions.WeaponAction);
            }
        }

        public void OnMiss(LBE.Warrior self, LBE.Actions.Bullet bullet)
        {
            if (null != this.hpComp)
            {
                this.hpComp.ShowMiss();
            }
        }

        /// <summary>
        /// An interrupted spell cancels both its delayed and its already launched start effects.
        /// </summary>
        private void SpellInterrupted(int spellType)
        {
            this.CancelStartEffects();
        }

        /// <summary>
        /// Ignored while skipping and for walls. Heroes show the flag's buff text, then
        /// effectSpecialShow picks the look: 2, 3 and 4 start the stone, ice and weak effects, 5
        /// grows the warrior to 1.2 of its base scale, 6 turns it into a sheep, 7 prepares skill
        /// linking, and other values show nothing.
        /// </summary>
        private void OnFlagOn(int flag)
        {
            if (global::LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle)
            {
                return;
            }
            if (this.warrior.IsWall)
            {
                return;
            }
            var flagCfg = App.Game.ConfigureMgr.GetFlagEffectConf(flag);
            if (flagCfg == null)
            {
                return;
            }
            if ((!string.IsNullOrEmpty(flagCfg.showStringID)) && this.warrior.IsHero)
            {
                hpComp.ShowBuff(MultilanguageMgr.GetMutiText(flagCfg.showStringID));
            }

            switch (flagCfg.effectSpecialShow)
            {
                case 2:
                    {
                        this.specialEffect = this.stoneSpecial;
                        specialEffect.FlagOn();
                        break;
                    }
                case 3:
                    {
                        this.specialEffect = this.iceSpecial;
                        specialEffect.FlagOn();
                        break;
                    }
                case 4:
                    {
                        this.specialEffect = this.weakSpecial;
                        specialEffect.FlagOn();
                        break;
                    }
                case 5:
                    {
                        this.ScaleWarriorTo(1.2f);
                        break;
                    }
                case 6:
                    {
                        this.ChangeToSheep();
                        break;
                    }
                case 7:
                    {
                        this.effectComp.PrepareSkillLinking(flagCfg.specialSkillGid);
                        break;
                    }
            }
        }

        /// <summary>
        /// Unlike OnFlagOn, this is not skipped during battle skipping, so looks are still removed.
        /// Codes 2 to 4 end whichever special effect is current, not one chosen by the flag.
        /// </summary>
        private void OnFlagOff(int flag)
        {
            if (this.warrior.IsWall)
            {
                return;
            }
            var flagCfg = App.Game.ConfigureMgr.GetFlagEffectConf(flag);
            if (flagCfg == null)
            {
                return;
            }
            switch (flagCfg.effectSpecialShow)
            {
                case 2:
                case 3:
                case 4:
                    {
                        if (null != this.specialEffect)
                        {
                            this.specialEffect.FlagOff();
                        }
                        break;
                    }
                case 5:
                    {
                        this.ScaleWarriorTo(1);
                        break;
                    }
                case 6:
                    {
                        this.BackFromSheep();
                        break;
                    }
                case 7:
                    {
                        this.effectComp.CloseSkillLinking(flagCfg.specialSkillGid);
                        break;
                    }
            }
        }

        /// <summary>
        /// Ignored for walls and while skipping.
        /// </summary>
        private void OnAddEffect(int spellType, LBE.AbilityType effectType, float value)
        {
            if (this.warrior.IsWall)
            {
                return;
            }

            if (LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle)
            {
                return;
            }
            // Resuming from frozen restores the shader if the death fade had made it transparent,
            // cancels start effects, and plays hurt followed by a looping idle.
            if (effectType == LBE.AbilityType.eResumeFromFrozen)
            {
                if (isTransparent)
                {
                    material.shader = originalShader;
                    isTransparent = false;
                }
                this.CancelStartEffects();
                this.aniComp.PlayDoubleAnimationWithSecoundLooped("hurt", "idle");
            }

            // Only heroes show these popups, and only for a non-zero value of the listed types.
            if (this.warrior.IsHero && value != 0)
            {
                switch (effectType)
                {
                    case LBE.AbilityType.eDamageHp:
                    case LBE.AbilityType.eDamageHp2:
                    case LBE.AbilityType.eDamageHp3:
                    case LBE.AbilityType.eDamageHp4:
                    case LBE.AbilityType.eDamageHp5:
                    case LBE.AbilityType.eDamageHpByBlood:
                    case LBE.AbilityType.eDamageDef:
                    case LBE.AbilityType.eDamageDef2:
                    case LBE.AbilityType.eDamageDef3:
                    case LBE.AbilityType.eAddAtk:
                    case LBE.AbilityType.eReduceAtk:
                    case LBE.AbilityType.eAddCriRate:
                    {
                        hpComp.ShowAddEffect(effectType, value);
                        break;
                    }
                    default:
                        break;
                }

            }
        }

        private void OnRemoveEffect(LBE.AbilityType effectType)
        {

        }

        /// <summary>
        /// Safe to call before OnResLoaded, since it does nothing without the effect component.
        /// </summary>
        private void CancelStartEffects()
        {
            if (null != this.effectComp)
            {
                this.effectComp.TryCancelDelayEffects();
                this.effectComp.TryCancelLaunchedStartEffects();
            }
        }

        /// <summary>
        /// Ignored while skipping, for spell type 0, and once the warrior is dead.
        /// </summary>
        private void OnDeltaHp(LBE.Warrior source, int spellType, float delta, LBE.DamageType damageType)
        {
            if (global::LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle || this.warrior == null)
            {
                return;
            }
            if ((spellType != 0 && !this.warrior.IsDead))
            {
                bool isHeal = (delta > 0);
                bool toDead = false;
                // Reset on every hit, so only the latest hit decides whether a death uses the fly
                // animation in OnStateChanged.
                this.bigSpellHurt = false;

                if (delta < 0 && source != null)
                {
                    if (!this.warrior.IsDead && this.bigSpellHurt == false)
                    {
                        // A hit counts as big when the attacker is casting a spell or the damage
                        // is critical.
                        if (source.IsSpelling || damageType == LBE.DamageType.eCritical)
                        {
                            this.bigSpellHurt = true;
                        }
                    }

                    // Critical damage or HP at or below 0 selects the fallback death-hit effect
                    // below when the spell has no hit effect.
                    toDead = damageType == LBE.DamageType.eCritical || warrior.CurrentHp <= 0;

                    if (aniComp != null)
                    {
                        // Every damaging hit with a known source shakes the model.
                        aniComp.Shake(1);
                    }
                }

                var spellCfg = App.Game.ConfigureMgr.GetSkillConf(spellType);
                if (spellCfg != null)
                {
                    // show hit special effect
                    if (spellCfg.spellType != 0 && this.hitSpecial != null && (this.specialEffect == null || this.specialEffect == this.hitSpecial))
                    {
                        this.specialEffect = this.hitSpecial;
                        specialEffect.FlagOn();
                    }
                    string effect = isHeal ? spellCfg.healEffect : spellCfg.hitEffect;
                    if (!string.IsNullOrEmpty(effect))
                    {
                        // Spell 40000010 passes 2 as the mode argument; every other spell passes 0
                        // for left-side warriors and 1 otherwise.
                        if (spellCfg.gid == 40000010)
                        {
                            this.effectComp.AddBeAttackedEffect(effect, spellCfg.hitBone, 2, spellCfg.hitEffectOffset);
                        }
                        else
                        {
                            this.effectComp.AddBeAttackedEffect(effect, spellCfg.hitBone, warrior.IsShowingLeft ? 0 : 1, spellCfg.hitEffectOffset);
                        }
                    }
                    else if (!isHeal)
                    {
                        // Hits on a wall read source.WorldZ, so the wall effect needs a source.
                        if (warrior.IsWall)
                        {
                            // 播放城门被攻击特效, effect="shoujiceshi_melee"
                            if (source != null)
                            {
                                App.Game.LogicSceneMgr.SpawnBattlePrefab("shoujiceshi_melee", new UnityEngine.Vector3(this.trans.position.x, 0.5f, source.WorldZ), 1);
                            }

                        }
                        else if (toDead)
                        {
                            this.effectComp.AddBeAttackedEffect("shoujiceshi_melee", spellCfg.hitBone, 2, spellCfg.hitEffectOffset);
                        }
                    }

                    if (!isHeal)
                    {
                        //所有hero攻击产生的声音都是响亮的
                        bool isHero =  source != null && source.IsHero;

                        float vol = isHero  ? 1f : 0.4f;

                        // Wall hits always play the door sound and show the skip control, even
                        // when the spell has its own hit sound.
                        if (warrior.IsWall)
                        {
                            App.SoundMgr.Play("atkdoor", false, vol, false);
                            var battle = App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.Battle3DState;
                            battle.ShowSkip();
                        }
                        else if (!string.IsNullOrEmpty(spellCfg.hitSound))
                        {
                            App.SoundMgr.Play(spellCfg.hitSound, false, vol, false);
                        }
                    }
                }
            }
        }

        private void OnBigSpellFailed(int spellType, int failType)
        {
        }

        /// <summary>
        /// Ignored until resources are loaded and outside the fighting and result battle states.
        /// </summary>
        private void OnStateChanged(LBE.Warrior.State newState, LBE.Warrior.State oldState)
        {
            if (!this.resLoaded)
            {
                return;
            }
            switch (GameLogic.GameState.Battle3DState.eState)
            {
                case LittleEmpire2.GameLogic.GameState.Battle3DState.EBattle3DRunningState.eFighting:
                case LittleEmpire2.GameLogic.GameState.Battle3DState.EBattle3DRunningState.eResult:
                    break;
                default:
                    return;
            }

            // Any state except attacking makes the model visible again.
            if (newState != LBE.Warrior.State.eAttacking && !OwnerGo.activeSelf)
            {
                OwnerGo.SetActive(true);
            }

            switch (newState)
            {
                case LBE.Warrior.State.eIdling: //动作状态改变优先级高于特效
                    {
                        aniComp.CrossFadeAnimation("idle", false, 0.2f);
                        break;
                    }
                case LBE.Warrior.State.eStanding:
                    {
                        if (LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle)
                        {
                            break;
                        }
                        if (isSheep)
                        {
                            this.PlaySheepIdle();
                        }
                        else if (!newState.Equals(oldState))
                        {
                            aniComp.CrossFadeAnimation("idle", false, 0.2f);
                        }
                        break;
                    }
                case LBE.Warrior.State.eWalking:
                    {
                        if (LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle)
                        {
                            break;
                        }
                        if (isSheep)
                        {
                            this.PlaySheepWalk();
                        }
                        else
                        {
                            // Walk is restarted on a state change or when another clip, such as
                            // hurt, has replaced it.
                            if (!newState.Equals(oldState) || !"walk".Equals(aniComp.currentAnimation))
                            {
                                aniComp.CrossFadeAnimation("walk", false, 0.2f);
                            }
                        }
                        break;
                    }
                case LBE.Warrior.State.eCharging:
                    {
                        if (LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle)
                        {
                            break;
                        }
                        // A non-zero spell kind launches the skill already at charging. Otherwise
                        // the attack clip is picked by AttackId and falls back to the first: with
                        // 2 clips, AttackId 2 plays animations[0].
                        if (this.warrior.CurrentSpell.config.kind != 0) //打蓄力
                        {
                            this.LaunchSkill();
                        }
                        else
                        {
                            var skillCfg = App.Game.ConfigureMgr.GetSkillConf(warrior.CurrentSpellType);
                            //播放攻击动作
                            if (skillCfg.animations.Count > 0)
                            {
                                string animationName = warrior.CurrentSpell.AttackId >= skillCfg.animations.Count ?
                                    skillCfg.animations[0] : skillCfg.animations[warrior.CurrentSpell.AttackId];
                                aniComp.CrossFadeAnimation(animationName, true, 0.2f);
                            }

                            //播放指定动作特效
                            effectComp.LaunchNormalAttackStartEffects(warrior.CurrentSpellType, warrior.CurrentSpell.AttackId);

                            //转向对方
                            if (this.warrior.FirstTraceTarget != null)
                            {
                                if (this.warrior.FirstTraceTarget.IsWall)
                                {
                                    FaceForward();
                                }
                                else
                                {
                                    FaceTarget();
                                }
                            }
                        }
                        break;
                    }
                case LBE.Warrior.State.eAttacking: //发动攻击
                    {
                        if (LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle)
                        {
                            break;
                        }
                        // A left-side attacker starting while the battle manager freezes is added
                        // to the freezing layer for the attack's do time.
                        if (warrior.IsShowingLeft)
                        {
                            if (warrior.BattleManager.IsFreezing)
                            {
                                LittleEmpire2.GameLogic.Camera.BattleObserveCamAI.AddToFreezingLayer(this.Owner, warrior.CurrentSpell.AttackDoTime);
                            }
                        }
                        // The charge's start effects are cancelled before the attack launches its
                        // own.
                        if (oldState == LBE.Warrior.State.eCharging)
                        {
                            this.effectComp.TryCancelLaunchedStartEffects();
                        }
                        this.LaunchSkill();
                        break;
                    }
                case LBE.Warrior.State.eWaiting:
                case LBE.Warrior.State.eMoving:
                    {
                        if (LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle)
                        {
                            break;
                        }
                        this.effectComp.TryCancelDelayEffects();
                        this.effectComp.TryCancelLaunchedStartEffects();
                        break;
                    }
                case LBE.Warrior.State.eDead:
                    {
                        // A repeated dead event is ignored, so the death sequence runs only once.
                        if (newState.Equals(oldState))
                        {
                            break;
                        }

                        // A dead hero's spell sounds are queued for unloading when the army it
                        // looks up has no living hero of the same type.
                        if (warrior.IsHero)
                        {
                            LBE.BattleManager battle = (App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.Battle3DState).GetBattleManager();
                            if (battle != null)
                            {
                                LBE.Army army = warrior.IsShowingLeft ? battle.RightArmy : battle.LeftArmy;
                                LBE.Hero hero = army.GetHero(warrior.Config.type);
                                if (hero == null || hero.IsDead)
                                {
                                    // no hero
                                    // need unload sound
                                    LBE.Configs.SpellConfig[] spells = warrior.WarriorInfo.GetSpells();
                                    foreach (LBE.Configs.SpellConfig spell in spells)
                                    {
                                        spellTypesForSoundUnload.Add(spell.type);
                                    }
                                }
                            }
                        }

                        //复位开始执行的动作
                        this.AllFlagsOff();
                        this.effectComp.TryCancelLaunchedStartEffects();
                        var shadow = Owner.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
                        if (null != shadow)
                        {
                            shadow.HideShadow();
                        }

                        // When skipping, the warrior is destroyed at once with no death animation
                        // or fade.
                        if (LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle)
                        {
                            this.DestoryWarrior();
                            if (hpComp != null)
                            {
                                hpComp.HideHPProgressBarImmediately();
                            }
                        }
                        else
                        {
                            this.effectComp.CreateDeadEffect(warrior.Type);
                            if (hpComp != null)
                            {
                                hpComp.HideHPProgressBarImmediately();
                            }
                            HideInTime ht = OwnerGo.GetComponent<HideInTime>();
                            if (null != ht)
                            {
                                ht.enabled = false;
                                UnityEngine.Object.Destroy(ht);
                            }
                            // Starts Update's death sequence and the one-second effect timer.
                            this.dead = true;
                            this.buffRemoved = false;
                            this.buffRemoveTimer = 0;
                            aniComp.SetDead();
                            bool hasFly = false;

                            var warriorConfig = App.Game.ConfigureMgr.GetWarriorConf(warrior.WarriorInfo.Config.type);

                            // The fly clip is tried only after a big hit and not for type 3
                            // warriors. The hit-back offset is cleared so it does not add to the
                            // flight.
                            if (this.bigSpellHurt && warriorConfig.type != 3)
                            {
                                this.backRate = 0;
                                this.offsetX = 0;

                                hasFly = aniComp.CrossFadeAnimation("fly", false, 0.2f);
                            }

                            if (warriorConfig.type == 3)
                            {
                                ignoreAniCheck = true;
                            }

                            // CrossFadeAnimation's result tells whether the fly clip played; if it
                            // did not, the normal dead clip is used.
                            if (!hasFly)
                            {
                                aniComp.CrossFadeAnimation("dead", false, 0.2f);
                            }
                            else
                            {
                                // The body flies away from its side for the clip's length at a
                                // random speed of 2.5 to 4.5. Its Z speed is random within 3 and
                                // pulled toward Z 0: at WorldZ 2 it lies between -4.6 and 1.4.
                                float time = aniComp.GetAnimationDuration();
                                float flyForce = UnityEngine.Random.Range(2.5f, 4.5f);
                                float zSpeed = UnityEngine.Random.Range(-3f, 3f) - warrior.WorldZ * 0.8f;
                                flyVelocity = new UnityEngine.Vector3(warrior.IsShowingLeft ? -flyForce : flyForce, 0, zSpeed);
                                this.flyTimeLeft = time;
                            }
                        }

                        break;
                    }
                case LBE.Warrior.State.eSuccess:
                    {
                        // Only the last battle plays the victory clip: queued with the win effect,
                        // or cross-faded at once while skipping.
                        this.OnBattleEnd();
                        if (this.battleState.IsLastBattle())
                        {
                            if (LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle)
                            {
                                this.aniComp.CrossFadeAnimation("play", false, 0.2f);
                            }
                            else
                            {
                                this.aniComp.PlayQueuedAnimation("play");
                                this.effectComp.PlayWinEffect();
                            }
                        }
                        else
                        {
                            aniComp.CrossFadeAnimation("idle", false, 0.2f);
                        }
                        if (hpComp != null)
                        {
                            hpComp.HideHPProgressBarImmediately();
                        }
                        break;
                    }
                case LBE.Warrior.State.eFail:
                    {
                        this.OnBattleEnd();
                        aniComp.CrossFadeAnimation("idle", false, 0.2f);
                        if (hpComp != null)
                        {
                            hpComp.HideHPProgressBarImmediately();
                        }
                        break;
                    }
                case LBE.Warrior.State.eBegin:
                    {
                        if (LittleEmpire2.GameLogic.GameState.Battle3DState.IsSkippingBattle)
                        {
                            break;
                        }
                        aniComp.CrossFadeAnimation("play", false, 0.2f);
                        break;
                    }
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Clears all flags, start, delayed and active effects, then makes sure the model is
        /// visible for the result.
        /// </summary>
        private void OnBattleEnd()
        {
            this.AllFlagsOff();
            this.effectComp.TryCancelLaunchedStartEffects();
            this.effectComp.TryCancelDelayEffects();
            this.effectComp.DestroyAllEffectEffects();
            OwnerGo.SetActive(true);
        }

        /// <summary>
        /// Turns to the attack point when the skill allows turning and the point is more than 0.01
        /// away on the ground plane, otherwise faces forward. It then hands the attack to the
        /// animation component, shows the skill name for heroes and plays the start sound at full
        /// volume.
        /// </summary>
        private void LaunchSkill()
        {
            int attackId = this.warrior.CurrentSpell.AttackId;
            int spellType = this.warrior.CurrentSpellType;
            int spellLevel = this.warrior.CurrentSpell.Level;
            var skillCfg =  App.Game.ConfigureMgr.GetSkillConf(spellType);

            UnityEngine.Vector3 targetPosition = new UnityEngine.Vector3(this.warrior.WorldAttackX, 0, this.warrior.WorldAttackZ);
            if (skillCfg.actTurning != 0)
            {
                if (null != this.trans)
                {
                    UnityEngine.Vector3 pos = this.trans.position;
                    pos.y = 0;
                    if (UnityEngine.Vector3.Distance(pos, targetPosition) > 0.01f)
                    {
                        FaceTarget();
                    }
                }
            }
            else
            {
                FaceForward();
            }
            aniComp.LaunchSkill(attackId, spellType, spellLevel, targetPosition);
            if (warrior.IsHero)
            {
                hpComp.ShowSkill(MultilanguageMgr.GetMutiText(skillCfg.nameId));
            }
            if (!string.IsNullOrEmpty(skillCfg.starSound))
            {
                App.SoundMgr.Play(skillCfg.starSound, false, 1f, false);
            }
        }

        /// <summary>
        /// Keeps the current height, so the rotation stays horizontal.
        /// </summary>
        private void FaceTarget()
        {
            if (null != this.trans)
            {
                RotateToFace(new UnityEngine.Vector3((float)this.warrior.WorldAttackX, trans.position.y, (float)this.warrior.WorldAttackZ));
            }
        }

        /// <summary>
        /// Left-side warriors face +X and the others -X, the same as the spawn facing in
        /// OnResLoaded.
        /// </summary>
        private void FaceForward()
        {
            if (this.warrior.IsShowingLeft)
            {
                this.RotateTo(UnityEngine.Vector3.right);
            }
            else
            {
                this.RotateTo(UnityEngine.Vector3.left);
            }
        }

        /// <summary>
        /// Heavy hurt is used only above 0.4 and when the model has that clip.
        /// </summary>
        private void SetHurtAnimation(float param)
        {
            if (param > 0.4f && aniComp.HaveAnimation("heavyhurt"))
            {
                aniComp.PlayAnimation("heavyhurt");
            }
            else
            {
                aniComp.PlayAnimation("hurt");
            }
        }

        public void RotateToFace(UnityEngine.Vector3 facePosition, float speed = 4)
        {
            RotateTo(facePosition - trans.position, speed);
        }

        /// <summary>
        /// 转动
        /// </summary>
        public void RotateTo(UnityEngine.Vector3 direction, float speed = 4)
        {
            // Warriors whose config type is 3 never rotate.
            var warriorCfg =  App.Game.ConfigureMgr.GetWarriorConf(warrior.WarriorInfo.Config.type);
            if (warriorCfg.type == 3)
            {
                return;
            }

            // The new tween starts from the current rotation, so a turn in progress blends
            // smoothly into the new one.
            this.fromQuater = this.trans.localRotation;

            direction.y = 0;
            this.toQuater = UnityEngine.Quaternion.LookRotation(direction);

            this.rotateSpeed = speed;
            // Resetting progress to 0 lets Update play the turn at the given speed.
            this.currentRotateProgress = 0;

        }

        /// <summary>
        /// Targets a multiple of baseLocalScale, so 1 restores the normal size. No tween starts
        /// when the scale already matches.
        /// </summary>
        private void ScaleWarriorTo(float size)
        {
            this.fromScale = trans.localScale;

            this.toScale = this.baseLocalScale * size;

            if (this.fromScale != this.toScale)
            {
                this.currentScaleProgress = 0;
            }
        }

        /// <summary>
        /// Does nothing when already a sheep. The sheep model is loaded once, parented at half
        /// scale to the warrior's origin, given looping idle and walk clips, and kept for reuse.
        /// </summary>
        private void ChangeToSheep()
        {
            if (!this.isSheep)
            {
                this.isSheep = true;

                if (null == sheep)
                {
                    UnityEngine.Object obj = App.ResourceMgr.LoadRes("sheep");
                    sheep = UnityEngine.Object.Instantiate(obj) as UnityEngine.GameObject;
                    sheep.transform.parent = this.trans;
                    sheep.transform.localScale = UnityEngine.Vector3.one / 2;
                    sheep.transform.localPosition = UnityEngine.Vector3.zero;
                    sheep.transform.localRotation = UnityEngine.Quaternion.identity;

                    sheepAnimation = sheep.GetComponent<UnityEngine.Animation>();
                    sheepAnimation["idle"].wrapMode = UnityEngine.WrapMode.Loop;
                    sheepAnimation["walk"].wrapMode = UnityEngine.WrapMode.Loop;
                }
                effectComp.PlaySheepEffect();

                // The sheep is a child of trans too, so it is switched back on after its siblings
                // are hidden.
                Radical.DeactivateChildren(trans);
                sheep.SetActive(true);
                Radical.ActivateChildren(sheep.transform);
                sheepAnimation.Play("hurt");
            }
        }

        /// <summary>
        /// Runs OnFlagOff for each current flag, then clears the special effect slot and restores
        /// the original shader, including after a transparent death shader.
        /// </summary>
        private void AllFlagsOff()
        {
            if (this.warrior != null && this.warrior.Flags != null)
            {
                var flags = this.warrior.Flags;
                foreach (var flag in flags)
                {
                    this.OnFlagOff(flag);
                }

                this.specialEffect = null;

                this.material.shader = this.originalShader;
            }
        }

        /// <summary>
        /// Does nothing if the sheep was never created.
        /// </summary>
        private void PlaySheepWalk()
        {
            if (null != this.sheepAnimation)
            {
                this.sheepAnimation.CrossFade("walk", 0.2f);
            }
        }

        private void PlaySheepIdle()
        {
            if (null != this.sheepAnimation)
            {
                this.sheepAnimation.CrossFade("idle", 0.2f);
            }
        }

        /// <summary>
        /// Shows the warrior's children again and hides the sheep, which is only destroyed in
        /// OnDestoryInternal. Idle is started only if no clip is playing.
        /// </summary>
        private void BackFromSheep()
        {
            if (this.isSheep)
            {
                this.isSheep = false;

                Radical.ActivateChildren(trans);
                sheep.SetActive(false);

                if (!aniComp.IsPlaying)
                {
                    aniComp.CrossFadeAnimation("idle", false, 0.2f);
                }
            }

        }
    }
}
