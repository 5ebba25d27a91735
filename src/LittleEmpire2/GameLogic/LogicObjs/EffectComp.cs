/*
 * Manages the visual effects attached to one battle unit. When the unit's model finishes loading,
 * OnResLoaded reads the warrior config and records named bones plus hit and head offsets from the
 * model root, and most later methods stop early while that config is null. Flag-driven effects are
 * spawned through AddEffectToBone and kept in effectAliveDic under their flag until OnFlagOff or
 * DestroyAllEffectEffects removes them; effects spawned without a flag get a timed deleter
 * instead. Skill start, end, death and camera-shake effects are handed to helper components added
 * to the unit's GameObject, while skill-link lines are kept in skillLinkingDic and redrawn every
 * frame in Update.
 */
using UnityEngine;
using System.Collections.Generic;
using config;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// Registered under COMPID_EFFECT. Its bone fields stay null until OnResLoaded finds matching
    /// names, and AddEffectToBone falls back to the unit root when it is given a null bone.
    /// </summary>
    public class EffectComp : LogicObjComp
    {
        //受击特效的挂载点
        Transform beAttackedEffectPoint;
        //受击特效挂载点的偏移
        Vector3 beAttackedEffectPointOffset = Vector3.zero;
        //头部特效的挂载点
        Transform headEffectPoint;
        //头部特效挂载点的偏移
        Vector3 headEffectPointOffset = Vector3.zero;
        //左手的挂载点
        Transform leftHandEffectPoint;
        //右手的挂载点
        Transform rightHandEffectPoint;

        /// <summary>
        /// Config of this unit's warrior type, filled in OnResLoaded. While it is null, OnFlagOn,
        /// LaunchNormalAttackStartEffects and AddBeAttackedEffect return early, LaunchStartEffects
        /// skips its effect loop, and GetHeadEffectY returns its 1.5 default.
        /// </summary>
        PBWarriorItemConf warriorConf = null;

        /// <summary>
        /// Values for AddBeAttackedEffect's rotateType; any other value leaves the spawned effect
        /// unrotated, since that switch has no default.
        /// </summary>
        public static class BeAttackedEffectRotateType
        {
            public const int NotRotate = 0;
            public const int Rotate180 = 1;
            public const int RandomRotate = 2;
        }

        /// <summary>
        /// Mount types matched against flag effect configs and GetBoneTransformByType. In OnFlagOn,
        /// Foot and any unlisted value take the default branch at the unit's feet, while
        /// GetBoneTransformByType returns null for HandBuffPoint and unlisted values.
        /// </summary>
        public static class EffectPointType
        {
            public const int BeAttackedPoint = 1;
            public const int Head = 2;
            public const int Foot = 3;
            public const int Hands = 4;
            public const int HandBuffPoint = 5;
        }

        /// <summary>
        /// Values of a flag effect config's effectSpecialShow; OnFlagOn acts only on ChuanCi, by
        /// adding the ThrowToAir component.
        /// </summary>
        public static class EffectSpecialShow
        {
            public const int ChuanCi = 1;
            public const int Stone = 2;
            public const int IcedOver = 3;
            public const int Weakness = 4;
            public const int Largen = 5;
            public const int Sheep = 6;
            public const int SkillLinking = 7;
        }

        /// <summary>
        /// Names the offsetIgnoreType values that OnFlagOn switches on as literals: 0 keeps the
        /// configured x, y and z offset, 2 keeps only y, and 3 uses no configured offset. Any other
        /// value spawns nothing.
        /// </summary>
        private static class OffsetIgnoreType
        {
            public const int Ignore_Null = 0;
            public const int Ignore_XZ = 2;
            public const int Ignore_All = 3;
        }

        public EffectComp()
        {

        }

        public override int ID
        {
            get
            {
                return LogicObjCompID.COMPID_EFFECT;
            }
        }

        /// <summary>
        /// Unity message that releases every flag effect, link line and camera-shake player when
        /// this component is destroyed.
        /// </summary>
        void OnDestroy()
        {
            DestroyAllEffectEffects();
        }


        /// <summary>
        /// Head mount height: the configured head Y plus the head bone's Y offset from the model
        /// root recorded at load, e.g. 1.2 + 0.3 = 1.5. Returns 1.5 when no config is loaded yet.
        /// </summary>
        public float GetHeadEffectY()
        {
            if (null == warriorConf)
            {
                return 1.5f;
            }

            return warriorConf.headPositionY + headEffectPointOffset.y;
        }

        /// <summary>
        /// Returns the recorded mount transform for a point type: Hands gives only the right hand
        /// and Foot gives the unit root. The result may be null when the bone was not found at
        /// load.
        /// </summary>
        public Transform GetBoneTransformByType(int effectPointType)
        {
            switch (effectPointType)
            {
                case EffectPointType.BeAttackedPoint:
                    return beAttackedEffectPoint;
                case EffectPointType.Head:
                    return headEffectPoint;
                case EffectPointType.Hands:
                    return rightHandEffectPoint;
                case EffectPointType.Foot:
                    return OwnerGo.transform;
            }

            return null;
        }


        //存储骨骼绑定
        private Dictionary<string, GameObject> boneDic = new Dictionary<string, GameObject>();
        //保存着所有生存周期在玩家身上的特定的特效
        private Dictionary<int, List<GameObject>> effectAliveDic = new Dictionary<int, List<GameObject>>();

        /// <summary>
        /// Runs when the unit's model is loaded. It needs the character data component and a
        /// warrior config; otherwise warriorConf stays null and no bones are recorded.
        /// </summary>
        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);

            CharacterDataComp characterDataComp = Owner.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
            if (null != characterDataComp)
            {
                if (null != characterDataComp.Warrior)
                {
                    warriorConf = App.Game.ConfigureMgr.GetWarriorConf(characterDataComp.Warrior.Config.type);

                    if (null != warriorConf)
                    {
                        //获取骨骼绑定
                        var boundTransforms = go.GetComponentsInChildren<Transform>(true);
                        // Inactive children are included. Only the first transform with a given
                        // name is stored in boneDic and checked against the mount names, so later
                        // duplicates in the hierarchy are ignored.
                        foreach (var boundTransform in boundTransforms)
                        {
                            var name = boundTransform.name;
                            if (boneDic.ContainsKey(name))
                            {
                                continue;
                            }
                            boneDic.Add(name, boundTransform.gameObject);

                            // The checks are exclusive, so a bone fills at most one mount; if the
                            // config gives two mounts the same name, only the earlier branch is
                            // set.
                            if (name.Equals(warriorConf.attackedPoint))
                            {
                                beAttackedEffectPoint = boundTransform;
                                // World-space offset of the hit bone from the model root at load
                                // time. For example, a bone at (2,1.3,5) and a root at (2,0,5)
                                // give (0,1.3,0). OnFlagOn adds this offset to root-relative
                                // offsets for effects that do not follow the bone.
                                beAttackedEffectPointOffset = beAttackedEffectPoint.TransformPoint(Vector3.zero) - go.transform.TransformPoint(Vector3.zero);
                            }
                            else if (name.Equals(warriorConf.headPoint))
                            {
                                headEffectPoint = boundTransform;
                                headEffectPointOffset = headEffectPoint.TransformPoint(Vector3.zero) - go.transform.TransformPoint(Vector3.zero);
                            }
                            else if (name.Equals(warriorConf.leftPoint))
                            {
                                leftHandEffectPoint = boundTransform;
                            }
                            else if (name.Equals(warriorConf.rightPoint))
                            {
                                rightHandEffectPoint = boundTransform;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Removes every flag effect through the effect manager, destroys every link line and
        /// strips the camera-shake player. Both dictionaries are emptied, so later OnFlagOn calls
        /// can spawn their flags again.
        /// </summary>
        public void DestroyAllEffectEffects()
        {
            foreach (var effectFlag in effectAliveDic.Values)
            {
                foreach (var effect in effectFlag)
                {
                    App.Game.EffectMgr.RemoveEffect(effect);
                }
            }
            effectAliveDic.Clear();
            foreach (var link in skillLinkingDic.Values)
            {
                link.Destory();
            }
            skillLinkingDic.Clear();

            if (null != OwnerGo)
            {
                Radical.RemoveComponent(OwnerGo, typeof(DelayCameraShakePlayer));
            }
        }

        /// <summary>
        /// Spawns the configured effect for a status flag and records it under that flag. A flag
        /// already in effectAliveDic is ignored, so turning a flag on twice keeps one set of
        /// effects. If the name is empty or the spawn fails, nothing is recorded and a later call
        /// tries again.
        /// </summary>
        public void OnFlagOn(int Flag)
        {
            // Skipped battles get no visuals.
            if (Battle3DState.IsSkippingBattle)
            {
                return;
            }

            if (effectAliveDic.ContainsKey(Flag))
            {
                return;
            }

            if (null == warriorConf)
            {
                return;
            }

            PBFlagEffectConf flagEffectConf = App.Game.ConfigureMgr.GetFlagEffectConf(Flag);
            if (null == flagEffectConf)
            {
                return;
            }

            // An empty effect name skips the spawn but still lets the special-show check below
            // run.
            if (!string.IsNullOrEmpty(flagEffectConf.effectName))
            {
                switch (flagEffectConf.mountType)
                {
                    // Following effects track the hit bone with the configured chest offset in
                    // bone space. Non-following ones are placed from the unit root plus the
                    // load-time bone offset and stay where they were spawned.
                    case EffectPointType.BeAttackedPoint:
                        if (flagEffectConf.followBone)
                        {
                            switch (flagEffectConf.offsetIgnoreType)
                            {
                                // Type 0 uses the full chest offset, 2 only its Y and 3 none; e.g.
                                // a chest offset of (0.1,1.2,0.3) with type 2 gives (0,1.2,0).
                                case 0:
                                    AddEffectToBone(flagEffectConf.effectName, beAttackedEffectPoint, new Vector3(warriorConf.chestPositionX, warriorConf.chestPositionY, warriorConf.chestPositionZ), true, Flag); break;
                                case 2:
                                    AddEffectToBone(flagEffectConf.effectName, beAttackedEffectPoint, new Vector3(0, warriorConf.chestPositionY, 0), true, Flag); break;
                                case 3:
                                    AddEffectToBone(flagEffectConf.effectName, beAttackedEffectPoint, Vector3.zero, true, Flag); break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // If the hit bone was not found, its offset stayed zero, so these
                            // positions are relative to the root alone.
                            switch (flagEffectConf.offsetIgnoreType)
                            {
                                case 0:
                                    AddEffectToBone(flagEffectConf.effectName, OwnerGo.transform, new Vector3(warriorConf.chestPositionX, warriorConf.chestPositionY, warriorConf.chestPositionZ) + beAttackedEffectPointOffset, false, Flag); break;
                                case 2:
                                    AddEffectToBone(flagEffectConf.effectName, OwnerGo.transform, new Vector3(0, warriorConf.chestPositionY, 0) + beAttackedEffectPointOffset, false, Flag); break;
                                case 3:
                                    AddEffectToBone(flagEffectConf.effectName, OwnerGo.transform, beAttackedEffectPointOffset, false, Flag); break;
                                default:
                                    break;
                            }
                        }
                        break;
                    // Same scheme as the hit point, using the head bone, head offsets and head
                    // bone offset.
                    case EffectPointType.Head:
                        if (flagEffectConf.followBone)
                        {
                            switch (flagEffectConf.offsetIgnoreType)
                            {
                                case 0:
                                    AddEffectToBone(flagEffectConf.effectName, headEffectPoint, new Vector3(warriorConf.headPositionX, warriorConf.headPositionY, warriorConf.headPositionZ), true, Flag); break;
                                case 2:
                                    AddEffectToBone(flagEffectConf.effectName, headEffectPoint, new Vector3(0, warriorConf.headPositionY, 0), true, Flag); break;
                                case 3:
                                    AddEffectToBone(flagEffectConf.effectName, headEffectPoint, Vector3.zero, true, Flag); break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            switch (flagEffectConf.offsetIgnoreType)
                            {
                                case 0:
                                    AddEffectToBone(flagEffectConf.effectName, OwnerGo.transform, new Vector3(warriorConf.headPositionX, warriorConf.headPositionY, warriorConf.headPositionZ) + headEffectPointOffset, false, Flag); break;
                                case 2:
                                    AddEffectToBone(flagEffectConf.effectName, OwnerGo.transform, new Vector3(0, warriorConf.headPositionY, 0) + headEffectPointOffset, false, Flag); break;
                                case 3:
                                    AddEffectToBone(flagEffectConf.effectName, OwnerGo.transform, headEffectPointOffset, false, Flag); break;
                                default:
                                    break;
                            }
                        }
                        break;
                    // One effect per hand, both stored under the same flag; a missing hand bone
                    // puts its copy at the unit root.
                    case EffectPointType.Hands:
                        AddEffectToBone(flagEffectConf.effectName, leftHandEffectPoint, Vector3.zero, flagEffectConf.followBone, Flag);
                        AddEffectToBone(flagEffectConf.effectName, rightHandEffectPoint, Vector3.zero, flagEffectConf.followBone, Flag);
                        break;
                    // Placed at head height above the root and always made to follow the root,
                    // whatever followBone says.
                    case EffectPointType.HandBuffPoint:
                        AddEffectToBone(flagEffectConf.effectName, OwnerGo.transform, new Vector3(0, warriorConf.headPositionY, 0) + headEffectPointOffset, true, Flag);
                        break;
                    // Foot and any other mount type always follow the unit root, with the
                    // configured feet offset filtered by offsetIgnoreType.
                    default:
                        switch (flagEffectConf.offsetIgnoreType)
                        {
                            case 0:
                                AddEffectToBone(flagEffectConf.effectName, OwnerGo.transform,
                                    new Vector3(warriorConf.feetPositionX, warriorConf.feetPositionY, warriorConf.feetPositionZ), true, Flag); break;
                            case 2:
                                AddEffectToBone(flagEffectConf.effectName, OwnerGo.transform,
                                    new Vector3(0, warriorConf.feetPositionY, 0), true, Flag); break;
                            case 3:
                                AddEffectToBone(flagEffectConf.effectName, OwnerGo.transform,
                                    Vector3.zero, true, Flag); break;
                            default:
                                break;
                        }
                        break;
                }
            }

            // Runs even when no effect was spawned; AddThrowToAirScript keeps the component to one
            // per unit.
            if (flagEffectConf.effectSpecialShow == EffectSpecialShow.ChuanCi)
            {
                AddThrowToAirScript();
            }
        }

        /// <summary>
        /// Removes every effect recorded for the flag and then the entry itself; flags with no
        /// entry are ignored.
        /// </summary>
        public void OnFlagOff(int Flag)
        {
            if (!effectAliveDic.ContainsKey(Flag))
            {
                return;
            }
            foreach (var effect in effectAliveDic[Flag])
            {
                App.Game.EffectMgr.RemoveEffect(effect);
            }
            effectAliveDic.Remove(Flag);
        }

        /// <summary>
        /// Plays the single start-effect entry at index attackId of the skill. Nothing plays if the
        /// skill config is missing, the index is past the list, or there is no warrior config.
        /// </summary>
        public void LaunchNormalAttackStartEffects(int spellType, int attackId)
        {
            if (Battle3DState.IsSkippingBattle)
            {
                return;
            }

            var skillConf = App.Game.ConfigureMgr.GetSkillConf(spellType);
            if (null != skillConf)
            {
                if (attackId >= skillConf.effectDetailList.Count || null == warriorConf)
                {
                    return;
                }
                var effectDetailConf = skillConf.effectDetailList[attackId];
                // Each call adds a new StartEffectPlayer to the unit, which
                // TryCancelLaunchedStartEffects can later destroy.
                var startPlayer = OwnerGo.AddComponent<StartEffectPlayer>();
                // The attach target is chosen in order. First comes a recorded bone of that name
                // (passing true). Then, for followPoint entries, come the names body (true) and
                // body_without_rotate (false), the hit bone (false) and the root (true). Entries
                // that do not follow go to the root with false.
                if (boneDic.ContainsKey(effectDetailConf.boneName))
                {
                    startPlayer.Execute(Owner, effectDetailConf, boneDic[effectDetailConf.boneName], true, warriorConf.shadowY);
                }
                else if (effectDetailConf.followPoint)
                {
                    if (effectDetailConf.boneName.Equals("body"))
                    {
                        startPlayer.Execute(Owner, effectDetailConf, OwnerGo, true, warriorConf.shadowY);
                    }
                    else if (effectDetailConf.boneName.Equals("body_without_rotate"))
                    {
                        startPlayer.Execute(Owner, effectDetailConf, OwnerGo, false, warriorConf.shadowY);
                    }
                    else if (null != beAttackedEffectPoint)
                    {
                        startPlayer.Execute(Owner, effectDetailConf, beAttackedEffectPoint.gameObject, false, warriorConf.shadowY);
                    }
                    else
                    {
                        startPlayer.Execute(Owner, effectDetailConf, OwnerGo, true, warriorConf.shadowY);
                    }
                }
                else
                {
                    startPlayer.Execute(Owner, effectDetailConf, OwnerGo, false, warriorConf.shadowY);
                }
            }
        }

        /// <summary>
        /// Plays every start-effect entry of the skill, choosing each attach target as
        /// LaunchNormalAttackStartEffects does; each entry gets its own StartEffectPlayer.
        /// </summary>
        public void LaunchStartEffects(int spellType)
        {
            if (Battle3DState.IsSkippingBattle)
            {
                return;
            }

            var skillConf = App.Game.ConfigureMgr.GetSkillConf(spellType);
            if (null != skillConf)
            {
                // This if has no braces and governs only the foreach, so the full-screen handling
                // below still runs without a warrior config.
                if (null != warriorConf)
                foreach (var effectDetailConf in skillConf.effectDetailList)
                {
                    var startPlayer = OwnerGo.AddComponent<StartEffectPlayer>();
                    if (boneDic.ContainsKey(effectDetailConf.boneName))
                    {
                        startPlayer.Execute(Owner, effectDetailConf, boneDic[effectDetailConf.boneName], true, warriorConf.shadowY);
                    }
                    else if (effectDetailConf.followPoint)
                    {
                        if (effectDetailConf.boneName.Equals("body"))
                        {
                            startPlayer.Execute(Owner, effectDetailConf, OwnerGo, true, warriorConf.shadowY);
                        }
                        else if (effectDetailConf.boneName.Equals("body_without_rotate"))
                        {
                            startPlayer.Execute(Owner, effectDetailConf, OwnerGo, false, warriorConf.shadowY);
                        }
                        else if (null != beAttackedEffectPoint)
                        {
                            startPlayer.Execute(Owner, effectDetailConf, beAttackedEffectPoint.gameObject, false, warriorConf.shadowY);
                        }
                        else
                        {
                            startPlayer.Execute(Owner, effectDetailConf, OwnerGo, true, warriorConf.shadowY);
                        }
                    }
                    else
                    {
                        startPlayer.Execute(Owner, effectDetailConf, OwnerGo, false, warriorConf.shadowY);
                    }
                }


                // 如果是全屏
                if (skillConf.gid == 40000010 || skillConf.gid == 40000124 || skillConf.gid == 40000564)
                {
                    //如果是全屏技能，需要隐藏单位的
                    HPComp hPComp = Owner.GetComp(LogicObjCompID.COMPID_HP) as HPComp;
                    // The HP bar is hidden at once, while HideInTime is given the skill's first
                    // attack time, so attackDoTimes needs at least one entry.
                    if (null != hPComp)
                    {
                        hPComp.HideHPProgressBarImmediately();

                    }

                    //头顶文字同样需要
                    HideInTime hideInTime = OwnerGo.AddComponent<HideInTime>();
                    hideInTime.SetHideTime(skillConf.attackDoTimes[0]);
                }
            }
        }

        /// <summary>
        /// Adds ThrowToAir only when absent, so repeated ChuanCi flags do not stack it.
        /// </summary>
        public void AddThrowToAirScript()
        {
            if (null == OwnerGo.GetComponent<ThrowToAir>())
            {
                OwnerGo.AddComponent<ThrowToAir>();
            }
        }

        /// <summary>
        /// Destroys every StartEffectPlayer on the unit and its children, cancelling start effects
        /// that have not played yet.
        /// </summary>
        public void TryCancelLaunchedStartEffects()
        {
            if (Battle3DState.IsSkippingBattle)
            {
                return;
            }

            var startEffectPlayers = OwnerGo.GetComponentsInChildren<StartEffectPlayer>();
            foreach (var startEffectPlayer in startEffectPlayers)
            {
                Destroy(startEffectPlayer);
            }
        }

        /// <summary>
        /// Stops pending DelayEffectPlayer and HideInTime components on the unit and its children
        /// through their StopDelayEffect, without destroying them.
        /// </summary>
        public void TryCancelDelayEffects()
        {
            if (Battle3DState.IsSkippingBattle)
            {
                return;
            }

            var delayEffectPlayers = OwnerGo.GetComponentsInChildren<DelayEffectPlayer>();
            foreach (var delayEffectPlayer in delayEffectPlayers)
            {
                delayEffectPlayer.StopDelayEffect();
            }

            var hideInTime = OwnerGo.GetComponentsInChildren<HideInTime>();
            foreach (var delayEffectPlayer in hideInTime)
            {
                delayEffectPlayer.StopDelayEffect();
            }
        }

        /// <summary>
        /// Spawns the skill's end effect once, on the ground at y 0 below the end position; a
        /// missing config or empty end effect spawns nothing.
        /// </summary>
        public static void CreateSkillEndEffect(LBE.Actions.WeaponAction weapon, int SpellType, Vector3 endPos)
        {

            var skillConf = App.Game.ConfigureMgr.GetSkillConf(SpellType);

            if (null != skillConf)
            {
                if (string.IsNullOrEmpty(skillConf.endEffect))
                {
                    return;
                }

                Vector3 position;
                // Spells with AffectHeight 12 or more also have z forced to 0, e.g. an end of
                // (4,1,7) gives (4,0,0); other spells keep z, giving (4,0,7).
                if (null != weapon.SpellConfig && weapon.SpellConfig.AffectHeight >= 12)
                {
                    position = new Vector3(endPos.x, 0, 0);
                }
                else
                {
                    position = new Vector3(endPos.x, 0, endPos.z);
                }

                float duration = 5f;

                if ((int)System.Enum.Parse(typeof(LBE.Configs.SpellConfig.TriggerType), skillConf.triggerTypeEnum.ToString(), true) == 0)
                {
                    duration = 5f;
                }

                App.Game.LogicSceneMgr.SpawnBattlePrefab(skillConf.endEffect, position, duration);
            }
        }

        /// <summary>
        /// Schedules one end effect per weapon of the skill at the same position. The first comes
        /// after the skill's first attack time and each next one comes weaponRepeatDelayTime later,
        /// e.g. 0.5, 0.8 and 1.1 for three weapons spaced 0.3. It needs a skill config with at
        /// least one attack time.
        /// </summary>
        public void CreateAttackDoTimeEndEffect(Vector3 position, int SpellType, int level)
        {
            var skillConf = App.Game.ConfigureMgr.GetSkillConf(SpellType);

            float delayTime = skillConf.attackDoTimes[0];
            for (int count = 0; count < skillConf.weaponsCount; count++)
            {
                var delayEffectPlayer = OwnerGo.AddComponent<DelayEffectPlayer>();

                delayEffectPlayer.Execute(position, delayTime, skillConf.endEffect);

                delayTime += skillConf.weaponRepeatDelayTime;
            }
        }

        /// <summary>
        /// Plays each non-empty dead effect at the hit point's current position, or the unit's own
        /// when it has no hit point. A missing delay entry means no delay. The position is read
        /// once, so the effect does not follow the corpse.
        /// </summary>
        public void CreateDeadEffect(int warriorType)
        {
            // This local config for the passed type hides the field, so the loaded warriorConf is
            // not used here.
            var warriorConf = App.Game.ConfigureMgr.GetWarriorConf(warriorType);

            if (null == warriorConf)
            {
                return;
            }

            for (int i = 0; i < warriorConf.deadEffect.Count; ++i)
            {
                if (!string.IsNullOrEmpty(warriorConf.deadEffect[i]))
                {
                    float delay = 0;
                    // deadEffectDelay may be shorter than deadEffect; e.g. two effects with one
                    // delay d0 get delays d0 and 0.
                    if (warriorConf.deadEffectDelay.Count > i)
                    {
                        delay = warriorConf.deadEffectDelay[i];
                    }

                    var delayEffectPlayer = OwnerGo.AddComponent<DelayEffectPlayer>();

                    delayEffectPlayer.Execute(null != beAttackedEffectPoint ? beAttackedEffectPoint.position : OwnerGo.transform.position, delay, warriorConf.deadEffect[i]);
                }
            }
        }

        /// <summary>
        /// Adds a new DelayCameraShakePlayer that starts after the skill's first attack time.
        /// shakePowers needs three entries, for x, y and z.
        /// </summary>
        public void LaunchCameraShake(int SpellType)
        {
            if (null == OwnerGo)
            {
                return;
            }

            var skillConf = App.Game.ConfigureMgr.GetSkillConf(SpellType);
            var delayCameraShakePlayer = OwnerGo.AddComponent<DelayCameraShakePlayer>();
            Vector3 shakePower = new Vector3(skillConf.shakePowers[0], skillConf.shakePowers[1], skillConf.shakePowers[2]);
            delayCameraShakePlayer.Execute(skillConf.attackDoTimes[0], skillConf.shakeDuration, skillConf.shakeDelay, shakePower);
        }


        /// <summary>
        /// Spawns a named battle prefab at offset in the bone's local space, or the unit root's
        /// when bone is null, and can make it follow that transform with the same offset. A flag of
        /// zero or more keeps the effect in effectAliveDic until OnFlagOff. A negative flag hands
        /// it to PoolDeleter with 2 seconds. Empty names and failed spawns return without recording
        /// anything.
        /// </summary>
        private void AddEffectToBone(string name, Transform bone, Vector3 offset, bool followParent, int flag)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            Vector3 position;
            if (null == bone)
            {
                // TransformPoint applies the transform's rotation and scale; e.g. offset (0,1,0)
                // on a root at (5,0,0) scaled by 2 gives (5,2,0).
                position = OwnerGo.transform.TransformPoint(offset);
            }
            else
            {
                position = bone.TransformPoint(offset);
            }

            var go = App.Game.LogicSceneMgr.SpawnBattlePrefab(name, position);
            if (null == go)
            {
                return;
            }

            if (followParent)
            {
                if (null == bone)
                {
                    FollowParent.Active(go, OwnerGo.transform, offset);
                }
                else
                {
                    FollowParent.Active(go, bone, offset);
                }

            }

            // Several effects can share a flag, as with Hands, so each flag holds a list.
            if (flag >= 0)
            {
                if (effectAliveDic.ContainsKey(flag))
                {
                    effectAliveDic[flag].Add(go);
                }
                else
                {
                    List<GameObject> effectList = new List<GameObject>();
                    effectList.Add(go);
                    effectAliveDic.Add(flag, effectList);
                }
            }
            else
            {
                PoolDeleter.Active(go, 2f);
            }
        }

        /// <summary>
        /// 给被攻击的人添加特效
        /// </summary>
        /// <param name="positionType">0:角色站立的位置偏移hitOffset；1：胸口为原点偏移；2：头部为原点偏移；</param>
        /// <param name="rotateType">0：不旋转，1：方向逆向，2：随机方向旋转</param>
        public void AddBeAttackedEffect(string name, int positionType, int rotateType, float hitOffset)
        {
            if (null == warriorConf)
            {
                return;
            }

            Vector3 effectPos;
            // Chest case: the hit bone's current position in the root's local space, plus the
            // chest offset with hitOffset added to z, converted back to world. For example, bone
            // (0,1,0), chest (0,0.2,0.1) and hitOffset 0.5 give local (0,1.2,0.6). It falls to the
            // root case when the bone is missing.
            if (1 == positionType && null != beAttackedEffectPoint)
            {
                Vector3 offsetP = OwnerGo.transform.InverseTransformPoint(beAttackedEffectPoint.position);
                Vector3 localPos = offsetP + new Vector3(warriorConf.chestPositionX, warriorConf.chestPositionY, warriorConf.chestPositionZ + hitOffset);
                Vector3 globalePos = OwnerGo.transform.TransformPoint(localPos);
                effectPos = globalePos;
            }
            else if (2 == positionType && null != headEffectPoint)
            {
                Vector3 offsetP = OwnerGo.transform.InverseTransformPoint(headEffectPoint.position);
                Vector3 localPos = offsetP + new Vector3(warriorConf.headPositionX, warriorConf.headPositionY, warriorConf.headPositionZ + hitOffset);
                Vector3 globalePos = OwnerGo.transform.TransformPoint(localPos);
                effectPos = globalePos;
            }
            else
            {
                // Root case, also used for positionType 0 and unknown types: hitOffset along the
                // unit's local forward axis.
                effectPos = OwnerGo.transform.TransformPoint(new Vector3(0, 0, hitOffset));
            }

            // Spawned with 2 seconds and not recorded, so neither OnFlagOff nor
            // DestroyAllEffectEffects removes it.
            var go = App.Game.LogicSceneMgr.SpawnBattlePrefab(name, effectPos, 2f);
            if (null == go)
            {
                return;
            }

            switch (rotateType)
            {
                case BeAttackedEffectRotateType.NotRotate:
                    break;
                case BeAttackedEffectRotateType.Rotate180:
                    // Turns around the world up axis; the random case uses whole degrees 0 to 359,
                    // since the int overload of Random.Range excludes its maximum.
                    go.transform.Rotate(Vector3.up, 180, Space.World);
                    break;
                case BeAttackedEffectRotateType.RandomRotate:
                    go.transform.Rotate(Vector3.up, Random.Range(0, 360), Space.World);
                    break;
            }
        }

        /// <summary>
        /// Passes enable to every FreezableBehaviour on the unit and its children; does nothing
        /// once the GameObject is gone.
        /// </summary>
        public void FreezingInvoke(bool enable)
        {
            if (null != OwnerGo)
            {
                var freezables = OwnerGo.GetComponentsInChildren<FreezableBehaviour>();
                foreach (var freezable in freezables)
                {
                    freezable.Freezing(enable);
                }
            }
        }

        /// <summary>
        /// Hides the shadow and plays the configured win effect at the unit root, unflagged so it
        /// gets the 2 second deleter; an empty playEffect does nothing.
        /// </summary>
        public void PlayWinEffect()
        {
            CharacterDataComp characterDataComp = Owner.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
            if (null != characterDataComp && null != characterDataComp.Warrior)
            {

                PBWarriorItemConf objConf = App.Game.ConfigureMgr.GetWarriorConf(characterDataComp.Warrior.Type);

                if (!string.IsNullOrEmpty(objConf.playEffect))
                {
                    characterDataComp.HideShadow();
                    AddEffectToBone(objConf.playEffect, null, Vector3.zero, false, -1);
                }
            }
        }

        public void PlaySheepEffect()
        {
            // Fixed prefab at the root, not following and unflagged.
            AddEffectToBone("anyingsaman_yaoshu_002", OwnerGo.transform, Vector3.zero, false, -1);
        }

        /// <summary>
        /// Link lines by skill id. PrepareSkillLinking adds an entry, StartSkillLinking arms it and
        /// Update draws it; CloseSkillLinking or DestroyAllEffectEffects removes it.
        /// </summary>
        private Dictionary<int, LinkingTransforms> skillLinkingDic = new Dictionary<int, LinkingTransforms>();

        /// <summary>
        /// One line between two warriors. isWorking is true from Init until Update finds an end
        /// gone or a warrior dead; after that the entry stays in the dictionary idle.
        /// </summary>
        public class LinkingTransforms
        {
            public Transform source;
            public Transform target;

            public LBE.Warrior sourceWarrior;
            public LBE.Warrior targetWarrior;

            public LineRenderer lineRender;
            public bool isWorking;

            public LinkingTransforms()
            {
                isWorking = false;
            }

            /// <summary>
            /// Destroys any previous line object first, so an entry holds at most one LineRenderer.
            /// </summary>
            public void Init(LBE.Warrior sourWarrior, Transform sour, LBE.Warrior tarWarrior, Transform tar, LineRenderer line)
            {
                Destory();
                source = sour;
                target = tar;
                sourceWarrior = sourWarrior;
                targetWarrior = tarWarrior;
                lineRender = line;
                isWorking = true;
            }

            /// <summary>
            /// Destroys the line's GameObject but leaves isWorking and the transforms unchanged.
            /// </summary>
            public void Destory()
            {
                if (null != lineRender)
                {
                    GameObject.Destroy(lineRender.gameObject);
                    lineRender = null;
                }
            }
        }

        /// <summary>
        /// Adds an idle entry once; repeat calls for the same id keep the existing entry.
        /// </summary>
        public void PrepareSkillLinking(int skillId)
        {
            if (!skillLinkingDic.ContainsKey(skillId))
            {
                skillLinkingDic.Add(skillId, new LinkingTransforms());
            }
        }

        /// <summary>
        /// Only an idle, prepared entry is started. Calls for an unprepared id or a link that is
        /// still drawing are ignored, and the passed line is then not taken over.
        /// </summary>
        public void StartSkillLinking(int skillId, LBE.Warrior sourWarrior, Transform sour, LBE.Warrior tarWarrior, Transform tar, LineRenderer line)
        {
            if (skillLinkingDic.ContainsKey(skillId) && !skillLinkingDic[skillId].isWorking)
            {
                skillLinkingDic[skillId].Init(sourWarrior, sour, tarWarrior, tar, line);
            }
        }

        /// <summary>
        /// True while the entry exists and is idle: both before its first start and after Update
        /// has stopped it.
        /// </summary>
        public bool SkillLinkingPrepared(int skillId)
        {
            if (skillLinkingDic.ContainsKey(skillId) && !skillLinkingDic[skillId].isWorking)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Destroys the line and drops the entry, so the id must be prepared again before it can
        /// start.
        /// </summary>
        public void CloseSkillLinking(int skillId)
        {
            if (skillLinkingDic.ContainsKey(skillId))
            {
                skillLinkingDic[skillId].Destory();
                skillLinkingDic.Remove(skillId);
            }
        }

        /// <summary>
        /// Each frame, moves the two ends of every working line to the current source and target
        /// positions.
        /// </summary>
        void Update()
        {
            if (skillLinkingDic.Count == 0)
            {
                return;
            }

            foreach (var link in skillLinkingDic.Values)
            {
                if (!link.isWorking)
                {
                    continue;
                }

                // When an end is gone or a warrior has died, the line collapses to the origin and
                // the link goes idle; the line object stays until it is closed.
                if (null == link.target || null == link.source || link.sourceWarrior.IsDead || link.targetWarrior.IsDead)
                {
                    link.lineRender.SetPosition(0, Vector3.zero);
                    link.lineRender.SetPosition(1, Vector3.zero);
                    link.isWorking = false;
                    continue;
                }

                link.lineRender.SetPosition(0, link.source.position);
                link.lineRender.SetPosition(1, link.target.position);
            }
        }
    }
}
