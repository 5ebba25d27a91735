/*
 * Flies a projectile in a straight line from its launch point to the target, interpolating x, z
 * and height linearly with progress clamped to 0..1. InitiateInternal sets the start point and the
 * end height. UpdatePosition reads the target's x and z again on each call, so the line follows a
 * moving target. Unlike the arc weapon, a missing target or an unlisted hit bone keeps the flight
 * level at the start height instead of aiming at the ground.
 */
using UnityEngine;

namespace LittleEmpire2
{
    class StraightWeapon : WeaponUpdator
    {
        float startX;
        float startZ;
        float endX;
        float endZ;
        /// <summary>
        /// Launch height. It is replaced by the computed start position on the first launch and by
        /// the previous endHeight on a restart.
        /// </summary>
        protected float startHeight = 0.5f;
        float endHeight;

        bool directionInited = false;

        public override void InitiateInternal(bool isRestart)
        {
            config.PBSkillConf skillConf = App.Game.ConfigureMgr.GetSkillConf(weapon.SpellConfig.type);

            if (skillConf != null)
            {
                // A restart begins the new segment at the previous end point and height.
                if (isRestart)
                {
                    startHeight = endHeight;
                    startX = endX;
                    startZ = endZ;
                }
                else
                {
                    Vector3 startPos = WeaponUpdator.GetWeaponStartPosition(weapon, skillConf);
                    startX = startPos.x;
                    startHeight = startPos.y;
                    startZ = startPos.z;
                }

                if (weapon.FirstTarget != null)
                {
                    // Walls are hit at a fixed height of 0.5.
                    if (weapon.FirstTarget.IsWall)
                    {
                        endHeight = 0.5f;
                    }
                    else
                    {
                        config.PBWarriorItemConf warroirConf = App.Game.ConfigureMgr.GetWarriorConf(weapon.FirstTarget.Config.type);
                        if (warroirConf != null)
                        {

                            LittleEmpire2.GameLogic.LogicObjs.LogicObj enemyLogicObj = App.Game.LogicSceneMgr.GetLogicObjectByWarrior(weapon.FirstTarget);
                            if (null != enemyLogicObj)
                            {
                                LittleEmpire2.GameLogic.LogicObjs.EffectComp enemyEffectComp = enemyLogicObj.GetComp(LittleEmpire2.GameLogic.LogicObjs.LogicObjCompID.COMPID_EFFECT) as LittleEmpire2.GameLogic.LogicObjs.EffectComp;
                                if (null != enemyEffectComp)
                                {
                                    // hitBone 1 aims at the chest bone and 2 at the head bone,
                                    // plus the config offset. Example: a head bone at y 1.6 with
                                    // headPositionY 0.2 gives 1.8.
                                    if (skillConf.hitBone == 1)
                                    {
                                        Transform chestTransform = enemyEffectComp.GetBoneTransformByType(1);
                                        if (null != chestTransform)
                                        {
                                            endHeight = chestTransform.position.y + warroirConf.chestPositionY;
                                        }
                                    }
                                    else if (skillConf.hitBone == 2)
                                    {
                                        Transform headTransform = enemyEffectComp.GetBoneTransformByType(2);
                                        if (null != headTransform)
                                        {
                                            endHeight = headTransform.position.y + warroirConf.headPositionY;
                                        }
                                    }
                                    else
                                    {
                                        // Any other hit bone keeps the flight level.
                                        endHeight = startHeight;
                                    }
                                }
                            }
                        }
                    }
                }else
                {
                    endHeight = startHeight;
                }
            }

            // endX and endZ are set from the target even when the skill config is missing.
            UpdateWeaponEndPos();
        }

        void UpdateWeaponEndPos()
        {
            endX = weapon.TargetWorldX;
            if (weapon.FirstTarget != null && weapon.FirstTarget.IsWall)
            {
                // Against a wall z is held at the start z, so only x changes.
                endZ= startZ;
            }else
            {
                endZ = weapon.TargetWorldZ;
            }
        }

        public override Vector3 UpdatePosition()
        {
            UpdateWeaponEndPos();

            float progress = weapon.Progress;
            // Clamping stops the projectile at the end point once progress passes 1.
            if (progress > 1)
            {
                progress = 1;
            }else if(progress<0)
            {
                progress = 0;
            }

            float x = startX + progress * (endX - startX);
            float z = startZ + progress * (endZ - startZ);
            // Example: start (0, 0.5, 0), end (4, 1.5, 2) and progress 0.5 give (2, 1.0, 1).
            float y = startHeight + progress * (endHeight - startHeight);

            return new Vector3(x, y, z);
        }

        public override Vector3 GetTargetPosition()
        {
            return new Vector3(endX, endHeight, endZ);
        }

        public override Vector3 GetDirection()
        {
            // Full 3D vector from start to end, not normalised, so its length equals the flight
            // distance.
            return new Vector3(endX - startX, endHeight - startHeight, endZ - startZ);
        }
    }
}
