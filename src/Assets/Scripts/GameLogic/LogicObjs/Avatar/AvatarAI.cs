using UnityEngine;
using Pathfinding;

namespace Assets.Scripts.GameLogic.LogicObjs.Avatar {
	/// <summary>
	/// Seeker is required because Awake fetches it and OnEnable subscribes to its callback without
	/// a null check.
	/// </summary>
	[RequireComponent (typeof(Seeker))]
	public class AvatarAI : MonoBehaviour {

		/** The Seeker component which is used to calculate paths */
		protected Seeker seeker;

		/** The path that was found last */
		protected Path path;

		public PathFollower Follower {
			get {
				return pathFollower;
			}
		}

		public bool TargetReached {
			get {
				return pathFollower.TargetReached;
			}
		}

		public bool canSearch = true;
		protected bool canSearchAgain = true;
		/// <summary>
		/// False from SearchPath until OnPathComplete runs. Callers check it so a TargetReached
		/// left over from the old path is not taken as arrival.
		/// </summary>
		public bool CanSearchAgain {
			get {
				return canSearchAgain;
			}
		}

		public GameObject Controller {
			get {
				return pathFollower.controller;
			}
			set {
				pathFollower.controller = value;
			}
		}

		private PathFollower pathFollower = new PathFollower ();

		public virtual void Update () {
			pathFollower.Update();
		}

		/** Initializes reference variables.
		 * If you override this function you should in most cases call base.Awake () at the start of it.
		 * */
		protected virtual void Awake () {
			//This is a simple optimization, cache the Seeker component lookup
			seeker = GetComponent<Seeker>();
		}

		protected virtual void OnEnable () {

			pathFollower.OnEnable();

			// Reset on enable so a search aborted by OnDisable does not block searches afterwards.
			canSearchAgain = true;

			//Make sure we receive callbacks when paths complete
			seeker.pathCallback += OnPathComplete;
		}

		public void OnDisable () {
			
			pathFollower.OnDisable();

			//Abort calculation of path
			if (seeker != null && !seeker.IsDone()) seeker.GetCurrentPath().Error();

			//Release current path
			if (path != null) path.Release(this);
			path = null;

			seeker.pathCallback -= OnPathComplete;
		}

		/** Starts searching for paths to the target position */
		public void SearchPath (Vector3 target) {
			// Only one request at a time; calls made while one is pending are dropped, not queued.
			if (canSearchAgain && canSearch) {
				canSearchAgain = false;
				seeker.StartPath (pathFollower.GetFeetPosition(), target);
			}
		}

		/** Called when the Seeker has calculated a path. 
		 * */
		public virtual void OnPathComplete (Path _p) {

			ABPath p = _p as ABPath;

			if (p == null) throw new System.Exception("This function only handles ABPaths, do not use special path types");

			// Cleared even on error, so a failed search can be retried.
			canSearchAgain = true;

			//Claim the new path
			p.Claim(this);

			// Path couldn't be calculated of some reason.
			// More info in p.errorLog (debug string)
			if (p.error) {
				// On error the previous path is kept and the follower keeps walking it.
				p.Release (this);
				return;
			}

			//Release the previous path
			if (path != null) path.Release (this);

			//Replace the old path
			path = p;

			// Make sure the path contains at least one point
			if (path == null || path.vectorPath == null || path.vectorPath.Count <= 0)   {
				return;
			}

			pathFollower.OnPathComplete(path.vectorPath);
		}
	}
}
