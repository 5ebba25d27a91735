/*
 * Pulses an object's uniform scale, then removes itself. Over duration it grows along a quarter
 * sine to 1.5 times its starting x scale. It then eases back along a cosine over 0.15 s. OnDestroy
 * restores the starting scale.
 */
using UnityEngine;

namespace Assets.Scripts.Battle
{
	class BigSpellScale : MonoBehaviour
	{
		private float initialScale;
		private float scale;
		private float time;
		public float duration = 0.7f;
		bool scaleUp = true;

		// Use this for initialization
		void Start()
		{
			initialScale = gameObject.transform.localScale.x;
		
		}

		void OnDestroy()
		{
			gameObject.transform.localScale =new Vector3(initialScale,initialScale,initialScale);
		}

		/// <summary>
		/// Copies progress but not initialScale, which Start reads from this object's own scale.
		/// </summary>
		public void Copy(BigSpellScale copy)
		{
			duration = copy.duration;
			scale = copy.scale;
			time = copy.time;
			scaleUp = copy.scaleUp;
		}
		
		// Update is called once per frame
		void Update()
		{
			if (scaleUp)
			{
				time += Time.deltaTime;
				if (time > duration)
				{
					ScaleDown();
				}
				else
				{
					// At time equal to duration, sin(π/2)=1, so the peak scale is 1.5 times the
					// starting scale.
					float tempTime = time / duration * (float)System.Math.PI * 0.5f;
					scale = initialScale*(1.0f + (float)System.Math.Sin(tempTime) * 0.5f);
					gameObject.transform.localScale = new Vector3(scale, scale, scale);
				}
			}
			else
			{
				time += Time.deltaTime;
				if (time > duration)
				{
					Destroy(this);
				}
				else
				{
					float tempTime = time / duration * (float)System.Math.PI * 0.5f;
					// At time 0 this is the peak scale. At 0.15 s it returns to initialScale.
					float tempScale = initialScale + (scale - initialScale) * (float)System.Math.Cos(tempTime);
					gameObject.transform.localScale = new Vector3(tempScale, tempScale, tempScale);
				}
			}
		}

		private void ScaleDown()
		{
			scaleUp = false;
			duration = 0.15f;
			time = 0;
		}
	}
}
