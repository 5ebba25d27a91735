/*
 * Plays one skill for a caster: it triggers the skill animation, schedules weapon releases after
 * the configured attack time, and marks the skill finished once the last release is due. Each
 * release either applies hit effects, end effects and status flags directly, or spawns a flying
 * weapon that WeaponComp moves to the target. Scheduling uses Invoke by method name, so the method
 * names must match those strings. Update sends the animator back to idle once a single-clip skill
 * animation has played through.
 */
using UnityEngine;

using config;

namespace LittleEmpire2.SkillPlayer
{
	public class SkillPlayer : MonoBehaviour {
		
		private GameObject target;
		
		private PBSkillConf data;
		
		private float crossFadeTime = 0.2f;
		
		/// <summary>
		/// Decides whether FinishSkill triggers the target's "dead" animation.
		/// </summary>
		private bool targetDead = true;		
		
		private bool finished = true;
		
		/// <summary>
		/// Set when the animation entry holds two comma-separated names; it keeps Update from
		/// forcing idle and makes FinishSkill return to idle itself.
		/// </summary>
		private bool loopAnimation = false;
		
		private string secondName;
		
		public void PlaySecondAnimation()
		{
			GetComponent<Animator>().SetTrigger(secondName);
		}
		
		public bool Finished
		{
			get
			{
				return finished;
			}
		}
		
		public void StartSkill(PBSkillConf data, GameObject target, bool targetDead)
		{
			finished = false;
			
			this.loopAnimation = false;
			
			this.data = data;
			this.target = target;
			this.targetDead = targetDead;
			
			// Only the first entries of animations and attackDoTimes are read; an entry "a,b"
			// triggers a now and b at the attack time.
			string [] anis = data.animations[0].Split(new char[]{','});
			
			GetComponent<Animator>().ResetTrigger("idle");
			if(anis.Length > 1)
			{
				GetComponent<Animator>().SetTrigger(anis[0]);
				secondName = anis[1];
				
				this.loopAnimation = true;
				
				Invoke("PlaySecondAnimation", data.attackDoTimes[0]);
			}
			else
			{
				Logger.Log("animationNames[0]_" + data.gid +data.animations[0]);
				GetComponent<Animator>().SetTrigger(anis[0]);
			}
			int weaponCount = data.weaponsCount;
			float weaponRepeatDelayTime = data.weaponRepeatDelayTime;			
			// Example: attack time 0.5, delay 0.2 and 3 weapons give releases at 1.1, 0.9 and 0.7
			// s, with FinishSkill at 1.1 s; with 0 weapons nothing is released and the finish
			// lands at 0.5 s.
			float invokeTime = data.attackDoTimes[0] + weaponRepeatDelayTime * weaponCount;	
			var count = weaponCount;
			for(; count > 0; count--)
			{
				Invoke("StartWeapon",data.attackDoTimes[0] + weaponRepeatDelayTime * count);
			}
			
			Invoke("FinishSkill", invokeTime);
		}
		
