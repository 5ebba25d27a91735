/*
 * The game state for the adventure chapter map. On first entry, Enter finds and caches the scene,
 * UI and camera objects and copies the render settings; on later entries it restores the saved
 * lightmap settings. Enter then installs the chapter operation manager and works out which island
 * to focus. The level ID in the parameter decides it, or else the static island indices, which are
 * filled from adventure progress only when they are null and persist between entries. Indicator
 * handlers registered in Enter are removed in Exit. FlyToBattle adds a transition component; while
 * it exists, further flights are ignored, SetPlayback forwards to it, and Exit destroys it.
 */
using UnityEngine;
using Assets.Scripts.Base.Util;
using Assets.Scripts.Battle;
using LBE.Data;
using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.LogicFrame;

namespace LittleEmpire2.GameLogic.GameState {
	public class AdventureChapterState : GameState {

		public enum AdventureMode { Normal, Elite }
		/// <summary>
		/// Starts as Normal in the constructor and is changed only through SwitchMode.
		/// </summary>
		public AdventureChapterState.AdventureMode Mode { get; private set; }
		
		/// <summary>
		/// Static, so the chosen island survives leaving and re-entering the state.
		/// </summary>
		public static int? CurrentIslandIndex { get; set; }

		public static int? CurrentEliteIslandIndex { get; set; }

		/// <summary>
		/// Reset to null on every Enter, then passed to the camera parameter as the island to start
		/// on.
		/// </summary>
		public int? InitIslandIndex { get; private set; }
		
		public GameObject mainCamera;
		public GameObject root;
		public GameObject uiRoot;

		private Assets.Scripts.Base.Util.RenderSettingData renderSettingData;
		
		private Assets.Scripts.Battle.CityToBattleTransition transition;


		public AdventureChapterState(int id) : base(id) {
			Mode = AdventureMode.Normal;
		}
		
		/// <summary>
		/// Stays true until Enter has found and cached the scene root.
		/// </summary>
		public override bool NeedSwitchingScene {
			get {
				return root == null;
			}
		}
		
		public override void Enter(GameStateParam param) {
			// On first entry, FindChild returns null if "UI Root" is missing, and reading
			// .gameObject then throws. On later entries, the settings copied the first time are
			// pasted back with a lightmap path prefix.
			if (root == null) {
				// prepare
				root = GameObject.Find("scene");
				uiRoot = root.transform.FindChild("UI Root").gameObject;
			
				// setup lighting
				renderSettingData = new RenderSettingData();
				renderSettingData.Copy();
			} else {
				renderSettingData.Paste("InstanceChapterSelectScene/LightmapFar-");
			}

			if (mainCamera == null) {
				mainCamera = GameObject.Find("InstanceCamera");
			}
			
			// show everything to be used later
			ShowEverything(true);

			// ShowEverything above and this lookup need mainCamera, root and uiRoot to be found,
			// or they throw.
			UnityEngine.Camera mainCam = mainCamera.GetComponent<UnityEngine.Camera>();
			App.Game.LogicSceneMgr.Camera.UnityCamera = mainCam; //setup the main camera for native camera.

			var opMgr = new Operation.AdventureChapterOperationMgr();
			App.Game.LogicSceneMgr.OperationMgr = opMgr;

			App.SoundMgr.PlayBkMusic(Base.Sound.MusicResources.city);

			AdventureChapterStateParam advParam = param as AdventureChapterStateParam;
			bool fromLevel = false;
			bool activeLevel = false;
			bool isEliteLevel = false;
			
			InitIslandIndex = null;
			int instanceID = 0;
			
			// A level ID above 0 with a known config marks the level as active, takes elite from
			// IsNormalLevel, and finds the island from the level's instance ID. It can also open
			// the level info frame preset with the difficulty mask. fromLevel is left false on
			// every path.
			if (advParam != null) {
				this.SwitchMode(advParam.Mode);
				int levelID = advParam.LevelID;
				int levelDifficultMask = advParam.DifficultMask;
				bool openLevelInfoFrame = advParam.OpenLevelInfoFrame;
				
				Logger.LogCyan("Adventure state: Level ID: " + levelID);

				if (levelID > 0) {
					InstanceLevelConfig levelConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(levelID);
					if (levelConfig != null) {
						fromLevel = false;
						activeLevel = true;
						isEliteLevel = !levelConfig.IsNormalLevel;
						instanceID = levelConfig.InstanceID;
						int? islandIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetIslandIndexByID(instanceID);
						InitIslandIndex = islandIndex;
						CurrentIslandIndex = islandIndex;
						
						if (openLevelInfoFrame) {
							var frame = (AdventureLevelInfoFrame)(App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureLevelInfoFrame));
							frame.DefaultDifficultMask = levelDifficultMask;
							frame.Config = levelConfig;
							App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureLevelInfoFrame);
						}
					} else {
						Logger.Log("Failed to find configuration of level ID: " + levelID);
					}
				}
			}
			
