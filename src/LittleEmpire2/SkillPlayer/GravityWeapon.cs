/*
 * Moves a projectile along a ballistic arc from the weapon to the target. StartInternal fixes the
 * flight duration, clamped to 0.2–3 seconds, and reads the start and end heights. InitiateInternal
 * records the ground start and end points and solves for the vertical launch speed. UpdatePosition
 * advances time, interpolates the ground position by progress and evaluates the parabola, keeping
 * the last step as the direction.
 */
using UnityEngine;

namespace LittleEmpire2.SkillPlayer{
	class GravityWeapon : WeaponUpdator{
		protected float startHeight = 0.7f;
		private float gravity = -5f;

		private float startX;
		private float startZ;
		private float endX;
		private float endZ;
		private float speedXZ;
		private float speedY;
		
		private Vector3 oldPosition;
		private Vector3 currentDirection = Vector3.forward;
		private float endHeight;

		private float t = 0;

		public override void StartInternal(GameObject _weapon, GameObject target, config.PBSkillConf _data) {
			
			float xDistance = _weapon.transform.position.x - _weapon.transform.position.x;
			float zDistance = _weapon.transform.position.x - _weapon.transform.position.x;
			xDistance = 6;
			zDistance = 0;
			
			speed = _data.weaponSpeed;
			// The configured gravity is negated, so a positive configured value pulls the
			// projectile downward.
			gravity = -_data.gravity;

			if(speed>0)
			{
				duration = WeaponUpdator.Length(xDistance, zDistance)/speed;
			}
			
			if (duration < 0.2f) {
				duration = 0.2f;
			} else if (duration > 3.0f) {
				duration = 3.0f;
			}
			
			speedX = xDistance / duration;
			speedZ = zDistance / duration;

			startHeight = _weapon.transform.position.y;
			endHeight = target.transform.position.y;
			
			base.StartInternal(_weapon, target, _data);
		}
		
		protected override void InitiateInternal() {
			startX = weapon.transform.position.x;
			startZ = weapon.transform.position.z;
			
			endX = target.transform.position.x;
			endZ = target.transform.position.z;
			float distance = Vector2.Distance(new Vector2(startX, startZ), new Vector2(endX, endZ));
			
			speedXZ = distance / duration;

			// This value makes y at t = duration equal endHeight. For example, start 0.7, end 0,
			// gravity −5 and duration 1 give speedY = (−0.7 + 2.5) / 1 = 1.8.
			speedY =  (endHeight - startHeight 
				- 0.5f * gravity * duration * duration)/ duration;

			oldPosition = new Vector3(startX, startHeight, startZ);
			
			t = 0;
			progress = 0;
		}
		public override Vector3 UpdatePosition(float timeDelay) {
			
			t += timeDelay;
			progress = t / duration;
			// Lerp clamps progress to 0..1, so the ground position stops at the target while y
			// keeps following the parabola after t passes duration.
			Vector2 v2 = Vector2.Lerp(new Vector2(startX, startZ), new Vector2(endX, endZ), progress);

			float x = v2.x;
			float z = v2.y;

			float y = startHeight + speedY * t + 0.5f * gravity * t * t;

			Vector3 newLoc = new Vector3(x, y, z);
			currentDirection = newLoc - oldPosition;
			oldPosition = newLoc;
			
			return newLoc;
		}
		public bool IsHitTarget()
		{
			return t > duration;
		}
		
		public override Vector3 GetTargetPosition() {
			// The target height returned here is startHeight, not endHeight.
			return new Vector3(endX, startHeight, endZ);
		}
		public override Vector3 GetDirection() {
			return currentDirection;
		}
	}
}
