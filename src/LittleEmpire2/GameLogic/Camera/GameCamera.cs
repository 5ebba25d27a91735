/*
 * Wraps one Unity camera with property pass-throughs, a registry of CameraAI controllers keyed by
 * ID, and one active controller that LateUpdate drives while the camera exists and is enabled.
 * Activating a controller deactivates the previous one first, then passes it the parameter. A
 * conservative box visibility test combines per-corner outcodes against the viewport and the near
 * and far planes.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
	public class GameCamera
	{
		private UnityEngine.Camera camera;

		private CameraAI cameraAI;

		private Vector3 up = Vector3.up;

		private Vector3 target = Vector3.zero;

		/// <summary>
		/// RegisterAI uses Dictionary.Add, so registering a second AI with the same ID throws.
		/// </summary>
		private Dictionary<int, CameraAI> camAIMap = new Dictionary<int, CameraAI>();

		/// <summary>
		/// Outcode bits, one per clipping side; they are ORed per point and ANDed across points.
		/// </summary>
		private const int CLIP_NONE = 0;

		private const int CLIP_LEFT = 1;

		private const int CLIP_RIGHT = 2;

		private const int CLIP_TOP = 4;

		private const int CLIP_BOTTOM = 8;

		private const int CLIP_FAR = 16;

		private const int CLIP_NEAR = 32;

		public CameraAI CameraAI
		{
			get
			{
				return this.cameraAI;
			}
			set
			{
				this.cameraAI = value;
			}
		}

		public GameObject Go
		{
			get
			{
				return this.camera.gameObject;
			}
		}

		public UnityEngine.Camera UnityCamera
		{
			get
			{
				return this.camera;
			}
			// Replacing the camera deactivates the previous camera's GameObject; assigning the
			// same camera does nothing.
			set
			{
				if (this.camera != value)
				{
					if (this.camera != null)
					{
						this.camera.gameObject.SetActive(false);
					}
					this.camera = value;
				}
			}
		}

		public bool Active
		{
			get
			{
				return this.camera.enabled;
			}
			set
			{
				this.camera.enabled = value;
			}
		}

		public bool Orthographic
		{
			get
			{
				return this.camera.orthographic;
			}
			set
			{
				this.camera.orthographic = value;
			}
		}

		public float OrthographicSize
		{
			get
			{
				return this.camera.orthographicSize;
			}
			set
			{
				this.camera.orthographicSize = value;
			}
		}

		public Rect Viewport
		{
			get
			{
				return this.camera.pixelRect;
			}
			set
			{
				this.camera.pixelRect = value;
			}
		}

		public float Fov
		{
			get
			{
				return this.camera.fieldOfView;
			}
			set
			{
				this.camera.fieldOfView = value;
			}
		}

		public float Aspect
		{
			get
			{
				return this.camera.aspect;
			}
			set
			{
				this.camera.aspect = value;
			}
		}

		public float Near
		{
			get
			{
				return this.camera.nearClipPlane;
			}
			set
			{
				this.camera.nearClipPlane = value;
			}
		}

		public float Far
		{
			get
			{
				return this.camera.farClipPlane;
			}
			set
			{
				this.camera.farClipPlane = value;
			}
		}

		public Vector3 Position
		{
			get
			{
				return this.camera.transform.position;
			}
			set
			{
				this.camera.transform.position = value;
			}
		}

		public Quaternion Rotation
		{
			get
			{
				return this.camera.transform.rotation;
			}
			set
			{
				this.camera.transform.rotation = value;
			}
		}

		public Vector3 EulerAngles
		{
			get
			{
				return this.camera.transform.eulerAngles;
			}
			set
			{
				this.camera.transform.eulerAngles = value;
			}
		}

		/// <summary>
		/// Only LookAt updates Up and Target; moving the camera any other way leaves them at their
		/// last LookAt values.
		/// </summary>
		public Vector3 Up
		{
			get
			{
				return this.up;
			}
		}

		public Vector3 Target
		{
			get
			{
				return this.target;
			}
		}

		public Matrix4x4 WorldToCameraMatrix
		{
			get
			{
				return this.camera.worldToCameraMatrix;
			}
		}

		public Matrix4x4 CameraToWorldMatrix
		{
			get
			{
				return this.camera.cameraToWorldMatrix;
			}
		}

		public Matrix4x4 ProjectionMatrix
		{
			get
			{
				return this.camera.projectionMatrix;
			}
		}

		/// <summary>
		/// Releases each registered AI and empties the registry before destroying the camera's
		/// GameObject.
		/// </summary>
		public void Release()
		{
			foreach (CameraAI ai in this.camAIMap.Values)
			{
				ai.Release();
			}
			this.camAIMap.Clear();
			if (this.camera != null)
			{
				UnityEngine.Object.Destroy(this.camera.gameObject);
				this.camera = null;
			}
		}

		/// <summary>
		/// Skips when there is no camera or it is disabled, so the AI is not advanced for an
		/// inactive camera.
		/// </summary>
		public void LateUpdate()
		{
			if (null == this.camera)
			{
				return;
			}
			if (!this.Active)
			{
				return;
			}
			if (this.cameraAI != null)
			{
				this.cameraAI.LateUpdate();
			}
		}

		/// <summary>
		/// An unknown id is logged and leaves the current AI active. Activating the current id
		/// again deactivates and reactivates the same AI.
		/// </summary>
		public void ActiveCameraAI(int id, CameraAIParam param)
		{
			if (!this.camAIMap.ContainsKey(id))
			{
				Logger.Log("unknown cam ai: " + id);
				return;
			}
			if (this.cameraAI != null)
			{
				this.cameraAI.DeActive();
			}
			this.cameraAI = this.camAIMap[id];
			this.cameraAI.Active(param);
		}

		public void DeactiveCameraAI()
		{
			if (this.cameraAI != null)
			{
				this.cameraAI.DeActive();
				this.cameraAI = null;
			}
		}

		public CameraAI GetCameraAI(int id)
		{
			if (!this.camAIMap.ContainsKey(id))
			{
				Logger.Log("unknown cam ai: " + id);
				return null;
			}
			return this.camAIMap[id];
		}

		public void RegisterAI(CameraAI ai)
		{
			if (ai == null)
			{
				return;
			}
			this.camAIMap.Add(ai.ID, ai);
		}

		public void UnRegisterAI(int id)
		{
			if (this.camAIMap.ContainsKey(id))
			{
				this.camAIMap.Remove(id);
			}
		}

		public void LookAt(Vector3 pos, Vector3 up)
		{
			this.up = up;
			this.target = pos;
			this.camera.transform.LookAt(pos, up);
		}

		/// <summary>
		/// Returns false for invalid bounds, or when all eight corners share an outside side. Any
		/// other box counts as visible as soon as the ANDed code reaches zero, so a large box may
		/// pass without showing.
		/// </summary>
		public bool IsAABBVisible(Bounds aabb)
		{
			if (MathUtil.IsBoundsInvalide(aabb))
			{
				return false;
			}
			int outcode = 255;
			// Each step changes one coordinate, so the walk visits all eight corners.
			Vector3 corner = aabb.min;
			outcode &= this.ClipWorldPos(corner);
			if (outcode == 0)
			{
				return true;
			}
			corner.z = aabb.max.z;
			outcode &= this.ClipWorldPos(corner);
			if (outcode == 0)
			{
				return true;
			}
			corner.y = aabb.max.y;
			outcode &= this.ClipWorldPos(corner);
			if (outcode == 0)
			{
				return true;
			}
			corner.z = aabb.min.z;
			outcode &= this.ClipWorldPos(corner);
			if (outcode == 0)
			{
				return true;
			}
			corner.x = aabb.max.x;
			outcode &= this.ClipWorldPos(corner);
			if (outcode == 0)
			{
				return true;
			}
			corner.z = aabb.max.z;
			outcode &= this.ClipWorldPos(corner);
			if (outcode == 0)
			{
				return true;
			}
			corner.y = aabb.min.y;
			outcode &= this.ClipWorldPos(corner);
			if (outcode == 0)
			{
				return true;
			}
			corner.z = aabb.min.z;
			outcode &= this.ClipWorldPos(corner);
			return outcode == 0;
		}

		/// <summary>
		/// Viewport x and y span 0 to 1 across the view, and z is the distance in front of the
		/// camera in world units. This lets z be compared with the clip planes directly; a point
		/// behind the camera has negative z and is flagged near.
		/// </summary>
		private int ClipWorldPos(Vector3 pos)
		{
			int outcode = CLIP_NONE;
			Vector3 viewportPos = this.camera.WorldToViewportPoint(pos);
			if (viewportPos.x < 0f)
			{
				outcode |= CLIP_LEFT;
			}
			else if (viewportPos.x > 1f)
			{
				outcode |= CLIP_RIGHT;
			}
			if (viewportPos.y < 0f)
			{
				outcode |= CLIP_BOTTOM;
			}
			else if (viewportPos.y > 1f)
			{
				outcode |= CLIP_TOP;
			}
			if (viewportPos.z < this.Near)
			{
				outcode |= CLIP_NEAR;
			}
			else if (viewportPos.z > this.Far)
			{
				outcode |= CLIP_FAR;
			}
			return outcode;
		}

		/// <summary>
		/// Builds a camera object tagged MainCamera with a black background, a far plane of 1024
		/// and an AudioListener, kept across scene loads.
		/// </summary>
		private UnityEngine.Camera CreateDefCamera()
		{
			GameObject cameraObject = new GameObject();
			cameraObject.name = "default_camera";
			UnityEngine.Camera camera = cameraObject.AddComponent<UnityEngine.Camera>();
			camera.farClipPlane = 1024f;
			camera.cullingMask = LayerMask.NameToLayer("Everything");
			// XOR flips the GUI and Water bits; masking the layer index with 31 keeps the shift
			// within range.
			camera.cullingMask ^= 1 << (LayerMask.NameToLayer("GUI") & 31);
			camera.cullingMask ^= 1 << (LayerMask.NameToLayer("Water") & 31);
			camera.tag = "MainCamera";
			camera.backgroundColor = Color.black;
			if (cameraObject.GetComponent<AudioListener>() == null)
			{
				cameraObject.AddComponent<AudioListener>();
			}
			UnityEngine.Object.DontDestroyOnLoad(cameraObject);
			return camera;
		}
	}
}
