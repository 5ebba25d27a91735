/*
 * Draws a temporary electric arc with a LineRenderer from this object to a target point.
 * LaunchElectricArc enables the line and schedules CloseArc after finishTime seconds. While the
 * line is enabled, Update moves both ends each frame. Roughly every reTexTime seconds it shifts
 * the shared material's horizontal texture offset to a random value, which makes the arc flicker.
 */
using UnityEngine;

namespace LittleEmpire2.SkillPlayer
{
	public class  ElectricArcPlayerForSkillShow: MonoBehaviour
	{
		public LineRenderer electricArc;
		public float reTexTime = 0.1f;
		private float reTexTimer = 0;
		public float finishTime = 2f;
		private Vector3 targetPosition = Vector3.zero;
		
		void Awake()
		{
			if(null == electricArc)
			{
				electricArc = GetComponent<LineRenderer>(); 
			}
		}

		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
			if(null != electricArc && electricArc.enabled)
			{
				electricArc.SetPosition(0,electricArc.transform.position);
				electricArc.SetPosition(1,targetPosition);
				if(reTexTimer>reTexTime)
				{
					reTexTimer = 0;
					electricArc.sharedMaterial.mainTextureOffset
						= new Vector2(Random.value, electricArc.sharedMaterial.mainTextureOffset.y);
				}
				else
				{
					reTexTimer+=Time.deltaTime;
				}
			}
		}
		
		public void LaunchElectricArc(Vector3 target)
		{
			Invoke("CloseArc",finishTime);
			targetPosition = target;
			electricArc.enabled = true;
		}
		
		private void CloseArc()
		{
			electricArc.enabled = false;
		}
		
	}
}
