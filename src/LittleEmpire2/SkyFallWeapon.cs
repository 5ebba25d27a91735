/*
 * Drops a projectile from above. It starts at the position from GetWeaponStartPosition, which for
 * path type 3 is the source's x and z at DefaultSkyFallHeight. From there it moves linearly toward
 * the target's x and z and descends to height 0 as progress goes from 0 to 1.
 */
using UnityEngine;

using Assets.Scripts.GameLogic.LogicObjs.Weapon;

namespace LittleEmpire2
{
    class SkyFallWeapon : WeaponUpdator
    {
        /// <summary>
        /// Public and static, so a change applies to every sky-fall start position computed
        /// afterwards.
        /// </summary>
        public static float DefaultSkyFallHeight = 5;

        float startX;
        float startZ;
        float endX;
        float endZ;
        float startHeight;

        bool directionInited = false;

        public override void InitiateInternal(bool isRestart)
        {
            // A restart and a first launch are set up the same way: the end comes from the target
            // and the start from GetWeaponStartPosition.
            endX = weapon.TargetWorldX;
            endZ = weapon.TargetWorldZ;
            config.PBSkillConf skillConf = App.Game.ConfigureMgr.GetSkillConf(weapon.SpellConfig.type);
            Vector3 startPos = WeaponUpdator.GetWeaponStartPosition(weapon, skillConf);
            startX = startPos.x;
            startHeight = startPos.y;
            startZ = startPos.z;
        }

        public override Vector3 UpdatePosition()
        {
            float progress = weapon.Progress;
            float x = startX + progress * (endX - startX);
            float z = startZ + progress * (endZ - startZ);

            // Height falls linearly to 0 at progress 1. Example: a start height of 5 at progress
            // 0.4 gives 3.
            float y = (startHeight) * (1 - progress);

            return new Vector3(x, y, z);
        }

        public override Vector3 GetTargetPosition()
        {
            return new Vector3(endX, 0, endZ) - new Vector3(startX, startHeight, startZ);
        }

        public override Vector3 GetDirection()
        {
            // Horizontal direction only; y is always 0.
            return new Vector3(endX - startX, 0, endZ - startZ);
        }
    }
}
