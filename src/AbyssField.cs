/*
 * Swaps the scene between the normal building view and an abyss field. PushToAbyss loads the field
 * prefab, hides the city, saves the main camera's pose in a hidden child camera and applies the
 * first name-sorted field camera. It then replaces the lightmaps and records chapter anchor screen
 * points for the frame it opens. PopFromAbyss destroys the field and restores fog, lightmaps, the
 * operation manager, the camera pose and the city. Index zero of the sorted cameras is the
 * overview and chapter i uses index i+1. IsInAbyss makes a repeated push or pop do nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.Camera;

public class AbyssField : MonoBehaviour {
	public const string FieldPath = "/ROOT/root/AbyssField";
	public const string OriginCameraObjName = "OriginCamera";
	public const string ChapterAnchorPathPrefix = "/ROOT/root/AbyssField/War/Anchors/C";
	public const int InstanceStatusReset = 0;
	public const int InstanceStatusInBattle = 1;
	/// <summary>
	/// Set in Start and cleared in OnDestroy only while it still points at this instance, so
	/// destroying an older field never clears a newer one.
	/// </summary>
	public static AbyssField ActiveField;

	private const string AbyssPrefabPath = "Abyss/War";
	private const string LightmapPathPrefix = "Abyss/Lightmaps/LightmapFar-";

	private GameObject abyss;
	/// <summary>
	/// Filled from the instantiated prefab and sorted by name, so the prefab's camera names decide
	/// which camera is the overview and which belongs to each chapter.
	/// </summary>
	private List<Camera> fieldCameras = new List<Camera>();
	/// <summary>
	/// Holds screen positions, not world positions, and is filled only while empty, so it survives
	/// a pop and is reused by later pushes.
	/// </summary>
	private List<Vector3> chapterAnchors = new List<Vector3>();
	private Camera overviewCamera;
	/// <summary>
	/// Disabled camera used only to store the main camera's pose before entering, so PopFromAbyss
	/// can copy it back.
	/// </summary>
	private Camera originCamera;
	private LightmapData[] originLightmapData;
	private LittleEmpire2.GameLogic.Operation.OperationMgr originOperationMgr;

	public bool IsInAbyss {
		get; private set;
	}
	void Start () {
		ActiveField = this;
	}

	void OnDestroy() {
		if (ActiveField == this) {
			ActiveField = null;
		}
	}

	private static string GetChapterAnchorPath(int index) {
		return ChapterAnchorPathPrefix + index;
	}

	/// <summary>
	/// FindChild looks among this parent's children; if none is found, a new child with a reset
	/// local transform is created, so repeated calls reuse one object.
	/// </summary>
	private static GameObject EnsureChildObject(Transform parent, string name) {
		GameObject child = null;
		Transform found = parent.FindChild(name);
		if (found == null) {
			child = new GameObject(name);
			child.transform.parent = parent;
			child.transform.ResetLocalTRS();
		} else {
			child = found.gameObject;
		}
		return child;
	}

	public void PushToAbyss(bool needsAnimation, int? levelID) {
		if (!IsInAbyss) {
			// The full setup runs only when no field instance exists; PopFromAbyss sets abyss to
			// null, so the next push rebuilds it.
			if (abyss == null) {
				var abyssPrefab = Resources.Load(AbyssPrefabPath);
				abyss = (GameObject)Instantiate (abyssPrefab, transform.position, transform.rotation);
				abyss.name = abyssPrefab.name;
				abyss.transform.parent = transform;

				var bstate = App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.BuildingState;
				if (bstate != null) {
					bstate.city.gameObject.SetActive (false);
					bstate.apath.gameObject.SetActive (false);
				}
				// Activates the new instance and every ancestor up to the root, so the field shows
				// even if this component's hierarchy was inactive.
				for (var g = abyss.transform; g != null; g = g.parent) {
					g.gameObject.SetActive(true);
				}
				fieldCameras.Clear();
				abyss.GetComponentsInChildren(true, fieldCameras);
				fieldCameras.Sort((lhs, rhs) => string.Compare(lhs.name, rhs.name));
				overviewCamera = fieldCameras[0];

				var nai = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
				if (nai != null) {
					var constrain = new NormalCamAI.Constrain();
					var px = transform.position.x;
					var py = transform.position.y;
					var pz = transform.position.z;
					// Gives a square pan area 1,000,000 units wide in x and z centered on this
					// object, with the ground plane at this object's height.
					var d = 500000f;
					constrain.CameraMaxY = 10000;
					constrain.CameraMinY = -10000;
					constrain.cameraBaseBound = new Rect (px - d, pz - d, d * 2, d * 2);
					constrain.plane = new Plane (Vector3.up, new Vector3 (px, py, pz));
					nai.SetConstrain(constrain);
				}

				var cam = App.Game.LogicSceneMgr.Camera.UnityCamera;
				originCamera = EnsureChildObject(abyss.transform, OriginCameraObjName).EnsureComponent<Camera>();
				originCamera.enabled = false;
				// Order matters: the main camera's pose is saved first, then overwritten with the
				// overview camera's pose.
				CopyCamera(cam, originCamera);
				CopyCamera(overviewCamera, cam);

				RenderSettings.fog = false;
				originLightmapData = LightmapSettings.lightmaps;
				var newLightmapData = new List<LightmapData>();
				// Loads numbered lightmaps from index 0 upward and stops at the first missing
				// index; if index 0 is missing, the scene gets an empty lightmap array.
				for (int i = 0; ; ++i) {
					var lightmapFar = Resources.Load(LightmapPathPrefix + i) as Texture2D;
					if (lightmapFar != null) {
						var ld = new LightmapData();
						ld.lightmapFar = lightmapFar;
						newLightmapData.Add(ld);
					} else {
						break;
					}
				}
				LightmapSettings.lightmaps = newLightmapData.ToArray();

				// The main camera already has the overview pose here, so the stored screen points
				// match that view; the search stops at the first missing anchor node.
				if (chapterAnchors.Count == 0) {
					for (int i = 0; ; ++i) {
						var anchorNode = GameObject.Find(GetChapterAnchorPath(i));
						if (anchorNode != null) {
							Logger.LogYellow("Initializing anchor: " + anchorNode.name);
							chapterAnchors.Add(cam.WorldToScreenPoint(anchorNode.transform.position));
						} else {
							break;
						}
					}
				}
			}
			// Cleared while in the field; PopFromAbyss installs a new building operation manager.
			App.Game.LogicSceneMgr.OperationMgr = null;
			int? chapterId = null;
			// A known level selects its instance config, which becomes the chapter and is shown at
			// once without animation; an unknown level passes a null chapter to the frame.
			if (levelID != null) {
				var levelConfig = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceLevelConfig(levelID.Value);
				if (levelConfig != null) {
					var config = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceConfig(levelConfig.InstanceID);
					chapterId = config.InstanceID;
					ActivateChapter(config, false);
				} else {
					Logger.LogWarning("Level config not found for level ID: " + levelID.Value);
				}
			}
			LittleEmpire2.GameLogic.UI.AbyssFrame.ShowFrame(chapterAnchors, chapterId);
			IsInAbyss = true;
		}
	}

	public void PopFromAbyss() {
		if (IsInAbyss) {
			// Destroy takes effect at the end of the frame, so originCamera, a child of abyss, can
			// still be read by the CopyCamera call below.
			Destroy (abyss);
			abyss = null;
			overviewCamera = null;
			fieldCameras.Clear();
			App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.AbyssFrame, false);
			RenderSettings.fog = true;
			LightmapSettings.lightmaps = originLightmapData;
			App.Game.LogicSceneMgr.OperationMgr = new LittleEmpire2.GameLogic.Operation.BuildingOperationMgr();
			var stateCamera = App.Game.LogicSceneMgr.Camera.UnityCamera;
			CopyCamera(originCamera, stateCamera);
			var bstate = App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.BuildingState;
			if (bstate != null) {
				bstate.city.gameObject.SetActive (true);
				bstate.apath.gameObject.SetActive (true);
			}
			IsInAbyss = false;
		}
	}

	/// <summary>
	/// Acts only when the frame wrapper and user data exist. No instance data, a reset status, or a
	/// click from the info button opens the chapter frame; any other status animates the camera to
	/// the chapter.
	/// </summary>
	public void OnChapterBtn(LittleEmpire2.GameLogic.Conf.AbyssInstanceConfig config, bool fromInfoBtn) {
		var dsUser = App.Game.DataSysMgr.DataSysUser;
		if (AbyssFrameWrapper.ActiveInstance != null && dsUser != null) {
			var dsAbyss = (LittleEmpire2.GameLogic.DataSystem.DataSysAbyss)App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_ABYSS);
			var instanceData = dsAbyss.GetInstanceData(config.InstanceID);
			if (instanceData == null || instanceData.status == InstanceStatusReset || fromInfoBtn) {
				LittleEmpire2.GameLogic.UI.AbyssChapterFrame.ShowFrame(config);
			} else {
				if (instanceData.status != InstanceStatusReset) {
					ActivateChapter(config, true);
				}
			}
		}
	}

	/// <summary>
	/// Notifies the frame wrapper, then maps the instance index to fieldCameras[index + 1]; for
	/// example, index 2 uses the third sorted camera. Needs PushToAbyss to have filled
	/// fieldCameras.
	/// </summary>
	public void ActivateChapter(LittleEmpire2.GameLogic.Conf.AbyssInstanceConfig config, bool needsAnimation) {
		if (AbyssFrameWrapper.ActiveInstance != null) {
			AbyssFrameWrapper.ActiveInstance.OnChapterBtnClick(config);
		}
		var chapterIndex = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceIndex(config.InstanceID);
		var chapterCamera = fieldCameras[chapterIndex + 1];
		if (needsAnimation) {
			LerpToCam(chapterCamera);
		} else {
			var cameraAI = (NormalCamAI)App.Game.LogicSceneMgr.Camera.CameraAI;
			cameraAI.Camera.Position = chapterCamera.transform.position;
			cameraAI.Camera.Rotation = chapterCamera.transform.rotation;
			cameraAI.Camera.Fov = chapterCamera.fieldOfView;
		}
	}

	public void OnQuitChapterBtn() {
		LerpToCam(overviewCamera);
	}

	/// <summary>
	/// Blends position, rotation and field of view from the camera AI's current state to the target
	/// over 0.5; the cast throws if the camera AI is not a NormalCamAI.
	/// </summary>
	private static void LerpToCam(Camera targetCamera) {
		var cameraAI = (NormalCamAI)App.Game.LogicSceneMgr.Camera.CameraAI;
		cameraAI.LerpTo(new LinearPositionLerp(cameraAI.Camera.Position, targetCamera.transform.position, false),
			new LinearRotationLerp(cameraAI.Camera.Rotation, targetCamera.transform.rotation),
			new LinearFOVLerp(cameraAI.Camera.UnityCamera.fieldOfView, targetCamera.fieldOfView),
			0.5f,
			()=> { Logger.LogYellow("Camera lerping done."); });
	}

	/// <summary>
	/// Copies only pose, field of view and clip planes; other camera settings are left as they are.
	/// </summary>
	private static void CopyCamera(Camera sourceCamera, Camera targetCamera) {
		targetCamera.transform.position = sourceCamera.transform.position;
		targetCamera.transform.rotation = sourceCamera.transform.rotation;
		targetCamera.fieldOfView = sourceCamera.fieldOfView;
		targetCamera.nearClipPlane = sourceCamera.nearClipPlane;
		targetCamera.farClipPlane = sourceCamera.farClipPlane;
	}

	/// <summary>
	/// Returns null for an index past the end of the list.
	/// </summary>
	private Camera GetCameraForChapter(int index) {
		return index < fieldCameras.Count ? fieldCameras[index] : null;
	}
}
