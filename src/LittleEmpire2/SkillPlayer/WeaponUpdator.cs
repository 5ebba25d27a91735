/*
 * Base for weapon flight paths. StartInternal stores the weapon, target and skill config, then
 * calls InitiateInternal, so subclasses must set duration or speed before calling the base.
 * WeaponComp reads progress to decide when a flight ends, and the base position and direction
 * methods return zero vectors.
 */
using System;
using UnityEngine;

using config;

namespace LittleEmpire2.SkillPlayer
{
public class WeaponUpdator
{
	public float duration;
	
	public float speedX;
	
	public float speedZ;
	
	public float speed;
	
	public PBSkillConf data;
	
	public GameObject weapon;
	
	public GameObject target;
	
	public float progress;

	public virtual void StartInternal(GameObject _weapon, GameObject _target, PBSkillConf _data)
	{
		data = _data;
		weapon = _weapon;
		target = _target;
		
		InitiateInternal();
	}

	public static float Length(float x, float y)
	{
		// Euclidean length in the plane, for example Length(3, 4) is 5.
		return (float)System.Math.Sqrt(x * x + y * y);
	}

	protected virtual void InitiateInternal()
	{
	
	}
	
	public virtual Vector3 UpdatePosition(float timeDelay)
	{
		return Vector3.zero;
	}
	
	public virtual Vector3 GetTargetPosition()
	{
		return Vector3.zero;
	}
	
	public virtual Vector3 GetDirection()
	{
		return Vector3.zero;
	}
}
}
