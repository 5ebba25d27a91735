/*
 * Drives a battle scene's transition to the next stage. LoadNextScene either loads the next level
 * additively or clones this scene, then finds the other "sceneroot" object and links its
 * controller. While resources load, it moves the surviving left-side heroes across, and Update
 * moves the camera along a straight or bridge path. ToNextController hands control to the linked
 * controller, which keeps moving the camera, then activates embattle and drops the old scene. Both
 * controllers share the global LightmapSettings.lightmaps array, and each tracks its own
 * contiguous block of it so that block can be removed or remapped later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LBE.Data;
using LittleEmpire2;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;

namespace Assets.Scripts.Battle
{
	public class BattleSceneController : MonoBehaviour
	{
		/// <summary>
		/// Idle, then Loading in LoadNextSceneInternal, then Standby in Standby(). On the next
		/// controller it is Transiting from Transit(), then Idle again. Exploding runs from
		/// WallExplosion back to Idle.
		/// </summary>
		private enum State
		{
			Idle,
			Loading,
			Exploding,
			Standby,
			Transiting
		}

		/// <summary>
		/// Distance along x by which LoadStraight shifts the current scene.
		/// </summary>
		private const float sceneLength = 16.45f;

		private bool revert;

		/// <summary>
		/// Set only by LoadBridge. When it is non-null, Follow uses it instead of straight
		/// interpolation.
		/// </summary>
		private CameraTransition bridgeTransition;

		/// <summary>
		/// Bezier-style control points used by the bridge path and by WarriorTransition, offset per
		/// hero.
		/// </summary>
		private Vector3 control0;

		private Vector3 control1;

		/// <summary>
		/// Full length of the camera move: 5 for the straight path, 7.2 for the bridge path.
		/// </summary>
		private float maxTransitTime = 5f;

		//------------------------------

		private Transform mainCamera;

		public Transform MainCamera
		{
			get { return mainCamera; }
		}

		private State state;

		private GameObject explodeEffect;

		private GameObject bridge;

		/// <summary>
		/// Seconds since the explosion effect spawned. The losing wall hides once this reaches 3.
		/// </summary>
		private float explodedTime;

		private bool leftLost;

		/// <summary>
		/// Set when loading begins, so Reset knows the transform and camera were moved and must be
		/// restored.
		/// </summary>
		private bool changed;

		private Transform rootTransform;

		private Transform leftEffectWall;

		private Transform rightEffectWall;

		private Vector3 startPosition;

		private Vector3 targetPosition;

		private Vector3 startForward;

		private Vector3 targetForward;

		private Vector3 initialCameraPosition;

		private Vector3 initialCameraForward;

		private float leftWallX;

		private float rightWallX;

		/// <summary>
		/// Counts down from maxTransitTime by CameraTransition.GetMoveTime() per Follow call. It
		/// goes negative once the move has ended.
		/// </summary>
		private float transitionTime;

		/// <summary>
		/// Set on the next controller to point back at the scene it replaces. It is destroyed when
		/// the transition finishes or on Reset.
		/// </summary>
		private BattleSceneController oldController;

		private BattleSceneController nextController;

		/// <summary>
		/// Playback captured just before loading, so Restart can replay the previous stage.
		/// </summary>
		private List<PlaybackData> previousPlaybackData = new List<PlaybackData>();

		/// <summary>
		/// Lowest lightmap slot used by this scene's renderers, or -1 if none. Together with
		/// lightmapCount it marks one contiguous block of the global array.
		/// </summary>
		private int firstLightmapIndex = -1;

		private InstanceLevelData levelData;

		private int lightmapCount;

		/// <summary>
		/// True when the next scene is a clone of this one. A clone shares this scene's lightmap
		/// slots, so those slots are not removed or remapped.
		/// </summary>
		private bool autoStartBattle;

		private bool stopFollow;

		//------------------------------

		private void Awake()
		{
			// Awake and Start both guard on mainCamera, so Initiate runs once whichever of them
			// comes first.
			if (mainCamera == null)
			{
				Initiate();
			}
		}

		private void Start()
		{
			if (mainCamera == null)
			{
				Initiate();
			}
		}

		private void OnDestroy()
		{
			// The finally block removes this scene's lightmaps and destroys the object even if one
			// of the Destroy calls throws. Destroying nextController destroys only the component;
			// its own OnDestroy then cleans up its objects.
			try
			{
				if (nextController != null)
				{
					nextController.RemoveLightmaps();
					Destroy(nextController);
					nextController = null;
				}

				if (explodeEffect != null)
				{
					Destroy(explodeEffect);
					explodeEffect = null;
				}

				if (bridge != null)
				{
					Destroy(bridge);
					bridge = null;
				}

				if (mainCamera != null)
				{
					Destroy(mainCamera.gameObject);
					mainCamera = null;
				}

				if (leftEffectWall != null)
				{
					Destroy(leftEffectWall.gameObject);
					leftEffectWall = null;
				}

				if (rightEffectWall != null)
				{
					Destroy(rightEffectWall.gameObject);
					rightEffectWall = null;
				}
			}
			finally
			{
				if (!autoStartBattle)
				{
					RemoveLightmaps();
				}
				Destroy(gameObject);
			}
		}

		/// <summary>
		/// Removes the old controller's lightmap block and shifts this scene's indices down by the
		/// number removed. For example, if old held slots 0–2 and this scene held 3–4, this scene's
		/// renderers end up using 0–1. This assumes this block sits after the old one.
		/// </summary>
		public void RemapLightmaps(BattleSceneController oldController)
		{
			if (oldController != null)
			{
				if (oldController.lightmapCount > 0)
				{
                    var offset = oldController.RemoveLightmaps();
                    if (lightmapCount > 0 && offset > 0)
                    {
                        Renderer[] renderers = rootTransform.GetComponentsInChildren<Renderer>(true);
                        foreach (Renderer renderer in renderers)
                        {
                            int lightmapIndex = renderer.lightmapIndex;
                            // Indices of 254 and above are not real lightmap slots, so those
                            // renderers are left alone.
                            if (lightmapIndex >= 0 && lightmapIndex < 254)
                            {
                                renderer.lightmapIndex -= offset;
                            }
                        }

                        firstLightmapIndex -= offset;
                    }
                }
			}
		}

		/// <summary>
		/// Keeps only this scene's block as the whole lightmap array and rebases indices to start
		/// at 0. For example, with first=3 and count=2, slots 3 and 4 become 0 and 1.
		/// </summary>
		public void ReduceLightmaps()
		{
			if (firstLightmapIndex > 0 && lightmapCount > 0)
			{
				LightmapData[] lightmaps = LightmapSettings.lightmaps;
				LightmapData[] newLightmaps = new LightmapData[lightmapCount];
				Array.Copy(lightmaps, firstLightmapIndex, newLightmaps, 0, lightmapCount);
				LightmapSettings.lightmaps = newLightmaps;

				Renderer[] renderers = rootTransform.GetComponentsInChildren<Renderer>(true);
				foreach (Renderer renderer in renderers)
				{
					int lightmapIndex = renderer.lightmapIndex;
					if (lightmapIndex >= 0 && lightmapIndex < 254)
					{
						renderer.lightmapIndex -= firstLightmapIndex;
					}
				}

				firstLightmapIndex = 0;
			}
		}

		/// <summary>
		/// Clears the global array outright, then resets this controller's and the next
		/// controller's bookkeeping. Their RemoveLightmaps range check then fails, so they change
		/// nothing more.
		/// </summary>
		public void RemoveAllLightmaps()
		{
			LightmapSettings.lightmaps = new LightmapData[0];
			RemoveLightmaps();

			if (nextController != null)
			{
				nextController.RemoveLightmaps();
			}
		}

		/// <summary>
		/// Cuts this scene's block out of the global array and returns how many slots were removed.
		/// For example, with length 5, first=2 and count=2, slots 0–1 and 4 remain as a length-3
		/// array and 2 is returned. If the block would run past the array end, nothing is cut and 0
		/// is returned. Either way, both fields reset.
		/// </summary>
		public int RemoveLightmaps()
		{
			int ret = 0;
			if (lightmapCount > 0)
			{
				LightmapData[] lightmaps = LightmapSettings.lightmaps;
				if (firstLightmapIndex + lightmapCount <= lightmaps.Length)
				{
					ret = lightmapCount;

					LightmapData[] newLightmaps = new LightmapData[lightmaps.Length - lightmapCount];
					Array.Copy(lightmaps, 0, newLightmaps, 0, firstLightmapIndex);
					// Number of slots after the removed block that must slide down into place.
					int leftCount = newLightmaps.Length - firstLightmapIndex;
					if (leftCount > 0)
						Array.Copy(lightmaps, firstLightmapIndex + lightmapCount, newLightmaps, firstLightmapIndex, leftCount);
					LightmapSettings.lightmaps = newLightmaps;
				}
				firstLightmapIndex = 0;
				lightmapCount = 0;
			}
			return ret;
		}

		private void Initiate()
		{
			mainCamera = transform.Find("Main Camera");
			if (mainCamera == null)
				mainCamera = GameObject.Find("Main Camera").transform;

			Camera c = mainCamera.GetComponent<Camera>();
			c.cullingMask = LayerMask.NameToLayer("Everything");
			// Each XOR toggles the bit of one named layer. The "& 31" keeps the shift amount
			// within 0–31.
			c.cullingMask ^= 1 << (LayerMask.NameToLayer("GUI") & 31);
			c.cullingMask ^= 1 << (LayerMask.NameToLayer("SceneSwitching") & 31);
			c.cullingMask ^= 1 << (LayerMask.NameToLayer("Newbieguide") & 31);
			c.cullingMask ^= 1 << (LayerMask.NameToLayer("Toast") & 31);
			c.cullingMask ^= 1 << (LittleEmpire2.GameLogic.Camera.BattleObserveCamAI.FreezingLayer & 31);
			c.nearClipPlane = 0.3f;
			c.farClipPlane = 15000f;
			c.depth = -1;
			// The camera stays inactive until a scene transition uses it.
			mainCamera.gameObject.SetActive(false);

			rootTransform = transform.Find("ROOT");
			if (rootTransform == null)
			{
				rootTransform = transform;
			}
			rootTransform.gameObject.SetActive(true);

			// Scenes without these two children get door walls built from the BattleDoor prefab
			// instead.
			leftEffectWall = transform.Find("ROOT/tree");
			rightEffectWall = transform.Find("ROOT/tower");
			if (leftEffectWall == null)
			{
				CreateDoor();
			}
			RecordLightmaps();
		}

		/// <summary>
		/// Finds the lowest and highest lightmap index among all renderers, including inactive
		/// ones. The count spans the whole range, gaps included: indices 2 and 5 give a count of 4.
		/// If no renderer is lightmapped, lightmapCount keeps its previous value.
		/// </summary>
		private void RecordLightmaps()
		{
			firstLightmapIndex = -1;
			int lastLightmapIndex = -1;
			Renderer[] renderers = rootTransform.GetComponentsInChildren<Renderer>(true);
			foreach (Renderer renderer in renderers)
			{
				int lightmapIndex = renderer.lightmapIndex;
				if (lightmapIndex >= 0 && lightmapIndex < 254)
				{
					if (firstLightmapIndex < 0 || firstLightmapIndex > lightmapIndex)
					{
						firstLightmapIndex = lightmapIndex;
					}
					if (lastLightmapIndex < 0 || lastLightmapIndex < lightmapIndex)
						lastLightmapIndex = lightmapIndex;
				}
			}
			if (firstLightmapIndex >= 0)
			{
				lightmapCount = lastLightmapIndex - firstLightmapIndex + 1;
			}
		}

		private void CreateDoor()
		{
			UnityEngine.Object o = App.ResourceMgr.LoadRes("BattleDoor");

			// Two instances of the same prefab stand 9 units apart. The right one is turned 180°
			// so the pair face each other.
			leftEffectWall = ((GameObject)Instantiate(o, new Vector3(-4.5f, 0, 0), Quaternion.identity)).transform;
			leftEffectWall.name = "L";

			rightEffectWall = ((GameObject)Instantiate(o, new Vector3(4.5f, 0, 0), Quaternion.Euler(0, 180, 0))).transform;
			rightEffectWall.name = "R";

			leftEffectWall.parent = rootTransform;
			rightEffectWall.parent = rootTransform;
		}

		public bool WaitingTransit()
		{
			return nextController != null;
		}

		/// <summary>
		/// Returns false when no next scene has been linked. Otherwise the hand-off runs
		/// asynchronously and may wait for loading to finish.
		/// </summary>
		public bool ToNextController()
		{
			if (nextController != null)
			{
				StartCoroutine(ToNextControllerInternal());
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only when a transition is pending, overwrites the caller's list with the playback saved
		/// before loading, then resets. The same list instance is returned.
		/// </summary>
		public List<PlaybackData> Restart(List<PlaybackData> playbackData)
		{
			if (nextController != null)
			{
				playbackData.Clear();
				playbackData.AddRange(previousPlaybackData);

				Reset();
			}
			return playbackData;
		}

		/// <summary>
		/// Disabling this component stops its Update, so the old controller stops moving the camera
		/// once the next one takes over.
		/// </summary>
		private IEnumerator ToNextControllerInternal()
		{
            while (state == State.Loading)
			{
				yield return new WaitForSeconds(0.5f);
			}
			enabled = false;
			nextController.Transit();

			nextController = null;
		}

        /// <summary>
        /// Runs on the next controller. It enters the battle with the level's main playback, then
        /// copies the old controller's camera pose and path so the move continues without a jump.
        /// </summary>
        private void Transit()
        {
			Battle3DState.PrepareInstanceData(levelData);
			Battle3DState.EnterBattle(EBattle3DType.eInstance, new[] { levelData.MainPlayback }, false);
			var state = App.Game.GameStateMgr.ActiveState as Battle3DState;
			
			mainCamera.position = oldController.mainCamera.position;
			mainCamera.forward = oldController.mainCamera.forward;

			startPosition = oldController.startPosition;
			targetPosition = oldController.targetPosition;
			control0 = oldController.control0;
			control1 = oldController.control1;
			startForward = oldController.startForward;
			targetForward = oldController.targetForward;
			transitionTime = oldController.transitionTime;
			bridgeTransition = oldController.bridgeTransition;

			state.SetSceneController(this);

			this.state = State.Transiting;
		}

		/// <summary>
		/// For each left-side hero of the old stage that survived, finds an identical new warrior
		/// to take its position from, then destroys that warrior. Without a match, the target is
		/// the old position shifted 3.29 left in this transform's space. When the hero loads, it
		/// walks a curved path to the target. New warriors left unmatched are destroyed.
		/// </summary>
		private void Standby()
		{
			transitionTime = maxTransitTime;

			List<LogicObj> oldHeroes = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_TEMP_WARRIOR);
			List<LogicObj> newHeroes = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_WARRIOR);
			foreach (LogicObj oldHero in oldHeroes)
			{
				CharacterDataComp oldHeroData = oldHero.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
				if (oldHeroData != null && oldHeroData.isLeftSide)
				{
					Battle3DState battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
					// Heroes dead in the sequence battle are dropped instead of carried over.
					if (battleState.IsHeroDeadInSequenceBattle(oldHeroData.Type))
					{
						App.Game.LogicSceneMgr.DestroyLogicObj(oldHero.Guid);
						continue;
					}
					// oldPosition and newPosition are declared inside the loop, so each callback
					// captures its own hero's values.
					Vector3 oldPosition;
					if (oldHero.IsLoaded)
						oldPosition = oldHero.Go.transform.position;
					else
						oldPosition = oldHero.LocalPosition;
					bool match = false;
					Vector3 newPosition = Vector3.zero;
					foreach (LogicObj newHero in newHeroes)
					{
						CharacterDataComp newHeroData = newHero.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
						if (newHeroData != null && newHeroData.isLeftSide && newHeroData.Type == oldHeroData.Type && newHeroData.IsPerfectMatch(oldHeroData.WarriorInfo))
						{
							newPosition = newHero.Go.transform.position;
							// Removing from the list while iterating it is followed at once by
							// break, so the enumerator is not advanced.
							newHeroes.Remove(newHero);
							App.Game.LogicSceneMgr.DestroyLogicObjImm(newHero.Guid);
							match = true;
							break;
						}
					}
					if (!match)
						newPosition = transform.TransformPoint(oldPosition + new Vector3(-3.29f, 0, 0));
					oldHero.AddOnLoaded(delegate(GameObject go) {
						WarriorTransition wt = go.GetComponent<WarriorTransition>();
						if (wt == null)
							wt = go.AddComponent<WarriorTransition>();
						// Shifts the shared control points per hero. For example, oldPosition
						// (2,0,1) gives an offset of (3,0,0.5).
						Vector3 animationPlayOffset = new Vector3(oldPosition.x + 1, 0, oldPosition.z - 0.5f);
						bool bridgeMoving = bridgeTransition != null;
						// transitionTime is read when the hero finishes loading, not when the
						// callback is registered. The walk ends 1 s early on the bridge path and
						// 0.2 s early on the straight path.
						wt.StartMove(newPosition, control0 + animationPlayOffset, control1 + animationPlayOffset, oldPosition, transitionTime - (bridgeMoving ? 1 : 0.2f), bridgeMoving);
					});
				}
			}
			foreach (LogicObj newHero in newHeroes)
			{
				App.Game.LogicSceneMgr.DestroyLogicObjImm(newHero.Guid);
			}
			state = State.Standby;
		}

        /// <summary>
        /// Target forward points from the target position back toward the origin, with its x
        /// removed. For example, a target of (5,10,-20) gives a forward of about (0,-0.447,0.894).
        /// </summary>
        private void SetCameraTarget()
        {
            initialCameraPosition = mainCamera.position;
            initialCameraForward = mainCamera.forward;

            var state = App.Game.GameStateMgr.ActiveState as Battle3DState;
            targetPosition = state.GetSelfSideCameraPosition();
            targetForward = -targetPosition;
            targetForward.x = 0;
            targetForward.Normalize();
        }

        public void LoadNextScene(InstanceLevelData levelData, bool autoStartBattle = false)
		{
			// A load already in progress ignores further requests.
			if (state == State.Loading)
			{
				return;
			}
			this.autoStartBattle = autoStartBattle;
			StartCoroutine(LoadNextSceneInternal(levelData, autoStartBattle));
		}

		private void LoadBridge()
		{
			maxTransitTime = 7.2f;
			control0 = new Vector3(-15.6f, 0, -3f);
			control1 = new Vector3(-8.6f, 1, 2f);
            // The current camera x is kept so the bridge path starts level with where the camera
            // already is.
            float x = mainCamera.position.x;
			// Moves this scene, with the warriors now parented to it, off the origin and turns it
			// 315° about y for the bridge layout.
			base.transform.position = new Vector3(-20f, -1, -8f);
			base.transform.Rotate(Vector3.up, 315);

            UnityEngine.Object o = Resources.Load("zc_bridge");
            bridge = Instantiate(o) as GameObject;

            float y = 3.8f;
            bridgeTransition = new CameraTransition(mainCamera, y, transform.TransformPoint(new Vector3(x, y + 1, 0)), control0, control1, targetPosition, targetForward);
		}

		private void LoadStraight()
		{
			maxTransitTime = 5f;
			bridgeTransition = null;
			base.transform.position = new Vector3(-sceneLength, 0, 0);
		}

		private IEnumerator LoadNextSceneInternal(InstanceLevelData nextLevelData, bool autoStartBattle)
		{
			if (autoStartBattle)
			{
				yield return new WaitForSeconds(0.5f);
			}
			// Waits out any explosion, standby or transition before starting.
			while (state != State.Idle)
			{
				yield return new WaitForSeconds(0.5f);
			}
			state = State.Loading;
			changed = true;

            SetCameraTarget();

            List<LogicObj> oldWarriors = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_WARRIOR);
			foreach (LogicObj oldWarrior in oldWarriors)
			{
				CharacterDataComp data = oldWarrior.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
				if (data != null)
				{
					// Parenting warriors to this scene lets them move with it when LoadStraight or
					// LoadBridge relocates it.
					oldWarrior.Go.transform.parent = base.transform;
				}
			}
			// Auto-start always takes the straight path. Otherwise each path has an even chance.
			if (autoStartBattle || UnityEngine.Random.Range(0, 2) == 0)
				LoadStraight();
			else
				LoadBridge();
			startPosition = mainCamera.position;
			startForward = mainCamera.forward;
			leftEffectWall.gameObject.SetActive(true);
			rightEffectWall.gameObject.SetActive(false);

			if (autoStartBattle)
			{
				// In auto-start mode the next scene is a copy of this one, reset to the origin.
				// Children whose names contain "Clone" are removed.
				GameObject newSceneRoot = Instantiate(gameObject);
				newSceneRoot.name = "scene";
				newSceneRoot.transform.position = Vector3.zero;

				BattleSceneController controller = newSceneRoot.GetComponent<BattleSceneController>();
				controller.Reset();
				controller.MainCamera.gameObject.SetActive(false);

				Transform[] transforms = newSceneRoot.GetComponentsInChildren<Transform>();
				for (int i = 0; i < transforms.Length; i++)
				{
					if (transforms[i].gameObject.name.Contains("Clone"))
					{
						Destroy(transforms[i].gameObject);
					}
				}
			}
			else
			{
				yield return LittleEmpire2.Base.ResMgr.LevelMgr.LoadAdditiveAsync(nextLevelData.config.Scene);
			}

			// The first tagged scene root other than this one becomes the next controller. It gets
			// a controller added if it lacks one, and only its right wall is shown.
			GameObject[] roots = GameObject.FindGameObjectsWithTag("sceneroot");
			foreach (GameObject root in roots)
			{
				if (root != gameObject)
				{
					nextController = root.GetComponent<BattleSceneController>();
					if (null == nextController)
					{
						nextController = root.AddComponent<BattleSceneController>();
					}
					nextController.ShowWalls(false);
					nextController.rightEffectWall.gameObject.SetActive(true);
					break;
				}
			}

			nextController.oldController = this;
			nextController.levelData = nextLevelData;

			DataSysBattleGrid sysB = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLE) as DataSysBattleGrid;
			sysB.ClearAllGridData();
			// Player input stays off until the transition completes.
			App.Game.LogicSceneMgr.OperationMgr = new EmbattleOperation();
			App.Game.LogicSceneMgr.OperationMgr.AcceptInput = false;

			Battle3DState battle3DState = App.Game.GameStateMgr.ActiveState as Battle3DState;
			previousPlaybackData.Clear();
			previousPlaybackData.AddRange(battle3DState.GetPlayback());
			if (autoStartBattle)
			{
				battle3DState.CacheCharacterAsset(new[] { nextLevelData.MainPlayback });
			}
			else
			{
				battle3DState.CacheCharacterAsset(nextLevelData.SequencePlaybacks);
			}

			// Polls every 0.4 s. If Reset or Restart runs meanwhile (state no longer Loading, or
			// the link cleared), the load is abandoned and everything is reset.
			while (!Battle3DState.AllResReady)
			{
				if (state != State.Loading || nextController == null)
				{
					Reset();
					yield break;
				}
				yield return new WaitForSeconds(0.4f);
			}
			yield return new WaitForSeconds(0.1f);

			if (nextController != null)
			{
				Standby();

				if (autoStartBattle)
				{
					yield return new WaitForSeconds(0.1f);
					ToNextController();
				}
				else
				{
					SetFog(nextLevelData.config);
					nextController.ChangeColorIndex(nextLevelData.config.SceneColor, IsSceneRevert(nextLevelData.config));
				}
			}
		}

		/// <summary>
		/// Returns this controller to Idle at the origin. Destroying the linked controller
		/// components triggers their OnDestroy, which removes their scenes. The camera's x is
		/// forced to 0.
		/// </summary>
		public void Reset()
		{
			ShowWalls(true);

			if (bridge != null)
			{
				Destroy(bridge);
				bridge = null;
			}

			if (changed)
			{
				transform.position = new Vector3(0, 0, 0);
				transform.rotation = Quaternion.identity;

				mainCamera.position = new Vector3(0, initialCameraPosition.y, initialCameraPosition.z);
				mainCamera.forward = initialCameraForward;

				changed = false;
			}

			if (nextController != null)
			{
				Destroy(nextController);
				nextController = null;
			}

			if (oldController != null)
			{
				Destroy(oldController);
				oldController = null;
			}

			levelData = null;
			previousPlaybackData.Clear();

			transitionTime = 0;
			state = State.Idle;
		}

		/// <summary>
		/// Also cancels any explosion in progress and returns to Idle.
		/// </summary>
		public void ShowWalls(bool show)
		{
			leftEffectWall.gameObject.SetActive(show);
			rightEffectWall.gameObject.SetActive(show);

			if (explodeEffect != null)
			{
				Destroy(explodeEffect);
				explodeEffect = null;
				explodedTime = 0;
				state = State.Idle;
			}
		}

		/// <summary>
		/// Nothing happens unless the camera AI is a BattleObserveCamAI. If the effect prefab fails
		/// to load, the state stays unchanged.
		/// </summary>
		public void WallExplosion(bool leftLost, float explodeX)
		{
			this.leftLost = leftLost;

            // Stops every running iTween animation.
            iTween.Stop();

			BattleObserveCamAI cameraAI = App.Game.LogicSceneMgr.Camera.CameraAI as BattleObserveCamAI;
			if (cameraAI != null)
			{
				App.Game.LogicSceneMgr.OperationMgr.AcceptInput = false;
				cameraAI.Jump(leftLost, delegate() {
					UnityEngine.Object spawnedEffect = Resources.Load("bao_001", typeof(GameObject));
					if (null == spawnedEffect)
					{
						Logger.LogError("spwanBattlePrefab failed ,effect name: bao_001 ");
						return;
					}
					explodeEffect = Instantiate(spawnedEffect) as GameObject;
					explodeEffect.transform.position = new Vector3(explodeX, 0, 0);
					explodeEffect.SetActive(true);

					explodedTime = 0;
					state = State.Exploding;

					App.SoundMgr.Play("boom", false);
				});
			}
		}

		//------------------------------

		private void Update()
		{
			switch (state)
			{
			case State.Exploding:
				// Only an effect with ShakeCamera keeps the losing wall visible for 3 s,
				// suppressing camera AI each frame. Otherwise the wall hides at once.
				if (explodeEffect != null && explodeEffect.GetComponent<ShakeCamera>() != null)
				{
					App.Game.LogicSceneMgr.Camera.DeactiveCameraAI();

					explodedTime += Time.deltaTime;
					if (explodedTime >= 3)
					{
						(leftLost ? leftEffectWall : rightEffectWall).gameObject.SetActive(false);
						state = State.Idle;
					}
				}
				else
				{
					(leftLost ? leftEffectWall : rightEffectWall).gameObject.SetActive(false);
					state = State.Idle;
				}
				break;
			case State.Standby:
				if(!stopFollow)
					Follow();
				break;
			case State.Transiting:
				// When the move finishes, snaps the camera to the target and starts embattle. It
				// then discards the old scene, skipping lightmap remapping for a cloned scene. The
				// state returns to Idle only if an old controller was still linked.
				if (Follow())
				{
					mainCamera.position = targetPosition;
					mainCamera.forward = targetForward;

					Battle3DState battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
					battleState.ActiveEmbattle();

					if (oldController != null)
					{
						if (!oldController.autoStartBattle)
						{
							RemapLightmaps(oldController);
						}
						Destroy(oldController);
						oldController = null;
						this.state = State.Idle;
					}
				}
				break;
			}
		}

		/// <summary>
		/// Returns true once the countdown is more than 0.3 s past zero, so the camera holds at the
		/// target briefly before the path counts as finished.
		/// </summary>
		private bool Follow()
		{
			transitionTime -= CameraTransition.GetMoveTime();
			if (bridgeTransition != null)
			{
				return bridgeTransition.Update(mainCamera) && transitionTime < -0.3f;
			}
			else
			{
				// Progress from 0 to 1. For example, with max 5 and 2.5 remaining, t is 0.5.
				float t = 1.0f - transitionTime / maxTransitTime;
				if (t <= 0)
				{
					mainCamera.position = startPosition;
					mainCamera.forward = startForward;
				}
				else if (t >= 1)
				{
					mainCamera.position = targetPosition;
					mainCamera.forward = targetForward;
				}
				else
				{
					mainCamera.position = startPosition * (1 - t) + targetPosition * t;
					mainCamera.forward = startForward * (1 - t) + targetForward * t;

					Vector3 hs;
					// Pulls the camera back along its view. The pull ramps up to 3 units by t=0.3,
					// holds until t=0.7, then eases back to 0. At t=0.1 it is 1 unit.
					if (t < 0.3f)
						hs = mainCamera.forward * t * 10;
					else if (t > 0.7f)
						hs = mainCamera.forward * (1 - t) * 10;
					else
						hs = mainCamera.forward * 0.3f * 10;

					mainCamera.position = startPosition * (1 - t) + targetPosition * t - hs;
				}
			}
			return transitionTime < -0.3f;
		}

		//------------------------------

		public static void SetFog(ISceneInfo sceneInfo)
		{
			// FogColor holds 0–255 components. If it is absent, the fog is left unchanged.
			if (sceneInfo.FogColor != null)
			{
				SetFog(new Color(sceneInfo.FogColor[0] / 255f, sceneInfo.FogColor[1] / 255f, sceneInfo.FogColor[2] / 255f), sceneInfo.FogStart, sceneInfo.FogEnd);
			}
		}

		public static bool IsSceneRevert(ISceneInfo sceneInfo)
		{
			return sceneInfo.NeedSceneRotate180 == 0 && !sceneInfo.Scene.Contains("zc02");
		}

		public static void SetFog(Color fogColor, float fogStartDistance, float fogEndDistance)
		{
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogStartDistance = fogStartDistance;
			RenderSettings.fogEndDistance = fogEndDistance;
		}

		/// <summary>
		/// Sets _Index on every distinct shared material under the root that uses either color
		/// shader. Because these are shared materials, every renderer using them changes. The
		/// revert flag then decides the layout.
		/// </summary>
		public void ChangeColorIndex(int colorIndex, bool revert)
		{
			this.revert = revert;
			MeshRenderer[] meshRenderers = rootTransform.GetComponentsInChildren<MeshRenderer>();
			List<Material> materials = new List<Material>();
			foreach (MeshRenderer meshRenderer in meshRenderers)
			{
				foreach (Material material in meshRenderer.sharedMaterials)
				{
					if (!materials.Contains(material))
					{
						materials.Add(material);
					}
				}
			}
			string shaderName;
			string targetName;
			foreach (Material material in materials)
			{
				if (material != null && material.shader != null && material.shader.name != null)
				{
					shaderName = material.shader.name;
					targetName = "Custom/ColorDiffuse";
					if (targetName.Equals(shaderName))
					{
						material.SetFloat("_Index", colorIndex);
					}
					else
					{
						if ("Custom/ColorTerrain".Equals(shaderName))
						{
							material.SetFloat("_Index", colorIndex);
						}
					}
				}
			}
			if (revert)
			{
				// Rotating the root swaps the sides, so the walls' local x values are mirrored.
				// For example, -4.5 becomes 4.5.
				rootTransform.Rotate(Vector3.up, 180);
				leftEffectWall.localPosition = new Vector3(-1 * leftEffectWall.localPosition.x, 0, 0);
				rightEffectWall.localPosition = new Vector3(-1 * rightEffectWall.localPosition.x, 0, 0);
			}
			else
			{
				// Without rotating the root, each wall is turned in place instead.
				leftEffectWall.Rotate(Vector3.up, 180);
				rightEffectWall.Rotate(Vector3.up, 180);
			}
		}
	}
}
