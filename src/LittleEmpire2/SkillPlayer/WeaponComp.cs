/*
 * Moves a spawned weapon each frame with a WeaponUpdator chosen by path type and turns it toward
 * its direction of travel. When the updator's progress passes 1, it plays the hit and end effects
 * on the target and destroys the weapon. Electric-arc weapons are not moved: their arc is launched
 * once toward the target's hit point, and the object stays put until progress passes 1.
 */
using UnityEngine;

using LittleEmpire2.SkillPlayer;
using config;

namespace LittleEmpire2.SkillPlayer
{
public class WeaponComp : MonoBehaviour {

	public WeaponUpdator positionUpdator = null;
	
	private PBSkillConf data;
	
	private GameObject target;
	
	private WeaponFlyPathType myType;

	/// <summary>
	/// Values start at 1 and line up with the integer pathType that SkillPlayer compares against.
	/// </summary>
	public enum WeaponFlyPathType
	{
		straight = 1 ,
		gravity,
		skyFall,
		electricArc
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(positionUpdator != null)
		{
			var pos = positionUpdator.UpdatePosition(Time.deltaTime);
			if(myType != WeaponFlyPathType.electricArc)
			{
				transform.position = pos;
				transform.rotation = Quaternion.LookRotation(positionUpdator.GetDirection());
			}
			
			// The test is "greater than 1", so a weapon at exactly 1 runs one more frame before it
			// ends.
			if(positionUpdator.progress > 1)
			{
				LaunchEndEffect();
				
				positionUpdator = null;
				
				Destroy(this.gameObject);
			}
		}
	}
	
	public void InitWeapon(GameObject _target, PBSkillConf _data, WeaponFlyPathType type)
	{
		data = _data;
		target = _target;
		myType = type;
		
		if(type == WeaponFlyPathType.gravity)
		{
			positionUpdator = new GravityWeapon();
		}
		else if(type == WeaponFlyPathType.straight)
		{
			positionUpdator = new StraightWeapon();
		}
		else if(type == WeaponFlyPathType.skyFall)
		{
			positionUpdator = new SkyFallWeapon();
        }
        else if (type == WeaponFlyPathType.electricArc)
		{
			positionUpdator = new ElectricArcWeapon ();
			
			var arcComp = GetComponent<ElectricArcPlayerForSkillShow>();
			if(null != arcComp)
			{
				// GetTargetPosition reads data and target, which is why both are assigned before
				// this call.
				arcComp.LaunchElectricArc(GetTargetPosition());
			}
		}
		
		// StartInternal sets the duration and captures the start and end points from the current
		// positions.
		positionUpdator.StartInternal(gameObject, target, data);
	}
	
	public Vector3 GetTargetPosition()
	{
		var offset = Vector3.zero;
		
		if(data.hitBone == 1)
		{
			offset = Vector3.up * 0.5f;
		}
		else if(data.hitBone == 2)
		{
			offset = Vector3.up;
		}
		else if(data.hitBone == 3)
		{
		}
		
		// Chest (1) raises the hit point 0.5, Head (2) 1, Ground (3) and others use the target's feet.
		return target.transform.position + offset;
	}

	public void LaunchEndEffect()
	{
		// The target may have been destroyed mid-flight, and then no effects play.
		if(target == null)
		{
			return ;
		}
		
		var hitEffectPlayer = target.GetComponent<HitEffectPlayer>();
		
		// The target needs both a HitEffectPlayer and a WarriorComp.
		hitEffectPlayer.Execute(data.hitEffect, data.hitBone);
		
		target.GetComponent<WarriorComp>().PlayHurt();
		
		
		if(!string.IsNullOrEmpty(data.endEffect))
		{
			GameObject effect = Instantiate(App.ResourceMgr.LoadRes(data.endEffect)) as GameObject;
			effect.transform.position = target.transform.position;
			effect.AddComponent<Deleter>();
		}
	}

	private void Awake()
	{
		// Copies only the enabled state from an XDataWeaponComp when one is present.
		XDataWeaponComp xdata = GetComponent<XDataWeaponComp>();
		if(xdata != null)
		{
			this.enabled = xdata.enabled;
		}
	}
}
}
