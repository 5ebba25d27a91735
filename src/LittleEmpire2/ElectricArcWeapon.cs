/*
 * Moves a projectile along a straight segment from its launch point to the target, interpolating
 * x, z and height linearly with the weapon's progress. InitiateInternal fixes the start point, the
 * end point and an end height taken from the first target's hit bone. UpdatePosition and
 * GetTargetPosition then only read these fields. On a restart the new segment begins at the
 * previous end point and height, so the projectile continues from where it stopped.
 */
using UnityEngine;

namespace LittleEmpire2
{
    class ElectricArcWeapon : WeaponUpdator
    {
        float startX;
        float startZ;
        float endX;
        float endZ;
        /// <summary>
        /// Launch height. It is replaced by the computed start position on the first launch and by
        /// the previous endHeight on a restart.
        /// </summary>
        protected float startHeight = 0.7f;
        float speedY;
        /// <summary>
        /// Impact height, where 0 means ground level. It keeps its previous value when the target's
        /// warrior config, logic object, effect component or bone transform is missing.
        /// </summary>
        float endHeight;
        protected float heightDistance;
        private Vector3 currentDirection = Vector3.forward;
        private Vector3 oldPosition;

        public override void InitiateInternal(bool isRestart)
        {
            config.PBSkillConf skillConf = App.Game.ConfigureMgr.GetSkillConf(weapon.SpellConfig.type);

            if (skillConf != null)
            {
                // On a restart the previous end point becomes the new start, and the end is read
                // again from the weapon's current target.
                if (isRestart)
                {
                    startHeight = endHeight;
                    startX = endX;
                    startZ = endZ;

                    endX = weapon.TargetWorldX;
                    // Against a wall the end z equals the start z, so the segment keeps a constant
                    // z and only x changes.
                    if (weapon.FirstTarget != null && weapon.FirstTarget.IsWall)
                    {
                        endZ = startZ;
                    }
                    else
                    {
                        endZ = weapon.TargetWorldZ;
                    }
                }
                else
                {
                    // The start position is computed only on the first launch, before the end x/z
                    // are set, so against walls the end z is this launch's start z.
                    Vector3 startPos = WeaponUpdator.GetWeaponStartPosition(weapon, skillConf);
                    startX = startPos.x;
                    startHeight = startPos.y;
                    startZ = startPos.z;

                    endX = weapon.TargetWorldX;
                    if (weapon.FirstTarget != null && weapon.FirstTarget.IsWall)
                    {
                        endZ = startZ;
                    }
                    else
                    {
                        endZ = weapon.TargetWorldZ;
                    }
                }

                if (weapon.FirstTarget != null)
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
                                // hitBone 1 aims at the chest bone and 2 at the head bone, each
                                // plus that warrior's config offset; any other value aims at the
                                // ground. Example: a chest bone at y 1.2 with chestPositionY 0.3
                                // gives an endHeight of 1.5.
                                switch (skillConf.hitBone)
                                {
                                    case 1:
                                        Transform chestTransform = enemyEffectComp.GetBoneTransformByType(1);
                                        if (null != chestTransform)
                                        {
                                            endHeight = chestTransform.position.y + warroirConf.chestPositionY;
                                        }
                                        break;
                                    case 2:
                                        Transform headTransform = enemyEffectComp.GetBoneTransformByType(2);
                                        if (null != headTransform)
                                        {
                                            endHeight = headTransform.position.y + warroirConf.headPositionY;
                                        }
                                        break;
                                    default:
                                        endHeight = 0.0f;
                                        break;
                                }
                            }
                        }

                    }
                        
                }else
                {
                    // With no target the projectile ends at ground height.
                    endHeight = 0.0f;
                }
            }
            else
            {
                Logger.LogError("no target skill for this weapon.");
            }

        }

        public override Vector3 UpdatePosition()
        {
            // Progress is used unclamped here, so values outside 0..1 place the point beyond the
            // ends of the segment. Example: start (0, 0.7, 0), end (10, 1.5, 0) and progress 0.5
            // give (5, 1.1, 0).
            float progress = weapon.Progress;
            float x = startX + progress * (endX - startX);
            float z = startZ + progress * (endZ - startZ);
            float y = startHeight + progress * (endHeight - startHeight);

            return new Vector3(x, y, z);
        }

        public override Vector3 GetTargetPosition()
        {
            // The end point, including the hit height.
            return new Vector3(endX, endHeight, endZ);
        }

        public override Vector3 GetDirection()
        {
            return currentDirection;
        }
    }
}
