/*
 * Draws an arc with a LineRenderer from this object's position to a target point for finishTime
 * seconds after LaunchElectricArc, then zeroes both ends and disables it. While enabled, it sets a
 * random horizontal texture offset once reTexTimer goes past reTexTime.
 */
using UnityEngine;
using Assets.Scripts.Base.ResMgr;
using System;

public class ElectricArcPlayer : MonoBehaviour, PersistentScript
{  
	public LineRenderer electricArc;
	public float reTexTime = 0.1f;

	public float finishTime = 2f;

	private float reTexTimer = 0f;

	private Vector3 targetPosition = Vector3.zero;
	private bool targetSeted = false;
	void Awake()
	{
		if (null == electricArc)
		{
			electricArc = GetComponent<LineRenderer>();
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (null != electricArc && electricArc.enabled)
		{
			if (targetSeted)
			{
				// Both ends are set again every frame, so the arc follows this object if it moves
				// while the arc is shown.
				electricArc.SetPosition(0, electricArc.transform.position);
				electricArc.SetPosition(1, targetPosition);
			}

			if (reTexTimer > reTexTime)
			{
				reTexTimer = 0f;
				// The change goes to sharedMaterial, so every renderer using that material gets
				// the same new offset; the vertical offset is kept.
				electricArc.sharedMaterial.mainTextureOffset = new Vector2(UnityEngine.Random.value, electricArc.sharedMaterial.mainTextureOffset.y);
			}else{
				reTexTimer += Time.deltaTime;
			}
		}
	}

	public void LaunchElectricArc(Vector3 target)
	{
		targetSeted = true;
		Invoke("CloseArc", finishTime);
		targetPosition = target;
		electricArc.enabled = true;
	}

	void CloseArc()
	{
		electricArc.SetPosition(0, Vector3.zero);
		electricArc.SetPosition(1, Vector3.zero);
		electricArc.enabled = false;
		targetSeted = false;
	}
}