			// Used only without an active level, and only for null indices, so an earlier choice
			// is kept. The normal island is the one before the first locked instance: a first
			// locked index of 3 looks up index 2. The elite island is the one holding the last
			// open elite instance.
			if (!activeLevel) {
				if (!CurrentIslandIndex.HasValue) {
					DataSysAdventure advData = (DataSysAdventure)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE));
					int? index = App.Game.ConfigureMgr.InstanceConfMgr.GetIslandIndex(advData.GetFirstLockedInstanceIndex() - 1);
					InitIslandIndex = index;
					CurrentIslandIndex = index;
				}
				
				if (!CurrentEliteIslandIndex.HasValue) {
					DataSysAdventure advData = (DataSysAdventure)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE));
					CurrentEliteIslandIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetIslandIndexByID(advData.GetLastOpenEliteInstanceID());
				}
			}

			AdventureChapterCameraParam camParam = new AdventureChapterCameraParam(fromLevel, activeLevel, InitIslandIndex);
			App.Game.LogicSceneMgr.Camera.ActiveCameraAI(CameraAIID.AdventureChapter, camParam);

			// Runs after the camera AI is active. For an elite level, the elite island index is
			// set before SwitchMode, because SwitchMode moves the camera using that index.
			if (activeLevel) {
				opMgr.ActiveChapterByID(instanceID, isEliteLevel);
				if (isEliteLevel) {
					CurrentEliteIslandIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetIslandIndexByID(instanceID);
					SwitchMode(AdventureMode.Elite);
				}
			}
			
			App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureMapFrame);
			
			// Both indicators are refreshed once with a null event, which these handlers ignore,
			// before later refreshes arrive as events.
			UpdateTaskIndicator(null);
			UpdateHeroToBattleIndicator(null);
			App.Game.EventMgr.RegisterHandler("UpdateAdvTaskIndicator", UpdateTaskIndicator);
			App.Game.EventMgr.RegisterHandler("UpdateHeroToBattleIndicator", UpdateHeroToBattleIndicator);
		}

		public void ShowEverything(bool show) {
				
			this.mainCamera.SetActive(show);
			this.root.SetActive(show);
			this.uiRoot.SetActive(show);
		}

		public void DestroyEverything() {
			GameObject.Destroy(this.mainCamera);
			GameObject.Destroy(this.root);
		}
		
		/// <summary>
		/// ChapterContainer.ActiveContainer must be non-null. The UI refresh and camera move happen
		/// only when ChapterModelButtons has an active instance. The camera moves only with an
		/// AdventureChapterCameraAI and no open level canvas, and a null island index falls back to
		/// island 0.
		/// </summary>
		public void SwitchMode(AdventureMode mode) {
			Mode = mode;
			
			var container = ChapterContainer.ActiveContainer;
			container.SwitchMode(mode);
			if (ChapterModelButtons.ActiveInstance != null) {
				ChapterModelButtons.ActiveInstance.RefreshChapterButtonUI();
				AdventureUI.ActiveInstance.RefreshModeUI();

				var camAI = App.Game.LogicSceneMgr.Camera.CameraAI as AdventureChapterCameraAI;
				if (camAI != null && AdventureLevelCanvas.ActiveCanvas == null) {
					if (mode == AdventureMode.Elite) {
						camAI.SetCameraToIsland (CurrentEliteIslandIndex.HasValue ? CurrentEliteIslandIndex.Value : 0);
					} else {
						camAI.SetCameraToIsland (CurrentIslandIndex.HasValue ? CurrentIslandIndex.Value : 0);
					}
				}
			}
		}
		
		private void UpdateTaskIndicator(LittleEmpire2.GameLogic.GameEvent.Event even)
		{
			// This local shadows the root field and searches only under the cached scene root;
			// UpdateHeroToBattleIndicator searches the whole scene by name instead.
			Transform root = this.root.transform.FindChild("UI Root");
			if (root != null) {
				AdventureUI ui = root.GetComponentInChildren<AdventureUI>();
				if (ui != null) {
					ui.RefreshTaskIndicator();
					ui.RefreshDailyTaskIndicator();
				}
			}
		}

		private void UpdateHeroToBattleIndicator(LittleEmpire2.GameLogic.GameEvent.Event even) {
			var obj = GameObject.Find("UI Root");
			if (obj != null) {
				var ui = obj.GetComponentInChildren<AdventureUI>();
				if (ui != null) {
					ui.RefreshHeroToBattleIndicator();
				}
			}
		}

		/// <summary>
		/// The handlers are removed with the same method groups used in Enter; Delegate.Remove
		/// matches them by target and method, so the new delegate instances still match.
		/// </summary>
		public override void Exit() {
			base.Exit();
			App.Game.EventMgr.UnRegisterHandler("UpdateAdvTaskIndicator", UpdateTaskIndicator);
			App.Game.EventMgr.UnRegisterHandler("UpdateHeroToBattleIndicator", UpdateHeroToBattleIndicator);

			App.Game.GUIFrameMgr.CloseAllActiveFrm();

			if (XDataAdventureLevelCanvas.XDataActiveCanvas != null) {
				if (XDataAdventureLevelCanvas.XDataActiveCanvas.gameObject.GetComponent<AdventureLevelCanvas>() == null) {
					XDataAdventureLevelCanvas.XDataActiveCanvas.gameObject.AddComponent<AdventureLevelCanvas>();
				}
				AdventureLevelCanvas.ActiveCanvas.Clean();
			}
            if(transition != null)
            {
                GameObject.Destroy(transition);
                transition = null;
            }
		}

        /// <summary>
        /// Returns false when no transition exists, so the caller can tell the playback was not
        /// handed on.
        /// </summary>
        public bool SetPlayback(PlaybackData[] playback)
        {
            if (transition != null)
            {
                transition.SetPlayback(playback);
                return true;
            }
            return false;
        }

        public void FlyToBattle(EBattle3DType battleType, Transform flyTarget)
        {
            // if the transition is in progress, skip this call.
            if (transition != null)
            {
                return;
            }
            // The camera AI check below means a flight can close the frames and hide the UI
            // without creating a transition.
            if (flyTarget == null)
            {
                return;
            }

            App.Game.GUIFrameMgr.CloseAllActiveFrm();
            uiRoot.SetActive(false);

            var camAI = App.Game.LogicSceneMgr.Camera.CameraAI;
            if (camAI != null)
            {
                Vector3 startPos = this.mainCamera.transform.position;
                Vector3 dest = flyTarget.position - startPos;

                // The lerp ends 20% of the way to the target: camera at (0,10,0) and target
                // (0,0,50) give dest (0,-10,50) and an end of (0,8,10).
                Camera.LinearPositionLerp lerp = new LinearPositionLerp(startPos, startPos + dest * 0.2f, true);


                transition = root.AddComponent<CityToBattleTransition>();
                transition.Execute(battleType, true, () => { },
                                   () => {
                                       // The second callback fetches the state from the state
                                       // manager again and hides its camera, scene and UI.
                                       AdventureChapterState state = App.Game.GameStateMgr.GetState(GameStateID.ST_ADVENTURE_CHAPTER_MAP) as AdventureChapterState;
                                       if (state != null) {
                                           state.ShowEverything(false);
                                       }
                                   },
                                   1.2f, lerp, null);
            }
        }
	}
}
