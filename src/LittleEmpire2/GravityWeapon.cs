/*
 * Moves a projectile on a ballistic arc. x and z interpolate linearly from the launch point to the
 * target, while height follows constant-acceleration motion under the skill's gravity.
 * InitiateInternal sets the start point, the end height and an initial vertical speed chosen so
 * the arc reaches the end height when progress reaches 1. UpdatePosition reads the target's x and
 * z again on each call, so the arc follows a moving target horizontally. GetDirection returns the
 * displacement since the previous position.
 */
using UnityEngine;
using System;
using Assets.Scripts.GameLogic.LogicObjs.Weapon;

namespace LittleEmpire2
{
    class GravityWeapon : WeaponUpdator
    {
        /// <summary>
        /// Replaced in InitiateInternal by the negated config value.
        /// </summary>
        float gravity = -5.0f;//作用力方向向下
        float startX;
        float startZ;
        float endX;
        float endZ;
        protected float startHeight = 0.7f;
        float speedXZ;
        float speedY;
        float duration;
        float endHeight;
        protected float heightDistance;
        private Vector3 currentDirection = Vector3.forward;
        private Vector3 oldPosition;

        public override void InitiateInternal(bool isRestart)
        {
            config.PBSkillConf skillConf = App.Game.ConfigureMgr.GetSkillConf(weapon.SpellConfig.type);

            if (skillConf != null)
            {
                // The config stores gravity as a magnitude, and negating it makes it pull height
                // down. Example: a config value of 10 becomes -10.
                gravity = -skillConf.gravity;

                // On a restart the flight continues from where the previous flight ended.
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

                //計算速度
                duration = weapon.Duration;//飞行时间
                float distanceXZ = Vector2.Distance(new Vector2(startX, startZ), new Vector2(endX, endZ));
                speedXZ = distanceXZ / duration;

                if (weapon.FirstTarget != null)
                {
                    // Wall targets are hit at a fixed height of 0.5.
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
                                    // each plus the warrior's config offset; any other value aims
                                    // at the ground. endHeight keeps its previous value when the
                                    // target's config, logic object, effect component or bone
                                    // transform is missing.
                                    if(skillConf.hitBone == 1)
                                    {
                                        Transform chestTransform = enemyEffectComp.GetBoneTransformByType(1);
                                        if (null != chestTransform)
                                        {
                                            endHeight = chestTransform.position.y + warroirConf.chestPositionY;
                                        }
                                    }else if(skillConf.hitBone == 2)
                                    {
                                        Transform headTransform = enemyEffectComp.GetBoneTransformByType(2);
                                        if (null != headTransform)
                                        {
                                            endHeight = headTransform.position.y + warroirConf.headPositionY;
                                        }
                                    }else
                                    {
                                        endHeight = 0.0f;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    endHeight = 0.0f;
                }

                // A zero duration would divide by zero, so the vertical speed falls back to 0.
                if (duration == 0)
                {
                    speedY = 0.0f;
                }
                else
                {
                    // Solves h(T) = endHeight for the initial speed. Example: start 0.7, end 1.5,
                    // gravity -10 and duration 1 give speedY = (1.5 - 0.7 + 5) / 1 = 5.8. At t = 1
                    // the height is 0.7 + 5.8 - 5 = 1.5.
                    speedY = (endHeight - startHeight - 0.5f * gravity * duration * duration) / duration;
                }
                // Seeds the previous position with the start point, so the first direction is
                // measured from the launch point.
                oldPosition = new Vector3(startX, startHeight, startZ);
            }
            else
            {
                Logger.LogError("no target skill for this weapon.");
            }

            UpdateWeaponEndPos();

        }

        public override Vector3 UpdatePosition()
        {
            UpdateWeaponEndPos();
            float progress = weapon.Progress;
            // Clamping to 0..1 stops the projectile at the target instead of letting it continue
            // along the parabola.
            if (progress > 1)
            {
                progress = 1;
            }
            else if (progress < 0)
            {
                progress = 0;
            }
            // Converts progress to elapsed time, so the height formula uses the same time scale as
            // speedY. Example: duration 2 and progress 0.25 give t = 0.5.
            float currentTime = duration * progress;

            // Horizontal motion is linear in progress while height is quadratic in time, which
            // gives a parabola over the ground line.
            Vector2 currentPos2 = Vector2.Lerp(new Vector2(startX, startZ), new Vector2(endX, endZ), progress);
            float x = currentPos2.x;
            float z = currentPos2.y;
            float y = startHeight + speedY * currentTime + 0.5f * gravity * currentTime * currentTime; //h = h0 + V0t + gt*t/2
            Vector3 pos = new Vector3(x, y, z);

            // Direction is the displacement since the previous UpdatePosition call, or since the
            // start point on the first call.
            currentDirection = pos - oldPosition;

            oldPosition = pos;
            return pos;
        }

        public override Vector3 GetTargetPosition()
        {
            return new Vector3(endX, startHeight, endZ);
        }

        public override Vector3 GetDirection()
        {
            return currentDirection;
        }

        void UpdateWeaponEndPos()
        {
            endX = weapon.TargetWorldX;
            // For a wall target z is held at the start z, so the flight runs along x only.
            if (weapon.FirstTarget != null && weapon.FirstTarget.IsWall)
            {
                endZ = startZ;
            }
            else
            {
                endZ = weapon.TargetWorldZ;
            }
        }
    }
}
