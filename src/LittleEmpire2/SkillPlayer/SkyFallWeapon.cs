/*
 * Drops a weapon straight down from 3 units above the target's ground point. Its x and z stay
 * fixed at the target position captured at launch, and its height falls linearly to 0. Duration is
 * startHeight divided by speed, so speed 1.5 lands it in 2 s, after which progress passes 1 and
 * WeaponComp ends the flight.
 */
using UnityEngine;
using config;

namespace LittleEmpire2.SkillPlayer
{
	class SkyFallWeapon : WeaponUpdator
	{
		private float startX;
		
		private float startZ;
		
		private float endX;
		
		private float endZ;
		
		private bool directionInited;
		
		private float t;
		
		private float startHeight = 3;
		
		public override void StartInternal(GameObject _weapon, GameObject target, PBSkillConf _data)
		{
			speed = _data.weaponSpeed;
			// A weaponSpeed of 0 makes the duration infinite, so progress stays 0 and the weapon
			// never lands.
			duration=  startHeight / speed;
			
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
			
			var x = endX;
			var z = endZ;
			var y = startHeight * (1 - progress);
			
			return new Vector3(x, y, z);
		}
		
		public override Vector3 GetTargetPosition ()
		{
			// Vector from the launch point, raised to height 3, down to the target's ground point.
			return new Vector3(endX, 0, endZ) - new Vector3(startX, startHeight, startZ);
		}
		
		public override Vector3 GetDirection ()
		{
			// Horizontal only; WeaponComp turns the weapon to face this direction.
			return new Vector3(endX - startX, 0, endZ - startZ);
		}
	}
}
