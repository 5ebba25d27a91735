/*
 * Places UI buttons over 3D anchor points of an alliance adventure map, either one per island or
 * one per level of the selected island, and loads monster models onto the level anchors. The
 * anchor setters only store the anchors and raise needsRebuild. The next Update builds buttons for
 * whichever array is non-null, and each later frame re-projects them from the main camera into the
 * UI camera. Models load asynchronously, are registered by level ID and are tinted gray or normal
 * from alliance instance data. IslandIndex must be set before SetLevelAnchors.
 */
using view;
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.City;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.UnityEx;

public class AllianceAdventureCanvas : MonoBehaviour {
	public bool needsRebuild;
	/// <summary>
	/// Checked inside each load callback, so models that finish loading while it is true are
	/// hidden; SetLevelAnchors resets it to false.
	/// </summary>
	public bool StopLoadCharacters;
	public GameObject CharactersSet;

	private enum CanvasState {
		None,
		Islands,
		Levels,
	}
	/// <summary>
	/// Sibling component that supplies the UI camera and the button templates and parents; Awake
	/// copies its enabled flag.
	/// </summary>
	private XDataAllianceAdventureCanvas baseType;
	private Vector3[] islandAnchors;
	private Vector3[] levelAnchors;
	private CanvasState canvasState;
	private AllianceAdventureIslandButton[] islandButtons;
	private AllianceAdventureLevelButton[] levelButtons;
	private Camera mainCamera;
	private int islandIndex = -1; 
	/// <summary>
	/// Maps level ID to loaded model; entries appear only as loads finish.
	/// </summary>
	private Dictionary<int, GameObject> characterDict = new Dictionary<int, GameObject>();

	void Awake() {
		baseType = GetComponent<XDataAllianceAdventureCanvas>();
		if (baseType != null) {
			enabled = baseType.enabled;
		}
	}

	void Start() {
		mainCamera = App.Game.LogicSceneMgr.Camera.UnityCamera;
	}

	public int IslandIndex {
		set { islandIndex = value; }
	}

	/// <summary>
	/// A rebuild takes the whole frame, and repositioning resumes on the next one.
	/// </summary>
	void Update() {
		if (needsRebuild) {
			if (islandAnchors != null) {
				BuildIslandButtons();
				canvasState = CanvasState.Islands;
			} else if (levelAnchors != null) {
				BuildLevelButtons();
				canvasState = CanvasState.Levels;
			}
			needsRebuild = false;
		} else {
			switch (canvasState) {
			case CanvasState.Islands:
				UpdateIslandButtons();
				break;
			case CanvasState.Levels:
				UpdateLevelButtons();
				break;
			}
		}
	}

	/// <summary>
	/// Nulls levelAnchors so the next rebuild produces island buttons.
	/// </summary>
	public void SetIslandAnchors(Vector3[] anchors) {
		islandAnchors = anchors;
		levelAnchors = null;
		needsRebuild = true;
	}

	public void SetLevelAnchors(Vector3[] anchors) {
		islandAnchors = null;
		levelAnchors = anchors;
		needsRebuild = true;
		StopLoadCharacters = false;
		// Models from a previous island are destroyed here and the lookup is reset.
		CharactersSet.RemoveAllChildren();
		characterDict.Clear();
		// The island config comes from islandIndex and needs at least anchors.Length level
		// configs.
		var config = App.Game.ConfigureMgr.AllianceInstanceConfigMgr.GetIslandConfig(islandIndex);
		for (int i = 0; i < anchors.Length; ++i) {
			var characterBase = new GameObject("CharacterBase");
			characterBase.transform.parent = CharactersSet.transform;
			// Each base sits 2.15 units above its anchor, and the model is later placed at the
			// base's origin.
			characterBase.transform.position = anchors[i] + new Vector3(0f, 2.15f, 0f);
			var levelConf = config.LevelConfigs[i];
			// A model that arrives while StopLoadCharacters is set or during a 3D battle state is
			// hidden and not registered.
			CharacterObjLoader.Instance.InstantiateModel(levelConf.MonsterGID, characterBase.transform, (charObj) => {
				if (StopLoadCharacters) {
					charObj.SetActive(false);
					return;
				}
				if (App.Game.GameStateMgr.ActiveState is LittleEmpire2.GameLogic.GameState.Battle3DState) {
					charObj.SetActive(false);
					return;
				}
				charObj.transform.localPosition = Vector3.zero;
				charObj.transform.localScale = Vector3.one * 10f;
				// Matching the target's height to the model's keeps the turn toward the camera
				// horizontal.
				var lookTarget = App.Game.LogicSceneMgr.Camera.Position;
				lookTarget.y = charObj.transform.position.y;
				charObj.transform.LookAt(lookTarget);
				characterDict.Add(levelConf.LevelId, charObj);
				UpdateLevelModelState(levelConf.LevelId);
			}, null);
		}
	}

