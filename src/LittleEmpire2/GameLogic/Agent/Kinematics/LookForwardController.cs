/*
 * Each frame, turns the object to face the direction it moved in local space since the last frame.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Agent.Kinematics
{
	using Object = UnityEngine.Object;

	public class LookForwardController : MonoBehaviour
	{
		private Vector3 lastPosition;

		private void Start()
		{
			lastPosition = transform.localPosition;
		}

		private void Update()
		{
			Vector3 velocity = transform.localPosition - lastPosition;

			// A zero move has no direction, so the last rotation is kept.
			if (velocity != Vector3.zero)
			{
				transform.localRotation = Quaternion.LookRotation(velocity.normalized);
			}

			lastPosition = transform.localPosition;
		}
	}
}
