/*
 * Moves a camera from a point in front of a target toward a lower point on the same side over a
 * set duration, re-aiming it each frame. StartTween adds the component to the camera object, and
 * SwitchToNext restarts the move on a new target with the same camera. Update interpolates
 * linearly from the stored start pose toward an end pose rebuilt from the target's current
 * transform, and sets IsFinished once the elapsed time reaches the duration.
 */
using UnityEngine;

namespace Assets.Scripts.GameLogic.Camera
{
	class SpellTween : MonoBehaviour
	{
		GameObject camera;
		GameObject target;
		float timeAccumulated;
		float duration;
		Vector3 startPosition;
		Vector3 startLookat;
		bool finished;

		public bool IsFinished
		{
			get { return finished; }
		}

		public static SpellTween StartTween(GameObject camera, GameObject target, float duration)
		{
			SpellTween tween = camera.AddComponent<SpellTween>();
			tween.Tween(camera, target, duration);
			return tween;
		}

		private void Tween(GameObject camera, GameObject target, float duration)
		{
			this.camera = camera;
			this.target = target;
			this.duration = duration;

			finished = false;

			timeAccumulated = 0f;
			// For a target at the origin facing +z, the start is (0,2,4) looking at (0,0.5,0) and
			// the end is (0,0.5,4) looking at (0,0.6,0), so at ratio 0.5 the camera sits at
			// (0,1.25,4).
			startPosition = target.transform.position + new Vector3(0f, 2f, 0f) + target.transform.forward * 4f;
			startLookat = target.transform.position + new Vector3(0f, 0.5f, 0f);

			camera.transform.position = startPosition;
			camera.transform.LookAt(startLookat);
		}

		public void SwitchToNext(GameObject target, float duration)
		{
			Tween(this.camera, target, duration);
		}

		void Update()
		{
			timeAccumulated += Time.deltaTime;
			float ratio = timeAccumulated / duration;

			if (timeAccumulated / duration >= 1f)
			{
				Finish();
			}
			else
			{
				if (target != null)
				{
					Vector3 endPosition = target.transform.position + target.transform.forward * 4f + new Vector3(0f, 0.5f, 0f);
					Vector3 endLookat = target.transform.position + new Vector3(0f, 0.6f, 0f);

					camera.transform.position = startPosition + (endPosition - startPosition) * ratio;
					camera.transform.LookAt(startLookat + (endLookat - startLookat) * ratio);
				}
			}
		}

		public void Finish()
		{
			if (!finished)
			{
				finished = true;
			}
		}
	}
}