	/// <summary>
	/// Instance state 2 grays every model; otherwise a level whose InstanceLevelState is 0 is
	/// grayed and others get the diffuse shader. Missing instance data or a model not yet loaded
	/// makes this do nothing, which is why the load callback calls it again.
	/// </summary>
	private void UpdateLevelModelState(int levelid) {
		var dsAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as LittleEmpire2.GameLogic.DataSystem.DataSysAlliance;
		var allianceData = dsAlliance.GetAllianceInstanceByIndex(islandIndex);
		var gray = allianceData != null && allianceData.state == 2;
		if (allianceData != null) {
			GameObject charObj = null;
			if (characterDict.TryGetValue(levelid, out charObj)) {
				if (!gray) {
					var state = allianceData.InstanceLevelState(levelid);
					gray = state == 0;
				}
				MaterialModifier.ModifySkinnedMeshMaterial(charObj, material => {
					material.shader = Shader.Find(gray? "Custom/GrayColor" : "Mobile/Diffuse");
				});
			}
		}
	}

	private void UpdateIslandButtons() {
		if (islandButtons == null) {
			return;
		}
		for (int i = 0; i < islandButtons.Length; ++i) {
			// Depth is zeroed so only the screen x and y carry over when converting into the UI
			// camera's world space.
			var pTarget = mainCamera.WorldToScreenPoint(islandAnchors[i]);
			pTarget.z = 0f;
			var p = baseType.uiCamera.ScreenToWorldPoint(pTarget);
			islandButtons[i].transform.position = p;
		}
	}

	private void UpdateLevelButtons() {
		if (levelButtons == null) {
			return;
		}
		for (int i = 0; i < levelButtons.Length; ++i) {
			var pTarget = mainCamera.WorldToScreenPoint(levelAnchors[i]);
			pTarget.z = 0f;
			var p = baseType.uiCamera.ScreenToWorldPoint(pTarget);
			levelButtons[i].transform.position = p;
			var tmp = levelButtons[i].transform.localPosition;
			// Each level button is shifted 40 units down in local UI space from its anchor's
			// projected point.
			levelButtons[i].transform.localPosition = tmp + new Vector3(0f, -40f);
		}
	}

	/// <summary>
	/// Clears both parents in either mode, so building one kind of button removes the other.
	/// </summary>
	public void ClearButtons() {
		baseType.LevelButtonParent.gameObject.RemoveAllChildren();
		baseType.IslandButtonParent.gameObject.RemoveAllChildren();
		islandButtons = null;
		levelButtons = null;
	}

	private void BuildIslandButtons() {
		var dsAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as LittleEmpire2.GameLogic.DataSystem.DataSysAlliance;
		var islandMgr = App.Game.ConfigureMgr.AllianceInstanceConfigMgr;
		ClearButtons();
		// Island i uses island config i and alliance state i, so the anchors must be in island
		// order.
		islandButtons = new AllianceAdventureIslandButton[islandAnchors.Length];
		for (int i = 0; i < islandAnchors.Length; ++i) {
			var islandConfig = islandMgr.GetIslandConfig (i);
			var buttonObj = NGUITools.AddChild (baseType.IslandButtonParent.gameObject, baseType.IslandButton.gameObject);
			buttonObj.SetActive(true);
			islandButtons[i] = buttonObj.GetComponent<AllianceAdventureIslandButton>();
			islandButtons [i].TitleLabel.text = LittleEmpire2.MultilanguageMgr.GetMutiText (islandConfig.NameId);
			var state = dsAlliance.GetAllianceInstanceStateByIndex(i);
			islandButtons[i].SetState(state);
		}
		UpdateIslandButtons();
	}

	private void BuildLevelButtons() {
		var dsAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as LittleEmpire2.GameLogic.DataSystem.DataSysAlliance;
		var islandMgr = App.Game.ConfigureMgr.AllianceInstanceConfigMgr;
		var islandConfig = islandMgr.GetIslandConfig (this.islandIndex);
		var dsInstance = dsAlliance.GetAllianceInstanceByInstId(islandConfig.InstanceID);
		if (dsInstance == null) {
			Logger.LogRed("AllianceInstance not find, " + islandConfig.InstanceID);
		} else {
			Logger.LogYellow("Instance level : " + dsInstance.progress + " st " + dsInstance.state + "   id:" + islandConfig.InstanceID);
		}
		ClearButtons ();
		levelButtons = new AllianceAdventureLevelButton[levelAnchors.Length];
		for (int i = 0; i < levelAnchors.Length; ++i) {
			var levelConfig = islandConfig.LevelConfigs [i];
			var buttonObj = NGUITools.AddChild(baseType.LevelButtonParent.gameObject, baseType.LevelButton.gameObject);
			buttonObj.SetActive(true);
			levelButtons[i] = buttonObj.GetComponent<AllianceAdventureLevelButton>();
			levelButtons[i].IslandIndex = islandIndex;
			levelButtons[i].LevelIndex = i;
			// Titles are one-based: level index 0 shows "1".
			levelButtons [i].BaseType.LevelTitle.text = (i + 1).ToString ();
			UpdateLevelModelState(levelConfig.LevelId);
			// Without instance data, the button keeps its template state.
			if (dsInstance != null) {
				levelButtons[i].SetState(dsInstance.InstanceLevelState(levelConfig.LevelId));
			}
		}
		UpdateLevelButtons();
	}
}
