/*
 * Base for projectile movement. Initiate stores the weapon action and runs the subclass setup as a
 * first launch; callers then query position, target and direction through the abstract members.
 * GetWeaponStartPosition computes where a projectile leaves its source from the skill's path type
 * and per-attack offsets.
 */
using UnityEngine;


namespace LittleEmpire2
{
    public abstract class WeaponUpdator
    {
        /// <summary>
        /// Set by Initiate. Subclasses read targets, progress and duration from it, so it must be
        /// set before any other member is called.
        /// </summary>
        internal LBE.Actions.WeaponAction weapon;


        public void Initiate(LBE.Actions.WeaponAction weapon)
        {
            this.weapon = weapon;

            InitiateInternal(false);
        }

        public abstract void InitiateInternal(bool isRestart);

        public abstract Vector3 UpdatePosition();

        public abstract Vector3 GetTargetPosition();

        public abstract Vector3 GetDirection();

        public static Vector3 GetWeaponStartPosition(LBE.Actions.WeaponAction action, config.PBSkillConf skillConf)
        {
            if (skillConf == null || action == null)
            {
                // A missing config or action returns (0, -1, 0).
                return Vector3.down;
            }
            if (skillConf.pathType == 1 || skillConf.pathType == 2 || skillConf.pathType == 4)//直线 , 抛物线 , 加速直线
            {//直线/抛物线
                float startX = action.Source.WorldX;
                float startHeight;
                float startZ = action.Source.WorldZ;

                float weaponStartPositionZ;
                // Each offset is chosen by the source's current attack id. With no current spell,
                // or an id past the end of the list, entry 0 is used. Example: AttackId 2 with a
                // two-entry list uses entry 0.
                if (action.Source.CurrentSpell == null || action.Source.CurrentSpell.AttackId >= skillConf.weaponStartPositionZs.Count)
                {
                    weaponStartPositionZ = skillConf.weaponStartPositionZs[0];
                }else
	            {
                    weaponStartPositionZ = skillConf.weaponStartPositionZs[action.Source.CurrentSpell.AttackId];
	            }

                float weaponStartPositionX;
                if (action.Source.CurrentSpell == null || action.Source.CurrentSpell.AttackId >= skillConf.weaponStartPositionXs.Count)
                {
                    weaponStartPositionX = skillConf.weaponStartPositionXs[0];
                }else
                {
                    weaponStartPositionX = skillConf.weaponStartPositionXs[action.Source.CurrentSpell.AttackId];
	            }

                float weaponStartPositionY;
                if (action.Source.CurrentSpell == null || action.Source.CurrentSpell.AttackId >= skillConf.weaponStartPositionYs.Count)
                {
                    weaponStartPositionY = skillConf.weaponStartPositionYs[0];
                }else
	            {
                    weaponStartPositionY = skillConf.weaponStartPositionYs[action.Source.CurrentSpell.AttackId];
	            }

                LittleEmpire2.GameLogic.LogicObjs.LogicObj logicObj = App.Game.LogicSceneMgr.GetLogicObjectByWarrior(action.Source);
                if (null != logicObj && null != logicObj.Go)
                {
                    // The config Z offset is used as local x and the X offset as local z, with Y
                    // as height. TransformPoint then applies the source object's rotation, scale
                    // and position.
                    Vector3 localPosition = new Vector3(weaponStartPositionZ, weaponStartPositionY, weaponStartPositionX);
                    Vector3 globalPosition = logicObj.Go.transform.TransformPoint(localPosition);
                    startX  = globalPosition.x;
                    startZ = globalPosition.z;
                    startHeight = globalPosition.y;
                }
                else
	            {
                    // Without a scene object, the X offset is mirrored by facing: it is added when
                    // the source shows left and subtracted otherwise. Example: source x 3 with
                    // offset 0.5 gives 3.5 or 2.5. Height is the raw Y offset, not relative to the
                    // source.
                    startX += action.Source.IsShowingLeft ? weaponStartPositionX : -weaponStartPositionX;
                    startZ += weaponStartPositionZ;
                    startHeight = weaponStartPositionY;
	            }
                
                return new Vector3(startX, startHeight, startZ);
            }
            else if (skillConf.pathType == 3)
            {//从天而降
                // Uses the action's SourceWorldX and SourceWorldZ rather than the source warrior's
                // WorldX and WorldZ, at the shared sky-fall height.
                return new Vector3(action.SourceWorldX, SkyFallWeapon.DefaultSkyFallHeight, action.SourceWorldZ);
            }

            // Any other path type starts at the origin.
            return Vector3.zero;
        }
    }
}
