/*
 * Drives the visual of a weapon action in battle. Initiate spawns the weapon prefab as a child and
 * picks a position updater from the skill's path type. It then subscribes to the action's restart
 * and finish events and places the weapon. Update moves and turns it every frame, except for
 * electric arcs, which are launched once as an effect. On finish the component may create an end
 * effect and disables itself; OnDisable then recycles the prefab, unsubscribes and returns the
 * component to WeaponsPool.
 */
using System;
using Assets.Scripts.GameLogic.LogicObjs.Weapon;
using config;
using LBE;
using LBE.Actions;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public class WeaponComp : MonoBehaviour
	{
		/// <summary>
		/// Values start at 1 and match the skill config's pathType: straight 1, gravity 2, skyFall
		/// 3, electricArc 4, linking 5.
		/// </summary>
		public enum WeaponFlyPathType
		{
			straight = 1,
			gravity,
			skyFall,
			electricArc,
			linking,
		}

		private int spellType;

		private bool isElectric;

		private WeaponUpdator positionUpdator;

		private PBSkillConf skillConf;

		private WeaponAction weapon;
		private GameObject prefab;
		
		public void Initiate(WeaponAction act, string resName)
		{
			isElectric = false;
			prefab = App.Game.LogicSceneMgr.SpawnBattlePrefab(resName);
			prefab.transform.parent = transform;
			prefab.transform.localPosition = Vector3.zero;
			prefab.transform.localRotation = Quaternion.identity;
			
			weapon = act;
			
			spellType = weapon.SpellConfig.type;
			
			positionUpdator = null;
			// Spell type 0 means no skill config is used, and the weapon follows a gravity path.
			if (spellType != 0)
			{
				skillConf = App.Game.ConfigureMgr.GetSkillConf(spellType);
				if (skillConf != null)
				{
					try
					{
						// A pathType with no case here, such as 5 (linking) or 0, leaves
						// positionUpdator null, and the check below falls back to StraightWeapon;
						// any exception while choosing is swallowed with the same fallback.
						WeaponFlyPathType type = (WeaponFlyPathType)skillConf.pathType;
						switch (type)
						{
							case WeaponFlyPathType.straight: positionUpdator = new StraightWeapon();	break;
							case WeaponFlyPathType.gravity: positionUpdator = new GravityWeapon(); break;
							case WeaponFlyPathType.skyFall: positionUpdator = new SkyFallWeapon(); break;
							case WeaponFlyPathType.electricArc: positionUpdator = new ElectricArcWeapon(); isElectric = true; break;
						}
					}
					catch (Exception) {}
				}
			}
			else
			{
				positionUpdator = new GravityWeapon();
			}
			if (positionUpdator == null)
			{
				positionUpdator = new StraightWeapon();
			}

			positionUpdator.Initiate(weapon);
			// These handlers are removed in OnDisable, so a pooled component subscribes again on
			// each Initiate.
			weapon.OnRestart += OnRestart;
			weapon.OnFinish += OnFinished;
			
			skillConf = App.Game.ConfigureMgr.GetSkillConf(spellType);
			// Only trace weapons whose skill sets actTurning turn their source warrior to face the
			// target, with 16 passed as the rate.
			if (skillConf != null && skillConf.actTurning != 0 && weapon is TraceWeaponAction)
			{
				LogicObj obj = App.Game.LogicSceneMgr.GetLogicObjectByWarrior(weapon.Source);
				if (null != obj)
				{
					WarriorComp wc = obj.GetComp(LogicObjCompID.COMPID_WARRIOR) as WarriorComp;
					if (null != wc)
					{
						wc.RotateToFace(positionUpdator.GetTargetPosition(), 16f);
					}
				}
			}
			// Positions the weapon at once, before its first Update.
			UpdatePositionAndRotation();

			if (isElectric)
			{
				ElectricArcPlayer effect = prefab.GetComponent<ElectricArcPlayer>();
				if (null != effect)
				{
					effect.LaunchElectricArc(positionUpdator.GetTargetPosition());
					effect.enabled = true;
				}
			}
		}
		
		public void UpdatePositionAndRotation()
		{
			if (null != transform && positionUpdator != null)
			{
				transform.position = positionUpdator.UpdatePosition();
				transform.LookAt(transform.position + positionUpdator.GetDirection());
			}
		}
		
		private void Update()
		{
			// Electric weapons are not moved after Initiate.
			if (!isElectric)
			{
				UpdatePositionAndRotation();
			}
		}
		
		private void OnDisable()
		{
			// A null weapon means cleanup has already run, so it happens at most once per
			// Initiate.
			if (weapon == null)
			{
				return;
			}
			
			RecyclePrefab();
			
			weapon.OnFinish -= OnFinished;
			weapon.OnRestart -= OnRestart;
			weapon = null;
			
			WeaponsPool.Instance.Recycle(this);
		}
		
		private void OnRestart()
		{
			// A restart re-initialises the path; electric weapons spawn a fresh fly effect at the
			// current position aimed at the target, while others may show an end effect there.
			positionUpdator.InitiateInternal(true);
			if (isElectric)
			{
				GameObject go = App.Game.LogicSceneMgr.SpawnBattlePrefab(skillConf.flyEffect, 
				                                                         positionUpdator.UpdatePosition(), 2f);
				ElectricArcPlayer effect = go.GetComponent<ElectricArcPlayer>();
				if (null != effect)
				{
					effect.LaunchElectricArc(positionUpdator.GetTargetPosition());
				}
			}
			
			else 
			{
				CheckFinishEffect(true);
			}
		}
		
		private void OnFinished()
		{
			CheckFinishEffect(false);
			// Disabling triggers OnDisable, which does the recycling.
			enabled = false;
		}

		private void CheckFinishEffect(bool fromRestart)
		{
			// No end effects are created while the battle is being skipped.
			if (GameState.Battle3DState.IsSkippingBattle)
			{
				return;
			}

			// Only skills with attackDelay 0 get an end effect here; a restart uses the updater's
			// current position, and a finish uses the target position.
			if (skillConf != null && skillConf.attackDelay == 0)
			{
				Vector3 finalPos;
				if (fromRestart)
				{
					finalPos = positionUpdator.UpdatePosition();
				}
				else
				{
					finalPos = positionUpdator.GetTargetPosition();
				}
				EffectComp.CreateSkillEndEffect(weapon, spellType, finalPos);
			}
		}
		
		private void RecyclePrefab()
		{
			if (prefab == null)
			{
				return;
			}
			
			// The prefab is detached first so that it survives when this weapon object is reused;
			// electric prefabs go to PoolDeleter with 2f, and others are removed smoothly by the
			// effect manager.
			prefab.transform.parent = null;
			if (isElectric)
			{
				PoolDeleter.Active(prefab, 2f);
			}
			else
			{
				App.Game.EffectMgr.RemoveEffectSmooth(prefab);
			}
			prefab = null;
		}
	}
}