		private void StartWeapon()
		{		
			// Every release needs a HitEffectPlayer on the target, even when the effects land on
			// the caster.
			if(target.GetComponent<HitEffectPlayer>() == null)
			{
				return;
			}
			
			// Without a fly effect the hit lands at once instead of travelling.
			if(string.IsNullOrEmpty(data.flyEffect))
			{
				
				bool hurted = false;
				
				if(!string.IsNullOrEmpty(data.hitEffect))
				{
					// Enemy-group skills play effects on the target and hurt it; other groups play
					// them on the caster.
					if(data.targetGroupEnum == PBTargetGroup.GROUP_ENEMY)
					{
						var hitEffectPlayer = target.GetComponent<HitEffectPlayer>();
						
						hitEffectPlayer.Execute(data.hitEffect, data.hitBone);
						
						target.GetComponent<WarriorComp>().PlayHurt();
					}
					else
					{
						var hitEffectPlayer = GetComponent<HitEffectPlayer>();
						
						hitEffectPlayer.Execute(data.hitEffect, data.hitBone);
					}
				}
				
				if(!string.IsNullOrEmpty(data.endEffect))
				{
					GameObject effect = Instantiate(App.ResourceMgr.LoadRes(data.endEffect)) as GameObject;
					if(data.targetGroupEnum == PBTargetGroup.GROUP_ENEMY)
					{
						effect.transform.position = target.transform.position + new Vector3(0, 0.01f, 0);
					}
					else
					{
						effect.transform.position = transform.position + new Vector3(0, 0.01f, 0);					
					}
					effect.AddComponent<Deleter>();
				}
				
				

				// Within one release the target's PlayHurt below runs at most once, on the first
				// flag, unless that flag was applied to the caster; it is separate from the
				// PlayHurt in the hit-effect branch above.
				foreach(var tmp in data.levelConfs[0].effects)
				{
					foreach(var flag in tmp.flags)
					{
						var flagEffectConf = App.Game.ConfigureMgr.GetFlagEffectConf(flag);

						if(flagEffectConf != null)
						{
							if(data.targetGroupEnum == PBTargetGroup.GROUP_ENEMY)
							{
								var hitEffectPlayer = target.GetComponent<HitEffectPlayer>();
							
								hitEffectPlayer.Execute(flagEffectConf.effectName, flagEffectConf.mountType);

								target.GetComponent<WarriorComp>().FlagOn(flag);
							}
							else
							{
								var hitEffectPlayer = GetComponent<HitEffectPlayer>();
							
								hitEffectPlayer.Execute(flagEffectConf.effectName, flagEffectConf.mountType);	

								GetComponent<WarriorComp>().FlagOn(flag);
								hurted = true;
							}
						}

						if(!hurted)
						{
							target.GetComponent<WarriorComp>().PlayHurt();
						}

						hurted = true;
					}
				}
			}
			else
			{
				// The spawn offset swaps axes: negated config Z becomes world X, and negated
				// config X becomes world Z.
				var positionOffset = new Vector3(-data.weaponStartPositionZs[0], data.weaponStartPositionYs[0], -data.weaponStartPositionXs[0]);
				GameObject weapon = Instantiate(App.ResourceMgr.LoadRes(data.flyEffect), transform.position + positionOffset, Quaternion.identity) as GameObject;
				var weaponComp = weapon.AddComponent<WeaponComp>();
				
				// A pathType matching none of the four kinds never calls InitWeapon, so WeaponComp
				// neither moves nor removes that weapon.
				if(data.pathType == (int)WeaponComp.WeaponFlyPathType.straight)
				{
					weaponComp.InitWeapon(target, data, WeaponComp.WeaponFlyPathType.straight);
				}
				else if(data.pathType == (int)WeaponComp.WeaponFlyPathType.gravity)
				{
					weaponComp.InitWeapon(target, data, WeaponComp.WeaponFlyPathType.gravity);
				}
				else if(data.pathType == (int)WeaponComp.WeaponFlyPathType.skyFall) // skyFall
				{
					weaponComp.InitWeapon(target, data, WeaponComp.WeaponFlyPathType.skyFall);
				}
				else if(data.pathType == (int)WeaponComp.WeaponFlyPathType.electricArc)
				{
					weaponComp.InitWeapon(target, data, WeaponComp.WeaponFlyPathType.electricArc);
				}
			}	
			
			// For this skill id the caster hides after each release; FinishSkill sets it active
			// again.
			if(data.gid == 40000010)
			{
				gameObject.SetActive(false);
			}
		}
		
		private void Update()
		{
			AnimatorStateInfo animationInfo = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
			
			// Triggers idle only after the skill has finished, only for single-clip skills, and
			// only once the current clip has run past its end.
			if(finished == true && loopAnimation == false)
			{
				if(animationInfo.IsName("idle") == false)
				{
					if(animationInfo.normalizedTime > 1)
					{
						gameObject.GetComponent<Animator>().SetTrigger("idle");
					}
				}	
			}
		}
		
		private void FinishSkill()
		{
			finished = true;	
			
			// target must still exist here, even when targetDead is false.
			if(targetDead && target.GetComponent<Animator>() != null)
			{
				target.GetComponent<Animator>().SetTrigger("dead");	
			}
			
			if(loopAnimation)
			{
				// Clears any pending "skill" trigger so the skill does not restart after returning
				// to idle.
				GetComponent<Animator>().ResetTrigger("skill");
				GetComponent<Animator>().SetTrigger("idle");
			}

			gameObject.SetActive(true);
		}
		
	}
}
