/*
 * Weapon updater for an arc skill that never moves the weapon and only advances progress over a
 * duration derived from the skill's weapon speed. StartInternal computes the duration and per-axis
 * speeds from a fixed X distance, picks the end height from the hit bone, then hands off to the
 * base class. InitiateInternal records the weapon's and target's ground positions, which give the
 * target point and the direction.
 */
using UnityEngine;

namespace LittleEmpire2.SkillPlayer{
	class ElectricArcWeapon : WeaponUpdator{
		protected float startHeight = 0.7f;
		protected float height = 0.5f;
		
		private float startX;
		private float startZ;
		private float endX;
		private float endZ;
		private bool directionInited = false;
		private float t = 0;
		private float endHeight = 0f;
		
		public override void StartInternal(GameObject _weapon, GameObject target, config.PBSkillConf _data) {
			
			float xDistance = _weapon.transform.position.x - _weapon.transform.position.x;
			float zDistance = _weapon.transform.position.z - _weapon.transform.position.z;
			// The distances are fixed at 6 along X and 0 along Z. If weaponSpeed is zero or
			// negative, duration keeps its inherited value before the 3-second cap is applied.
			xDistance = 6;
			zDistance = 0;
			speed = _data.weaponSpeed;
			if(speed>0)
			{
				duration = WeaponUpdator.Length(xDistance, zDistance)/speed;
			}
			
			
			if (duration > 3) {
				duration = 3.0f;
			}
			
			speedX = xDistance / duration;
			speedZ = zDistance / duration;
			startHeight = _weapon.transform.position.y;
			// Chest (1) ends at 0.5, Head (2) at 1, Ground (3) at 0. Any other bone keeps the previous
			// endHeight, 0 at first.
			if(_data.hitBone == 1)
			{
				endHeight = 0.5f;
			}
			else if(_data.hitBone == 2)
			{
				endHeight = 1f;
			}
			else if(_data.hitBone == 3)
			{
				endHeight = 0f;
			}
			
			base.StartInternal(_weapon, target, _data);
		}
		
		protected override void InitiateInternal() {
			startX = weapon.transform.position.x;
			startZ = weapon.transform.position.z;
			
			endX = target.transform.position.x;
			endZ = target.transform.position.z;
		}
		public override Vector3 UpdatePosition(float timeDelay) {
			t += timeDelay;
			progress = t / duration;
			// The returned position is always zero; only t and progress change.
			return Vector3.zero;
		}
		
		public override Vector3 GetTargetPosition() {
			return new Vector3(endX, endHeight, endZ);
		}
		public override Vector3 GetDirection() {
			return new Vector3(endX - startX, 0, endZ - startZ);
		}
	}
}
