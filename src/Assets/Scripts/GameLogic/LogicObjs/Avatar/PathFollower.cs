using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.GameLogic.LogicObjs.Avatar {
	/// <summary>
	/// Walks the controller along the waypoints of the last path handed to OnPathComplete, at
	/// speed units per second, turning it to face where it goes. With no path, or at the last
	/// waypoint, TargetReached is true, so its users know to hand it a new one.
	/// </summary>
	public class PathFollower {

		public GameObject controller;

		public float speed = 3f;

		/** How close to a waypoint counts as being there */
		public float pickNextWaypointDist = 0.1f;

		/** Degrees per second the controller turns toward its direction of travel */
		public float turningSpeed = 360f;

		private List<Vector3> waypoints = new List<Vector3>();
		private int currentWaypoint = 0;
		private bool targetReached = true;
		private bool active = false;

		public bool TargetReached {
			get {
				return targetReached;
			}
		}

		public void OnEnable () {
			active = true;
		}

		public void OnDisable () {
			active = false;
		}

		public Vector3 GetFeetPosition () {
			return controller != null ? controller.transform.position : Vector3.zero;
		}

		/** Replaces the path being walked; the walk starts at its first waypoint */
		public void OnPathComplete (List<Vector3> path) {
			waypoints.Clear();
			if (path != null) {
				waypoints.AddRange(path);
			}
			currentWaypoint = 0;
			targetReached = waypoints.Count == 0;
		}

		public void Update () {
			if (!active || targetReached || controller == null) {
				return;
			}

			Transform tr = controller.transform;
			float step = speed * Time.deltaTime;
			while (currentWaypoint < waypoints.Count) {
				Vector3 target = waypoints[currentWaypoint];
				Vector3 dir = target - tr.position;
				dir.y = 0;
				float dist = dir.magnitude;
				if (dist <= pickNextWaypointDist || dist <= step) {
					// Close enough: stand on it and go on to the next one with what is left of this
					// frame's step.
					tr.position = new Vector3(target.x, tr.position.y, target.z);
					step -= dist;
					currentWaypoint++;
					continue;
				}

				tr.position += dir / dist * step;
				Quaternion look = Quaternion.LookRotation(dir);
				tr.rotation = Quaternion.RotateTowards(tr.rotation, look, turningSpeed * Time.deltaTime);
				return;
			}
			targetReached = true;
		}
	}
}
