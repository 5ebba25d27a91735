/*
 * Moves the object in the local x‑z plane toward random targets within Radius of targetLead,
 * turning its heading at RotateSpeed and moving forward at Speed. A new target is picked when the
 * object comes within one unit of the target, or when stuckTime reaches maxStuckTime. With
 * HasSoarAnimation set, it cross-fades between "flap" and "soar" depending on how far off the
 * heading is. It also speeds up or slows down between MinSpeed and MaxSpeed. Awake may first copy
 * every setting from an XDataWanderingController.
 */
using System;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Agent.Kinematics
{
	using Object = UnityEngine.Object;

	public class WanderingController : MonoBehaviour
	{
		private const float AbsAccelerate = 10f;

		public float Radius = 5.0f * 1000;

		public float Speed = 1.0f;

		public float MinSpeed = 1.0f;

		public float MaxSpeed = 3.0f;

		public float RotateSpeed = Mathf.PI / 2;

		public float FlapSpeed = 0.5f;

		public bool HasSoarAnimation = false;

		public Transform targetMark = null;

		public Transform targetLead = null;

		private Vector3 targetPosition;

		private Vector3 localPosition;

		private float angle;

		private float targetAngle;

		private float stuckTime;

		private float maxStuckTime;

		private float accelerate;

		private void Start()
		{
			// The time needed to circle the radius once at the starting speed; for example, Radius
			// 5000 and Speed 1 give about 31416 s. It is computed only here.
			maxStuckTime = Radius * Mathf.PI * 2 / Speed;

			angle = transform.localRotation.eulerAngles.y * Mathf.Deg2Rad;

			localPosition = transform.localPosition;

			GenerateRandomTarget();

			GetComponent<Animation>()["flap"].speed = FlapSpeed;
			GetComponent<Animation>()["flap"].time = UnityEngine.Random.value;
		}

		/// <summary>
		/// Moves one of the two angles by 2π so that the difference between them is the shorter
		/// turn. For example, with angle 3.0 and target −3.0 the gap is 6.0, but target + 2π = 3.28
		/// leaves 0.28, so the target is shifted.
		/// </summary>
		private void UpdateTargetAngle()
		{
			Vector2 currentPos = new Vector2(transform.localPosition.x, transform.localPosition.z);
			Vector2 targetPos = new Vector2(targetPosition.x, targetPosition.z);
			Vector2 velocity = targetPos - currentPos;

			if (velocity != Vector2.zero)
			{
				targetAngle = Mathf.Atan2(velocity.y, velocity.x);
				float min = Mathf.Abs(targetAngle - angle);
				if (min > Mathf.Abs(targetAngle + 2f * Mathf.PI - angle))
				{
					targetAngle += 2f * Mathf.PI;
				}
				else if (min > Mathf.Abs(targetAngle - (angle + 2f * Mathf.PI)))
				{
					angle += 2f * Mathf.PI;
				}
			}
		}

		/// <summary>
		/// Only x and z are set; the target's y keeps its previous value.
		/// </summary>
		private void GenerateRandomTarget()
		{
			Vector2 center = new Vector2(targetLead.localPosition.x, targetLead.localPosition.z);
			Vector2 random = center + UnityEngine.Random.insideUnitCircle * Radius;
			targetPosition.x = random.x;
			targetPosition.z = random.y;

			if (targetMark != null)
			{
				targetMark.localPosition = targetPosition;
			}

			stuckTime = 0f;
		}

		private bool IsCloseEnough(float distance)
		{
			return distance <= 1f;
		}

		private static float GetDistanceIgnoreY(Vector3 pos0, Vector3 pos1)
		{
			return Vector2.Distance(new Vector2(pos0.x, pos0.z), new Vector2(pos1.x, pos1.z));
		}

		private void Update()
		{
			float distance = GetDistanceIgnoreY(targetPosition, transform.localPosition);

			// When the object is close enough, the short-circuit skips the stuckTime increment and
			// the else branch picks a new target.
			if (!IsCloseEnough(distance) && (stuckTime += Time.deltaTime) < maxStuckTime)
			{
				UpdateTargetAngle();

				float diff = targetAngle - angle;
				// Turns at a fixed rate in the direction given by the sign of the difference.
				angle += Mathf.Sign(diff) * RotateSpeed * Time.deltaTime;

				// Position builds up in a field that is copied from the transform in Start, so y
				// stays at its starting value.
				localPosition.x += Speed * Mathf.Cos(angle) * Time.deltaTime;
				localPosition.z += Speed * Mathf.Sin(angle) * Time.deltaTime;

				if (HasSoarAnimation)
				{
					// Within 45° of the target the object flaps and accelerates; otherwise it
					// soars and slows down. CrossFade runs only when the mode switches. Speed
					// changes by 10 per second², so going from 1 to 3 takes 0.2 s.
					if (Mathf.Abs(diff) < Mathf.PI / 4)
					{
						if (accelerate != 1f)
						{
							GetComponent<Animation>().CrossFade("flap");
							accelerate = 1f;
						}
					}
					else
					{
						if (accelerate != -1f)
						{
							GetComponent<Animation>().CrossFade("soar");
							accelerate = -1f;
						}
					}

					Speed += accelerate * AbsAccelerate * Time.deltaTime;
					if (Speed > MaxSpeed)
					{
						Speed = MaxSpeed;
					}
					else if (Speed < MinSpeed)
					{
						Speed = MinSpeed;
					}
				}

				transform.localPosition = localPosition;
			}
			else
			{
				GenerateRandomTarget();
			}
		}

		/// <summary>
		/// Runs before Start, so the stuck time and the target use the copied values.
		/// </summary>
		private void Awake()
		{
			XDataWanderingController xdata = GetComponent<XDataWanderingController>();
			if (xdata != null)
			{
				enabled = xdata.enabled;
				Radius = xdata.Radius;
				Speed = xdata.Speed;
				MinSpeed = xdata.MinSpeed;
				MaxSpeed = xdata.MaxSpeed;
				RotateSpeed = xdata.RotateSpeed;
				FlapSpeed = xdata.FlapSpeed;
				HasSoarAnimation = xdata.HasSoarAnimation;
				targetMark = xdata.targetMark;
				targetLead = xdata.targetLead;
			}
		}
	}
}
