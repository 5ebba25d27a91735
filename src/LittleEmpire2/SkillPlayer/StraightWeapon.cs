/*
 * Flies a weapon in a straight horizontal line from its launch point to the target's x and z, both
 * captured at launch, holding the launch height. Flight time comes from a fixed 6-unit distance
 * divided by weaponSpeed, clamped to 0.2–3 s. So the flight takes the same time however far away
 * the target actually is.
 */
using UnityEngine;

using config;

namespace LittleEmpire2.SkillPlayer
{
	internal class StraightWeapon : WeaponUpdator
	{
		private float startX;
		
		private float startZ;
		
		private float endX;
		
		private float endZ;
		
		private bool directionInited;
		
		private float t;

		protected  float height = 0.5f;

		protected float startHeight = 0.7f;
		
		public override void StartInternal(GameObject _weapon, GameObject target, PBSkillConf _data)
		{
			var distanceX = _weapon.transform.position.x - _weapon.transform.position.x;
			var distanceZ = _weapon.transform.position.x - _weapon.transform.position.x;
			// Example: speed 4 gives 1.5 s, speed 60 gives 0.1 raised to 0.2, and speed 1 gives 6
			// cut to 3.
			distanceX = 6;
			distanceZ = 0;

			speed = _data.weaponSpeed;
			// At speed 0 or below, duration keeps its prior value, 0 on a new instance, which the
			// clamp raises to 0.2.
			if(speed > 0)
			{
				duration = Length(distanceX, distanceZ) / speed;
			}

			if(duration < 0.2f)
			{
				duration = 0.2f;
			}
			else if(duration > 3f)
			{
				duration = 3;
			}
			
			speedX = distanceX / duration;
			speedZ = distanceZ / duration;
			
			// Replaces the field default with the weapon's actual spawn height.
			startHeight = _weapon.transform.position.y;
			
			base.StartInternal(_weapon, target, _data);
		}
		
		protected override void InitiateInternal ()
		{
			startX = weapon.transform.position.x;
			startZ = weapon.transform.position.z;
			endX = target.transform.position.x;
			endZ = target.transform.position.z;
		}
		
		public override Vector3 UpdatePosition (float timeDelay)
		{
			t += timeDelay;
			
			progress = t / duration;
			// Linear interpolation; on the last frame progress can pass 1, overshooting slightly
			// before WeaponComp ends the flight.
			var x = startX + progress * (endX - startX);
			var z = startZ + progress * (endZ - startZ);
			var y = startHeight;
			
			return new Vector3(x, y, z);
		}
		
		public override Vector3 GetTargetPosition()
		{
			// The first call returns the target point at height 0.5; every later call returns
			// Vector3.down.
			if(directionInited)
			{
				return Vector3.down;
			}
			
			directionInited = true;

			return new Vector3(endX, height, endZ);
		}
		
		public override Vector3 GetDirection()
		{
			return new Vector3(endX - startX, 0, endZ - startZ);
		}
	}
}
