/*
 * Runs the city scene as a game state. Enter binds objects under ROOT, registers handlers for
 * server building events, and sets up the camera, GUI, terrain and pathfinding, plus one logic
 * object per entry in the buildings data system; Exit undoes the handlers, camera components, CG
 * and transition. The three building handlers read the user data system's Creates, Deletes and
 * Updates lists, copy each change into DataSysBuildings and the soldier recruitment data, and move
 * the logic object found by server key into a new state. ToCreateBuildingOperation,
 * ToTranslateOperation and ToNormalOperation switch the mode field, LogicSceneMgr.OperationMgr and
 * the main UI frames together. Update runs two countdowns armed in Enter and InitBuildings: the
 * delayed city music and the activity frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Base.Util;
using Assets.Scripts.Battle;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LBE.Data;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Core;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.City;
using LittleEmpire2.GameLogic.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Log;
using LittleEmpire2.UnityEx;
using UnityEngine;
using Event = LittleEmpire2.GameLogic.GameEvent.Event;
using Math = System.Math;

namespace LittleEmpire2.GameLogic.GameState
{
	public class BuildingState : GameState
	{
		/// <summary>
		/// Editing mode of the city. ToCreateBuildingOperation sets create, ToTranslateOperation
		/// sets translate, and Enter and ToNormalOperation set normal.
		/// </summary>
		public enum BuildingMode
		{
			create,
			translate,
			normal
		}

		public delegate PlaybackData GetPlayback();

		/// <summary>
		/// Kept in step with the operation manager set on LogicSceneMgr, so callers can read the
		/// mode without type-checking OperationMgr.
		/// </summary>
		public BuildingState.BuildingMode mode = BuildingState.BuildingMode.normal;

		/// <summary>
		/// Found at "ROOT/Main Camera" on the first Enter. Its position and rotation from that
		/// moment are saved and put back on every later Enter.
		/// </summary>
		public GameObject mainCamGo;

		public GameObject cityCG;

		public GameObject clanIsland;

		/// <summary>
		/// Spawned by ShowRandomEventBalloon and destroyed by HideBalloon.
		/// </summary>
		public GameObject balloon;

		/// <summary>
		/// Bound on the first Enter to "ROOT/root". Terrain pieces, monsters, avatars and the APath
		/// pathfinding root are looked up under it or parented to it.
		/// </summary>
		public Transform root;

		/// <summary>
		/// Bound to "ROOT/other". It holds battle_anchor, battle_island and ocean, and is the
		/// parent of the clan island.
		/// </summary>
		public Transform other;

		public Transform env;

		public Transform battleAnchor;

		public Transform ocean;

		public Transform battleIsland;

		/// <summary>
		/// "APath/GlobalPanel" under root. CreateBuilding and ToCreateBuildingOperation parent
		/// every building logic object here.
		/// </summary>
		public Transform global;

		public Transform city;

		public Transform apath;

		public PathfindingManager pathfindingManager;

		/// <summary>
		/// Captured with Copy on the first Enter. Later Enters call Paste with the far-lightmap
		/// prefix, so lighting changed elsewhere is reset.
		/// </summary>
		private RenderSettingData renderSettingData;

		private Vector3 originCameraPosition;

		private Quaternion originCameraRotation;

		/// <summary>
		/// Lets InitBuildings run its one-time work (escort dialog, create info, activity frame) on
		/// the first Enter of this instance only.
		/// </summary>
		private bool firstEnter = true;

		/// <summary>
		/// Seconds left before the city music starts after the CG begins. Enter sets it to 9 and
		/// Update counts it down.
		/// </summary>
		private float cgTime;

		private bool needDelayBkMusic;

		/// <summary>
		/// When true, Update counts ActivityFrameDelay down and then tries to open the activity
		/// frame once.
		/// </summary>
		private bool BeginShowActivityFrame;

		private float ActivityFrameDelay;

		private CrusadeField crusadeField;

		private AllianceAdventureField allianceAdventureField;

		private AbyssField abyssField;

		private MulServerPvpField crossArenaField;

		/// <summary>
		/// The one running city-to-battle transition component. FlyToBattle refuses to start a
		/// second while this is set, and Exit destroys it.
		/// </summary>
		private CityToBattleTransition transition;

		/// <summary>
		/// Static flag read in Enter. While true, entering the city sends the alliance war map
		/// request, whatever the entry parameter says.
		/// </summary>
		public static bool needGoToWarMap = false;

		/// <summary>
		/// True until Enter has found ROOT/root, and also after the root object is destroyed,
		/// because Unity's == treats destroyed objects as null.
		/// </summary>
		public override bool NeedSwitchingScene
		{
			get
			{
				return this.root == null;
			}
		}

		public CrusadeField CrusadeField
		{
			get
			{
				return this.crusadeField;
			}
		}

		/// <summary>
		/// Created lazily: the first read finds or adds the component at
		/// "/ROOT/root/AllianceAdventureField". It stays null if that object is missing, and Exit
		/// clears it so the next read looks it up again.
		/// </summary>
		public AllianceAdventureField AllianceAdventureField
		{
			get
			{
				if (this.allianceAdventureField == null)
				{
					this.allianceAdventureField = this.EnsureComponent<AllianceAdventureField>("/ROOT/root/AllianceAdventureField");
				}
				return this.allianceAdventureField;
			}
		}

		public BuildingState(int id) : base(id)
		{
		}

		/// <summary>
		/// Toggles the camera and the four scene roots together. CheckRandomEvents runs on hide as
		/// well as on show, so a balloon can be spawned either way.
		/// </summary>
		public void ShowEverything(bool show)
		{
			this.mainCamGo.SetActive(show);
			this.root.gameObject.SetActive(show);
			this.other.gameObject.SetActive(show);
			this.ocean.gameObject.SetActive(show);
			this.env.gameObject.SetActive(show);
			this.CheckRandomEvents();
		}

		/// <summary>
		/// The ocean is not destroyed by name; it is found under other, so it goes with it.
		/// </summary>
		public void DestoryEverything()
		{
			UnityEngine.Object.Destroy(this.mainCamGo);
			UnityEngine.Object.Destroy(this.root.gameObject);
			UnityEngine.Object.Destroy(this.other.gameObject);
			UnityEngine.Object.Destroy(this.env.gameObject);
		}

		/// <summary>
		/// Spawns the balloon when at least one of the black marker, mystery box or enemy attack
		/// random events is present and valid. Missing user data or all-invalid events leave the
		/// scene unchanged.
		/// </summary>
		public void CheckRandomEvents()
		{
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			if (dataSysUser != null)
			{
				view.PBViewUserBlackMarker userBlackMarker = dataSysUser.ViewUser.userBlackMarker;
				view.PBViewUserMysteryBox userMysteryBox = dataSysUser.ViewUser.userMysteryBox;
				view.PBViewUserEnemyAttack randomEventEnemyAttack = dataSysUser.ViewUser.randomEventEnemyAttack;
				Logger.LogGreen("CheckRandomEvents black:" + (userBlackMarker != null && userBlackMarker.isValid));
				Logger.LogGreen("CheckRandomEvents mystery:" + (userMysteryBox != null && userMysteryBox.isValid));
				Logger.LogGreen("CheckRandomEvents attack:" + (randomEventEnemyAttack != null && randomEventEnemyAttack.isValid));
				bool anyEventValid = (userBlackMarker != null && userBlackMarker.isValid) || (userMysteryBox != null && userMysteryBox.isValid) || (randomEventEnemyAttack != null && randomEventEnemyAttack.isValid);
				if (anyEventValid)
				{
					this.ShowRandomEventBalloon();
				}
			}
		}

		/// <summary>
		/// GameObject.Find on the fixed name stops repeated calls from stacking balloons. The
		/// spawned instance is renamed from "Balloon(Clone)" to "Balloon" so that this check
		/// matches it.
		/// </summary>
		public void ShowRandomEventBalloon()
		{
			string balloonName = "Balloon";
			if (!GameObject.Find(balloonName))
			{
				this.balloon = (UnityEngine.Object.Instantiate(Resources.Load(balloonName)) as GameObject);
				this.balloon.name = balloonName;
			}
		}

		/// <summary>
		/// Clears the field after Destroy so that a second call does nothing.
		/// </summary>
		public void HideBalloon()
		{
			if (null != this.balloon)
			{
				UnityEngine.Object.Destroy(this.balloon);
				this.balloon = null;
			}
		}

		/// <summary>
		/// Returns false and drops the playback when no transition is running, so call it only
		/// after a FlyTo method has started one.
		/// </summary>
		public bool SetPlayback(PlaybackData[] playback)
		{
			if (this.transition != null)
			{
				this.transition.SetPlayback(playback);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Uses the battle anchor as target, with a bend point 100 units along the camera's up
		/// vector, and asks the transition for no playback.
		/// </summary>
		public void FlyToArena(EBattle3DType battleType)
		{
			App.Game.GUIFrameMgr.CloseAllActiveFrm();
			NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
			if (normalCamAI != null)
			{
				Transform cameraTransform = normalCamAI.Camera.Go.transform;
				this.FlyToBattle(battleType, cameraTransform.up * 100f, this.battleAnchor, false, null);
			}
		}

		/// <summary>
		/// The island flight has to start first, because SetPlayback only reaches an existing
		/// transition.
		/// </summary>
		public void FlyToReport(PlaybackData[] playback)
		{
			App.Game.GUIFrameMgr.CloseAllActiveFrm();
			this.FlyToIsland(EBattle3DType.eBattleReport);
			this.SetPlayback(playback);
		}

		/// <summary>
		/// Bend point is the camera-to-island offset with its height forced to 100. Example: island
		/// at (50,0,30) and camera at (10,40,-20) give (40,100,50).
		/// </summary>
		public void FlyToIsland(EBattle3DType battleType)
		{
			App.Game.GUIFrameMgr.CloseAllActiveFrm();
			NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
			if (normalCamAI != null)
			{
				Transform cameraTransform = normalCamAI.Camera.Go.transform;
				Vector3 controlPoint = this.battleIsland.position - cameraTransform.position;
				controlPoint.y = 100f;
				this.FlyToBattle(battleType, controlPoint, this.battleIsland, true, null);
			}
		}

		/// <summary>
		/// Bend point is 100 units ahead of the camera plus 20 to its right. Unlike the other FlyTo
		/// methods it does not close the open frames, and it hands over the playback even when no
		/// flight started.
		/// </summary>
		public void FlyToBoat(EBattle3DType battleType, PlaybackData[] playback, Transform anchor, Action onFinished = null)
		{
			NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
			if (normalCamAI != null)
			{
				Transform cameraTransform = normalCamAI.Camera.Go.transform;
				Vector3 controlPoint = cameraTransform.forward * 100f + cameraTransform.right * 20f;
				this.FlyToBattle(battleType, controlPoint, anchor, true, onFinished);
			}
			this.SetPlayback(playback);
		}

		/// <summary>
		/// Returns at once if a transition is already running or the camera AI is not NormalCamAI.
		/// The anchor is detached from its parent and activated for the flight, and the first
		/// callback hides root and other on the active building state.
		/// </summary>
		private void FlyToBattle(EBattle3DType battleType, Vector3 controlPoint, Transform anchor, bool needPlayback = true, Action onFinished = null)
		{
			if (this.transition != null)
			{
				return;
			}
			NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
			if (normalCamAI != null)
			{
				// The original parent and active flag are captured here so that the finish
				// callback can put the anchor back exactly as it was.
				Transform parent = anchor.parent;
				bool activeSelf = anchor.gameObject.activeSelf;
				anchor.parent = null;
				anchor.gameObject.SetActive(true);
				this.transition = this.env.gameObject.AddComponent<CityToBattleTransition>();
				this.transition.Execute(battleType, anchor, controlPoint, needPlayback, delegate
				{
					BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
					if (buildingState != null)
					{
						buildingState.root.gameObject.SetActive(false);
						buildingState.other.gameObject.SetActive(false);
					}
				}, delegate
				{
					// Restore happens before onFinished runs, so the callback sees the anchor back
					// in its original hierarchy. Then the whole city is hidden.
					anchor.gameObject.SetActive(activeSelf);
					anchor.parent = parent;
					if (onFinished != null)
					{
						onFinished();
					}
					BuildingState buildingState = App.Game.GameStateMgr.GetState(GameStateID.ST_BUILDING) as BuildingState;
					if (buildingState != null)
					{
						buildingState.ShowEverything(false);
					}
				}, 1.5f, true);
			}
		}

		/// <summary>
		/// Handles the server reply to a placement. Each created building is appended to BuildList
		/// and bound to the create operation's pending object. After the loop the method either
		/// opens another placement of the same type or drops back to normal mode.
		/// </summary>
		private void BuildingCreate(Event even)
		{
			Logger.Log("BuildingCreate");
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			DataSysBuildings dataSysBuildings = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
			if (dataSysUser.Creates == null || dataSysUser.Creates.buildings == null)
			{
				return;
			}
			view.PBViewBuilding lastBuilding = null;
			LogicObj logicObj = null;

			foreach (view.PBViewBuilding building in dataSysUser.Creates.buildings)
			{
				lastBuilding = building;

				// [DEBUG] 记录新创建的building
				dataSysBuildings.BuildList.Add(building);

				if (App.Game.LogicSceneMgr.OperationMgr == null)
				{
					continue;
				}

				// The pending object created by ToCreateBuildingOperation receives the server key
				// and data from the reply.
				logicObj = (App.Game.LogicSceneMgr.OperationMgr as CreateBuildingOperation).createdObj;
				if (logicObj == null)
				{
					continue;
				}

				// These returns leave the whole handler, skipping the continue-or-normal choice
				// and ResetForbiddenBuilding.
				if (building == null)
				{
					return;
				}
				logicObj.ServerId = building.key;
				SampleBuildingDataComp sampleBuildingDataComp = logicObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
				if (sampleBuildingDataComp == null)
				{
					return;
				}
				sampleBuildingDataComp.BuildingData = building;
				logicObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_BUILDING_COUNTDOWN);
				// A building whose timeLeft is already zero or less plays the completed sound
				// instead of the build-up sound.
				if (building.timeLeft <= 0L)
				{
					App.SoundMgr.Play(AudioResources.build_fall, false, false, 1f);
				}
				else
				{
					App.SoundMgr.Play(AudioResources.build_up, false, false, 1f);
				}
			}
			// 判断是否继续创建
			if (this.CanContinueBuild(lastBuilding.type))
			{

				// [DEBUG] 再建一块
				(App.Game.GameStateMgr.ActiveState as BuildingState).ToCreateBuildingOperation(lastBuilding.type);
			}
			else
			{

				// [DEBUG] 进入normal状态
				if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Camera/Anchor/Panel/MenuPos/ButtonCreateOk")
				{
					App.Game.NewbieGuideMgr.NextStep();
				}
				config.PBBuildingConf buildingConf = App.Game.ConfigureMgr.GetBuildingConf(lastBuilding.type);
				NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
				// The camera branch depends on NormalCamAI.rotateFlag. With -1 it changes view
				// and, for types with buildCamera 1, stores the new building's position as the
				// future orbit centre; otherwise it plays the orbit effect around the building at
				// once.
				if (normalCamAI.rotateFlag == -1)
				{
					normalCamAI.ChangeView();
					if (buildingConf.buildCamera == 1)
					{
						normalCamAI.SetCacheSurroundingCenterPosition(logicObj.Go.transform.position);
					}
				}
				else if (buildingConf.buildCamera == 1)
				{
					normalCamAI.PlaySurroundingEffect(logicObj.Go.transform.position, null);
				}
				(App.Game.GameStateMgr.ActiveState as BuildingState).ToNormalOperation();
			}
			// Runs after the operation switch, so it sees the final set of buildings.
			App.Game.LogicSceneMgr.ResetForbiddenBuilding();
		}

		/// <summary>
		/// For each deleted building, removes the matching scene object at once, its recruitment
		/// unit and its data entry. Keys with no scene object are skipped entirely, including the
		/// data removal.
		/// </summary>
		private void BuildingDelete(Event even)
		{
			Logger.Log("BuildingDelete");
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			DataSysBuildings dataSysBuildings = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
			foreach (view.PBViewBuilding building in dataSysUser.Deletes.buildings)
			{
				LogicObj objByServerId = App.Game.LogicSceneMgr.GetObjByServerId(building.key);
				if (objByServerId == null)
				{
					continue;
				}
				App.Game.LogicSceneMgr.DestroyLogicObjImm(objByServerId.Guid);
				DataSysSoldierRecruitment dataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
				dataSysSoldierRecruitment.DeleteUnit(objByServerId.ServerId);

				// [DEBUG] 记录building的删除
				dataSysBuildings.DelBuilding(building);

				// Residences and every type from Road1 to mgctree feed the population cap. It is
				// recomputed after the object is gone, so the new cap no longer counts it.
				if (building.type == (int)GlobalType.Residence || (building.type >= (int)GlobalType.Road1 && building.type <= (int)GlobalType.mgctree))
				{
					dataSysUser.SetMaxPopulation(App.Game.LogicSceneMgr.GetMaxPopulation());
				}
			}
		}

		/// <summary>
		/// Decides whether another building of this type can be placed right away. Every check runs
		/// and any failure makes the result false. Example: a gold cost of 500 with 300 gold gives
		/// false even if count, level and placement all pass.
		/// </summary>
		private bool CanContinueBuild(int Type)
		{
			bool result = true;
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			config.PBBuildingUpgradeConf
				buildingUpgradeConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(Type, 0);
			DataSysItem dataSysItem = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
			// The price comes from the level-0 upgrade config. Mojo and gold are compared with the
			// user's balances and any other reward type with the item count; a null reward skips
			// the price check.
			config.PBConfReward reward = App.Game.ConfigureMgr.GetReward(buildingUpgradeConf);
			if (reward != null)
			{
				if (reward.type == (int)GlobalType.Mojo)
				{
					result = (dataSysUser.ViewUser.mojo >= reward.count);
				}
				else if (reward.type == (int)GlobalType.Gold)
				{
					result = (dataSysUser.ViewUser.gold >= reward.count);
				}
				else
				{
					result = (dataSysItem.GetItemCount(reward.type) >= reward.count);
				}
			}
			// The count cap is taken at the user's current level, so reaching it (for example 4
			// built of an allowed 4) stops further placements.
			config.PBBuildingCountConf buildingCountConf = App.Game.ConfigureMgr.GetBuildingCountConf(Type, dataSysUser.ViewUser.level);
			if (App.Game.LogicSceneMgr.GetBuildingCount(Type) >= buildingCountConf.count)
			{
				result = false;
			}
			if (dataSysUser.ViewUser.level < buildingUpgradeConf.userLevel)
			{
				result = false;
			}
			if (!App.Game.LogicSceneMgr.CanPlaceNewBuilding(Type))
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Sends each updated building to a handler chosen by its new status. Normal goes to the
		/// harvest path, Produce and Upgrade to their own handlers, and Construct or any other
		/// status only updates the data system.
		/// </summary>
		private void BuildingUpdate(Event even)
		{
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			DataSysBuildings dataSysBuildings = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
			foreach (view.PBViewBuilding building in dataSysUser.Updates.buildings)
			{

				// [DEBUG] 记录Update
				dataSysBuildings.UpdateBuilding(building);
				if (building.status == SConstants.BuildingStatus.Normal)
				{
					this.HarvestResponse(building);
				}
				else if (building.status != SConstants.BuildingStatus.Construct)
				{
					if (building.status == SConstants.BuildingStatus.Produce)
					{
						this.ProduceResponse(building);
					}
					else if (building.status == SConstants.BuildingStatus.Upgrade)
					{
						this.UpgradeResponse(building);
					}
				}
			}
			App.Game.LogicSceneMgr.ResetForbiddenBuilding();
		}

		/// <summary>
		/// Starts production on the scene object. For barracks and elf tree houses it also marks
		/// the recruitment unit as recruiting. A null building, a missing object or a missing data
		/// component ends the call quietly.
		/// </summary>
		private void ProduceResponse(view.PBViewBuilding Building)
		{
			if (Building == null)
			{
				return;
			}
			LogicObj objByServerId = App.Game.LogicSceneMgr.GetObjByServerId(Building.key);
			if (objByServerId == null)
			{
				return;
			}
			SampleBuildingDataComp sampleBuildingDataComp = objByServerId.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
			if (sampleBuildingDataComp == null)
			{
				return;
			}
			sampleBuildingDataComp.BuildingData = Building;
			objByServerId.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_BUILDINGPRODUCE);
			if (Building.type == (int)GlobalType.Barracks || Building.type == (int)GlobalType.ElfTreeHouse)
			{
				DataSysSoldierRecruitment dataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
				SoldierRecruitmentUnit unit = dataSysSoldierRecruitment.GetUnit(Building.key);
				unit.BeginRecruit = true;
			}
		}

		/// <summary>
		/// Stores the new data and puts the object back into the countdown state used for
		/// construction, so the timer shows the upgrade.
		/// </summary>
		private void UpgradeResponse(view.PBViewBuilding Building)
		{
			LogicObj objByServerId = App.Game.LogicSceneMgr.GetObjByServerId(Building.key);
			SampleBuildingDataComp sampleBuildingDataComp = objByServerId.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
			sampleBuildingDataComp.BuildingData = Building;
			objByServerId.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_BUILDING_COUNTDOWN);
		}

		/// <summary>
		/// Handles a building returning to normal. The switch reads the status stored before this
		/// update, so the new data is written inside each case; writing it first would always take
		/// the default branch.
		/// </summary>
		private void HarvestResponse(view.PBViewBuilding Building)
		{
			if (Building == null)
			{
				return;
			}
			LogicObj objByServerId = App.Game.LogicSceneMgr.GetObjByServerId(Building.key);
			if (objByServerId == null)
			{
				return;
			}
			SampleBuildingDataComp dataComp = objByServerId.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
			if (dataComp == null || dataComp.BuildingData == null)
			{
				return;
			}
			switch (dataComp.BuildingData.status)
			{
			case SConstants.BuildingStatus.Upgrade:
				{
					dataComp.BuildingData = Building;
					// Upgrades rebuild the scene object. The reassignment makes the final state
					// change apply to the new object and not the destroyed one.
					objByServerId = this.HarvestUpgradeResponse(Building);
					break;
				}
			case SConstants.BuildingStatus.Construct:
				{
					dataComp.BuildingData = Building;
					this.HarvestConstructResponse(Building);
					break;
				}
			case SConstants.BuildingStatus.Produce:
				{
					dataComp.BuildingData = Building;
					this.HarvestProduceResponse(Building);
					break;
				}
			default:
				{
					dataComp.BuildingData = Building;
					// The collect effect only appears for a gold mine that was in the
					// produce-complete state, which means its gold was just collected.
					if (dataComp.BuildingData.type == (int)GlobalType.Goldmine && objByServerId.LogicObjStateMgr.currentState is SampleBuildingProduceCompleteState)
					{
						GameObject harvestEffect = UnityEngine.Object.Instantiate(App.ResourceMgr.LoadRes("fxs010")) as GameObject;
						Vector3 position = objByServerId.Go.transform.position;
						position.y += 3f;
						harvestEffect.transform.position = position;
						harvestEffect.AddComponent<Deleter>();
						GameObject goldNumLabel = UnityEngine.Object.Instantiate(App.ResourceMgr.LoadRes("HarvestGoldNum")) as GameObject;
						goldNumLabel.transform.parent = objByServerId.Go.transform;
						BoxCollider boxCollider = objByServerId.Go.GetComponent<BoxCollider>();
						float y = objByServerId.Go.transform.localScale.y;
						// The label sits 2 units above the collider's scaled top and its scale is
						// divided by the building's y scale. Example: collider height 5 and y
						// scale 2 put it 12 units up at scale 0.015.
						goldNumLabel.transform.position = objByServerId.Go.transform.position + new Vector3(0f, boxCollider.size.y * y + 2f, 0f);
						goldNumLabel.transform.localScale = new Vector3(0.03f / y, 0.03f / y, 1f);
						// Pointing the label along the camera's forward axis makes it face the
						// screen.
						goldNumLabel.transform.forward = App.Game.LogicSceneMgr.Camera.UnityCamera.transform.forward;
						DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
						goldNumLabel.GetComponent<HarvestGoldNum>().GoldNum.text = dataSysUser.HarvestGold.ToString();
						App.SoundMgr.Play(AudioResources.coins_collect, false, false, 1f);
					}
					break;
				}
			}

			// Every branch ends here, including the default one, so the building always lands in
			// the normal state.
			objByServerId.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
		}

		/// <summary>
		/// Finished production on a barracks or elf tree house resets its recruitment unit. The
		/// queue is stopped and cleared, then the unit is deleted and registered again empty.
		/// </summary>
		private void HarvestProduceResponse(view.PBViewBuilding Building)
		{
			if (Building.type == (int)GlobalType.Barracks || Building.type == (int)GlobalType.ElfTreeHouse)
			{
				DataSysSoldierRecruitment dataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
				SoldierRecruitmentUnit unit = dataSysSoldierRecruitment.GetUnit(Building.key);
				unit.BeginRecruit = false;
				unit.SoldierProduceInfos.Clear();
				dataSysSoldierRecruitment.DeleteUnit(Building.key);
				dataSysSoldierRecruitment.AddUnitSoldierInfo(Building.key);
			}
		}

		/// <summary>
		/// Completing a residence or a building from Road1 to mgctree raises the population cap, so
		/// the cap is recomputed from the scene.
		/// </summary>
		private void HarvestConstructResponse(view.PBViewBuilding Building)
		{
			if (Building.type == (int)GlobalType.Residence || (Building.type >= (int)GlobalType.Road1 && Building.type <= (int)GlobalType.mgctree))
			{
				DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				dataSysUser.SetMaxPopulation(App.Game.LogicSceneMgr.GetMaxPopulation());
			}
		}

		// [DEBUG] 建造完成
		private LogicObj HarvestUpgradeResponse(view.PBViewBuilding building)
		{
			// Selection is cleared first because the selected object may be about to be destroyed.
			// The building is rebuilt from the new data under global, which is how the new level's
			// model appears. Create info and the population cap are then refreshed, and the new
			// object is returned.
			BuildingOperationMgr.Unselect();

			LogicObj logicObj = App.Game.LogicSceneMgr.GetObjByServerId(building.key);

			// [DEBUG] 销毁原有的motherobj
			App.Game.LogicSceneMgr.DestroyLogicObjImm(logicObj.Guid);
			DataSysSoldierRecruitment dataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
			dataSysSoldierRecruitment.DeleteUnit(logicObj.ServerId);

			// The rebuilt object gets a fresh GUID, so any GUID held for the old object no longer
			// resolves.
			logicObj = CreateBuilding(building, this.global);
			DataSysBuildingCreate dataSysBuildingCreate = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGCREATE) as DataSysBuildingCreate;
			dataSysBuildingCreate.InitBuildingCreateInfo();
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			dataSysUser.SetMaxPopulation(App.Game.LogicSceneMgr.GetMaxPopulation());
			return logicObj;
		}

		/// <summary>
		/// Finds the object by path and returns its component of type T, adding one if absent.
		/// Returns null when no object matches the path.
		/// </summary>
		private T EnsureComponent<T>(string gameObjectPath) where T : MonoBehaviour
		{
			T t = null;
			GameObject go = GameObject.Find(gameObjectPath);
			if (go != null)
			{
				t = go.GetComponent<T>();
				if (t == null)
				{
					t = go.AddComponent<T>();
				}
			}
			return t;
		}

		/// <summary>
		/// Registers the event handlers first, then binds scene references only where they are
		/// still null, so a second Enter reuses them. The init calls that follow depend on
		/// mainCamGo, root and global being set.
		/// </summary>
		public override void Enter(GameStateParam param)
		{
			Logger.Log("Building State Begin...");
			App.Game.EventMgr.RegisterHandler("UserBuildingCreate", new EventMgr.EventHandler(this.BuildingCreate));
			App.Game.EventMgr.RegisterHandler("UserBuildingDelete", new EventMgr.EventHandler(this.BuildingDelete));
			App.Game.EventMgr.RegisterHandler("UserBuildingUpdate", new EventMgr.EventHandler(this.BuildingUpdate));
			// The three soul events all go to UserSoulUpdate, whose body is empty.
			App.Game.EventMgr.RegisterHandler("UserSoulCreate", new EventMgr.EventHandler(this.UserSoulUpdate));
			App.Game.EventMgr.RegisterHandler("UserSoulUpdate", new EventMgr.EventHandler(this.UserSoulUpdate));
			App.Game.EventMgr.RegisterHandler("UserSoulDelete", new EventMgr.EventHandler(this.UserSoulUpdate));
			if (this.root == null)
			{
				this.root = GameObject.Find("ROOT/root").transform;
				this.global = this.root.FindChild("APath/GlobalPanel");
			}
			if (this.other == null)
			{
				this.other = GameObject.Find("ROOT/other").transform;
				this.battleAnchor = this.other.FindChild("battle_anchor");
				this.battleIsland = this.other.FindChild("battle_island");
				this.ocean = this.other.FindChild("ocean");
			}
			if (this.city == null)
			{
				this.city = GameObject.Find("ROOT/root/zhucheng").transform;
			}
			if (this.apath == null)
			{
				this.apath = GameObject.Find("ROOT/root/APath").transform;
			}
			if (this.crusadeField == null)
			{
				this.crusadeField = this.EnsureComponent<CrusadeField>("/ROOT/root/CrusadeField");
			}
			if (this.abyssField == null)
			{
				this.abyssField = this.EnsureComponent<AbyssField>("/ROOT/root/AbyssField");
			}
			if (this.crossArenaField == null)
			{
				this.crossArenaField = this.EnsureComponent<MulServerPvpField>("Arena");
			}
			if (this.env == null)
			{
				this.env = GameObject.Find("ROOT/env").transform;
			}
			// First entry records the camera pose and render settings. Later entries restore both,
			// undoing changes made while outside the city.
			if (this.mainCamGo == null)
			{
				this.mainCamGo = GameObject.Find("ROOT/Main Camera");
				this.originCameraPosition = this.mainCamGo.transform.position;
				this.originCameraRotation = this.mainCamGo.transform.rotation;
				this.renderSettingData = new RenderSettingData();
				this.renderSettingData.Copy();
			}
			else
			{
				this.mainCamGo.transform.position = this.originCameraPosition;
				this.mainCamGo.transform.rotation = this.originCameraRotation;
				this.renderSettingData.Paste("zhucheng/LightmapFar-");
			}
			this.ShowEverything(true);
			Base.InputManager.InputMgr.ForceUIPenerate = false;
			// Every entry starts in plain building operation, matching the mode set to normal a
			// few lines below.
			OperationMgr curMgr = new BuildingOperationMgr();
			App.Game.LogicSceneMgr.OperationMgr = curMgr;
			DataSysAdventure dataSysAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
			if (dataSysAdventure != null)
			{
				dataSysAdventure.ResetNewlyOpenLevel();
			}
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			int cityLevel = dataSysUser.ViewUser.cityLevel;
			this.InitCam();
			this.InitGUI();
			this.InitTerrain(cityLevel);
			this.InitPathfinding(cityLevel);
			this.InitBuildings();
			this.mode = BuildingState.BuildingMode.normal;
			this.ShowTerrainExpand();
			// With the intro CG pending, the main camera is handed to the CG camera's path
			// controller and disabled, the beach loop plays, and the city music waits 9 seconds.
			// Otherwise the newbie guide is tried and the music starts at once.
			if (App.Game.NeedCg)
			{
				this.cityCG = (UnityEngine.Object.Instantiate(Resources.Load("CityCG")) as GameObject);
				GameObject cgCamera = GameObject.Find("CGCamera");
				if (cgCamera != null)
				{
					cgCamera.GetComponent<PathController>().mainCamera = this.mainCamGo;
				}
				this.mainCamGo.SetActive(false);
				App.SoundMgr.Play(AudioResources.beach, true, false, 1f);
				this.needDelayBkMusic = true;
				this.cgTime = 9f;
				AdjustHelper.TrackRegister();
				GameTracker.Instance.Track("cityCG", "enter");
			}
			else
			{
				App.Game.NewbieGuideMgr.TryStartStep();
				App.SoundMgr.PlayBkMusic(MusicResources.city);
				this.needDelayBkMusic = false;
			}
			// buildingStateParam is used below without a null check, so Enter expects param to be
			// a BuildingStateParam.
			BuildingStateParam buildingStateParam = param as BuildingStateParam;
			if (BuildingState.needGoToWarMap || (buildingStateParam != null && buildingStateParam.FromBattle == EBattle3DType.eAllianceBattle))
			{
				HttpAllianceSender.SendPBAllianceWarMapMessage(0L, null);
			}
			if (buildingStateParam.ExecuteOnEnter != null)
			{
				buildingStateParam.ExecuteOnEnter();
			}
			DataSysWarrior dataSysWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
			dataSysWarrior.LoadCarryedHerosFormDisk();
			// The summon callback waits until the hero tavern's scene object has loaded, because
			// it needs that object.
			if (buildingStateParam.GotoSummonCallback != null)
			{
				DataSysBuildings dataSysBuildings = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
				view.PBViewBuilding buildingDataByGlobalType = dataSysBuildings.GetBuildingDataByGlobalType((int)GlobalType.HeroTavern);
				LogicObj objByServerId = App.Game.LogicSceneMgr.GetObjByServerId(buildingDataByGlobalType.key);
				objByServerId.AddOnLoaded(delegate(GameObject go)
				{
					buildingStateParam.GotoSummonCallback();
				});
			}
			// The rescue path takes priority over opening an adventure level. Confirming the hero
			// preparation flies to the arena as a rescue battle.
			if (buildingStateParam.ToRescrue)
			{
				FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(delegate
				{
					this.FlyToArena(EBattle3DType.eRescueSlave);
				}, FightHeroPrepareFrame.EPrepareType.eNormal, null);
			}
			else if (buildingStateParam.TargetInstanceLevelID != 0)
			{
				AdventureMapFrame.Show(buildingStateParam.TargetInstanceLevelID, false);
			}
			// A level-1 user with no active guide sees the share frame when activity config 1031
			// exists and the user has no activity record for it yet.
			if (dataSysUser.ViewUser.level == 1 && App.Game.NewbieGuideMgr.ActiveNewbieGuide == null)
			{
				userconfigs.PBActivityConf activityConf = dataSysUser.GetActivityConf(1031);
				if (activityConf != null)
				{
					view.PBViewUserActivity activity = dataSysUser.GetActivity(1031);
					if (activity == null)
					{
						App.Game.GUIFrameMgr.Active((int)GameFrameID.RussiaShareFrame);
					}
				}
			}
		}

		/// <summary>
		/// True when some soul fragment stack has reached its recruit cost and the user does not
		/// own the hero it recruits. Example: 30 fragments against a cost of 30 with that hero
		/// missing gives true.
		/// </summary>
		public bool NeedShowRedMarkSoul()
		{
			DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
			using (List<view.PBViewSoulFragment>.Enumerator enumerator = dataSysUser.ViewUser.soulFragments.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					view.PBViewSoulFragment soulFragment = enumerator.Current;
					config.PBSoulFragmentConf soulConf = App.Game.ConfigureMgr.GetSoulConf(soulFragment.gid);
					if (soulConf != null && soulFragment.count >= soulConf.recruitCost)
					{
						if (dataSysUser.ViewUser.heroes.FindIndex((view.PBViewHero hero) => hero.gid == soulConf.recruitHeroId) == -1)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True as soon as any equip fragment count reaches its synthesis count; an empty list
		/// gives false.
		/// </summary>
		public bool NeedShowRedMarkEquipFragment()
		{
			DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
			foreach (view.PBViewEquipFragment equipFragment in dataSysUser.ViewUser.equipFragments)
			{
				config.PBEquipFragmentConf equipFragmentConf = App.Game.ConfigureMgr.GetEquipFragmentConf(equipFragment.gid);
				if (equipFragment.count >= equipFragmentConf.synthesisCount)
				{
					return true;
				}
			}
			return false;
		}

		private void UserSoulUpdate(Event even)
		{
		}

		/// <summary>
		/// Adds the monster, two worker avatars and two behaviours on the main camera. Exit removes
		/// those two behaviours again, along with the UI camera.
		/// </summary>
		public void OnFirstInitiated()
		{
			this.InitMonster();
			this.CreateAvatars();
			this.mainCamGo.AddComponent<SoldierGoHome>();
			this.mainCamGo.AddComponent<HeroWandering>();
		}

		/// <summary>
		/// Goes through every GameObject in the scene, disabling each MeshCollider found and
		/// logging that object's name at error level.
		/// </summary>
		private void DisabelMeshCollider()
		{
			GameObject[] gameObjects = Enumerable.Cast<GameObject>(UnityEngine.Object.FindObjectsOfType(typeof(GameObject))).ToArray<GameObject>();
			for (int i = 0; i < gameObjects.Length; i++)
			{
				GameObject go = gameObjects[i];
				MeshCollider meshCollider = go.GetComponent<MeshCollider>();
				if (meshCollider != null)
				{
					Logger.LogError(go.name);
					meshCollider.enabled = false;
				}
			}
		}

		private void InitNameFrame()
		{
			App.Game.GUIFrameMgr.Active((int)GameFrameID.CreateNameFrame);
		}

		private void ChooseHero(bool Confirm)
		{
			Http_Login_Sender.SendChooseHeroRequest();
		}

		/// <summary>
		/// Shows the expansion success hint once. The config is read for OriCityLevel + 1 with
		/// progress 5. OriCityLevel moves to the current city level only when a hint is shown,
		/// while the pending flag is cleared either way.
		/// </summary>
		private void ShowTerrainExpand()
		{
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			if (dataSysUser.NeedShowExpandTerrainRet)
			{
				config.PBEnlargeInstanceConf enlargeInstanceConf = App.Game.ConfigureMgr.GetEnlargeInstanceConf(dataSysUser.OriCityLevel + 1, 5);
				if (enlargeInstanceConf != null && !string.IsNullOrEmpty(enlargeInstanceConf.sucessHintID))
				{
					ExpandTerrainWinFrame.Instance.Text = MultilanguageMgr.GetMutiText(enlargeInstanceConf.sucessHintID);
					App.Game.GUIFrameMgr.Active((int)GameFrameID.ExpandTerrainWinFrame);
					dataSysUser.OriCityLevel = dataSysUser.ViewUser.cityLevel;
				}
				dataSysUser.NeedShowExpandTerrainRet = false;
			}
		}

		/// <summary>
		/// Spawns the guard monster for the next city level at the current enlarge progress. No
		/// config means no monster.
		/// </summary>
		public void InitMonster()
		{
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			config.PBEnlargeInstanceConf enlargeInstanceConf = App.Game.ConfigureMgr.GetEnlargeInstanceConf(dataSysUser.ViewUser.cityLevel + 1, dataSysUser.ViewUser.enlargeProgress);
			if (enlargeInstanceConf != null)
			{
				LogicObjFactory.CreateMonster(SysUtil.GenId(), enlargeInstanceConf.mapMasterId, this.root);
			}
		}

		/// <summary>
		/// Removes the objects named m1 to m{cityLevel}. Example: cityLevel 3 destroys m1, m2 and
		/// m3, and 0 destroys nothing. Missing names are skipped.
		/// </summary>
		public void InitTerrain(int cityLevel)
		{
			for (int i = 1; i < cityLevel + 1; i++)
			{
				GameObject terrainPiece = GameObject.Find("m" + i);
				if (terrainPiece != null)
				{
					UnityEngine.Object.Destroy(terrainPiece);
				}
			}
		}

		/// <summary>
		/// Spawns two worker avatars under root, each scaled to twice its size.
		/// </summary>
		public void CreateAvatars()
		{
			LogicObj logicObj = LogicObjFactory.CreateSampleAvatar(SysUtil.GenId(), "NewWorker1", this.root);
			logicObj.Go.transform.localScale = new Vector3(2f, 2f, 2f);
			logicObj = LogicObjFactory.CreateSampleAvatar(SysUtil.GenId(), "NewWorker2", this.root);
			logicObj.Go.transform.localScale = new Vector3(2f, 2f, 2f);
		}

		public bool IsInClanMap
		{
			get
			{
				return this.clanIsland != null;
			}
		}

		/// <summary>
		/// Instantiates the clan island under other on first use and reuses it afterwards. ClanMap
		/// is added if missing and refreshed with the given map info.
		/// </summary>
		public void ToClanMap(Assets.Scripts.GameLogic.LogicObjs.Building.ClanMapInfo mapInfo)
		{
			if (this.clanIsland == null)
			{
				this.clanIsland = (UnityEngine.Object.Instantiate(Resources.Load("island_clan")) as GameObject);
				this.clanIsland.transform.parent = this.other;
			}
			this.clanIsland.SetActive(true);
			Assets.Scripts.GameLogic.LogicObjs.Building.ClanMap clanMap = this.clanIsland.EnsureComponent<Assets.Scripts.GameLogic.LogicObjs.Building.ClanMap>();
			clanMap.Refresh(mapInfo);
		}

		/// <summary>
		/// The island is destroyed rather than just hidden, so the next ToClanMap builds a fresh
		/// instance.
		/// </summary>
		public void LeaveClanMap()
		{
			if (this.clanIsland != null)
			{
				this.clanIsland.SetActive(false);
				UnityEngine.Object.Destroy(this.clanIsland);
				this.clanIsland = null;
			}
		}

		/// <summary>
		/// Builds the city UI. The main frame opens unless the CG is pending and is hidden again
		/// while a story guide step runs. Frames waiting to be restored are dropped when a guide or
		/// an expansion hint is pending; otherwise they are reopened and the field of the last
		/// battle type is restored.
		/// </summary>
		private void InitGUI()
		{
			GUIFrameFact.BuildBuildingUI();
			if (!App.Game.NeedCg)
			{
				App.Game.GUIFrameMgr.Active((int)GameFrameID.MainUIFrame);
				MainUIFrame.Instance.NormalState();
				if (App.Game.NewbieGuideMgr.HasNewGuide && App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.StoryGid != 0)
				{
					App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MainUIFrame, false);
				}
			}
			if (App.Game.NewbieGuideMgr.HasNewGuide)
			{
				App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
			}
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			if (dataSysUser.NeedShowExpandTerrainRet)
			{
				App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
			}
			else
			{
				// Opens the hero list first when the first frame waiting to pop is the hero
				// information frame, so that frame ends up on top of the list.
				if (App.Game.GUIFrameMgr.additionNeedPopFrames.Count > 0 && App.Game.GUIFrameMgr.additionNeedPopFrames[0] == (int)GameFrameID.HeroInformationFrame)
				{
					App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroListFrame);
				}
				App.Game.GUIFrameMgr.PopStoreFrame();
				if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
				{
					if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CrusadeFrame))
					{
						App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MainUIFrame, false);
						this.PushToCrusadeField(false);
					}
					else
					{
						this.PopFromCrusadeField();
					}
				}
				else if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceInstance)
				{
					// After an alliance instance the battle type is reset to normal, so the next
					// entry does not reopen the island. The crusade and cross arena branches keep
					// their type.
					this.PushToLastAllianceIsland();
					Battle3DState.CurrentBattleType = EBattle3DType.eNormal;
				}
				else if (Battle3DState.CurrentBattleType == EBattle3DType.eCrossArena || Battle3DState.CurrentBattleType == EBattle3DType.eCrossArenaDef)
				{
					App.Game.GUIFrameMgr.CloseAllActiveFrm();
					this.PushToCrossArenaField();
					App.Game.GUIFrameMgr.Active((int)GameFrameID.MulServerPvpFrame);
					BattleListFrame.viewMulServerPvpHeros = true;
					App.Game.GUIFrameMgr.Active((int)GameFrameID.BattleListFrame);
				}
			}
		}

		/// <summary>
		/// Creates one scene object per stored building, then recomputes the population cap from
		/// them. The block under firstEnter runs only on the first call for this instance.
		/// </summary>
		private void InitBuildings()
		{
			DataSysBuildings dataSysBuildings = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
			foreach (view.PBViewBuilding building in dataSysBuildings.BuildList)
			{
				BuildingState.CreateBuilding(building, this.global);
			}

			DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			userData.SetMaxPopulation(App.Game.LogicSceneMgr.GetMaxPopulation());
			if (this.firstEnter)
			{
				// The escort prompt appears when the user meets the farm's level-0 requirement and
				// the escort is open. Confirming sends the request only if the user owns a farm;
				// otherwise a toast is shown.
				if (userData.ViewUser.level >= App.Game.ConfigureMgr.GetBuildingUpgradeConf((int)GlobalType.Farm, 0).userLevel && userData.ViewUser.chickenRunEscort.openTime)
				{
					UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1713"), false, string.Empty, string.Empty, string.Empty, string.Empty, MultilanguageMgr.GetMutiText("text_1714"), MultilanguageMgr.GetMutiText("text_98"), string.Empty, null, delegate
					{
						view.PBViewBuilding pBViewBuilding = userData.ViewUser.buildings.Find((view.PBViewBuilding e) => e.type == (int)GlobalType.Farm);
						if (pBViewBuilding != null)
						{
							HttpChickenRunSender.SendChickenRunEscort();
						}
						else
						{
							UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1715"), 0f);
						}
						App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
					}, delegate
					{
						App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
					});
				}
				DataSysBuildingCreate dataSysBuildingCreate = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGCREATE) as DataSysBuildingCreate;
				dataSysBuildingCreate.InitBuildingCreateInfo();
				this.firstEnter = false;
				// The activity frame is armed for one second later, and only for users above the
				// configured panel level with no new guide.
				if (!App.Game.NewbieGuideMgr.HasNewGuide && userData.ViewUser.level > App.Game.ConfigureMgr.Cfg.globalConf.activityPanelLevel)
				{
					this.BeginShowActivityFrame = true;
					this.ActivityFrameDelay = 1f;
				}
			}
		}

		/// <summary>
		/// Creates the scene object for one stored building at (centerX, 0, centerY). Barracks and
		/// elf tree houses get a recruitment unit rebuilt from the stored production queue, and
		/// training institutes and knowledge trees get soldier upgrade info.
		/// </summary>
		private static LogicObj CreateBuilding(view.PBViewBuilding buildView, Transform global)
		{
			Vector3 centerPosition = new Vector3(buildView.centerX, 0f, buildView.centerY);
			// Rotation handling applies when either axis is 23 or more from the centre. Example:
			// (25,0,3) sets it and (10,0,-22.5) does not.
			bool needTransformWithRotate = Math.Abs(centerPosition.x) >= 23f || Math.Abs(centerPosition.z) >= 23f;
			LogicObj logicObj = LogicObjFactory.CreateSampleBuilding(SysUtil.GenId(), centerPosition, buildView.type, global, buildView.level, buildView, needTransformWithRotate);
			if (buildView.type == (int)GlobalType.Barracks || buildView.type == (int)GlobalType.ElfTreeHouse)
			{
				DataSysSoldierRecruitment dataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
				dataSysSoldierRecruitment.AddUnitSoldierInfo(buildView.key);
				if (buildView.status == SConstants.BuildingStatus.Produce)
				{
					float queueTime = 0f;
					SoldierRecruitmentUnit unit = dataSysSoldierRecruitment.GetUnit(buildView.key);
					unit.BeginRecruit = false;
					unit.SoldierProduceInfos.Clear();
					foreach (view.PBViewBuilding.PBViewBuildingProduction production in buildView.productions)
					{
						DataSysWarrior dataSysWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
						int soldierProductLevel = dataSysWarrior.GetSoldierProductLevel(production.production);
						SoldierProduceInfo soldierProduceInfo = new SoldierProduceInfo();
						config.PBBuildingProductionConf buildingProductionConf = App.Game.ConfigureMgr.GetBuildingProductionConf(buildView.type, soldierProductLevel, production.production);
						// Negative counts become 0, and each entry's remaining time is useTime
						// times count. Example: useTime 10 and count 3 give 30.
						soldierProduceInfo.ProduceNum = ((production.productionCount <= 0) ? 0 : production.productionCount);
						soldierProduceInfo.LeftTime = buildingProductionConf.useTime * soldierProduceInfo.ProduceNum;
						soldierProduceInfo.PerLeftTime = buildingProductionConf.useTime;
						soldierProduceInfo.PerNeedTime = buildingProductionConf.useTime;
						queueTime += soldierProduceInfo.LeftTime;
						soldierProduceInfo.Type = production.production;
						soldierProduceInfo.OwnerId = buildView.key;
						soldierProduceInfo.Level = soldierProductLevel;
						unit.SoldierProduceInfos.Add(soldierProduceInfo);
					}
					if (unit.SoldierProduceInfos.Count > 0)
					{
						// Elapsed time is the queue total minus the server's timeLeft and is
						// charged to the head entry. Example: entries of 30 and 40 with timeLeft
						// 65 give 5 elapsed, so a 10-second head item has 5 left.
						unit.SoldierProduceInfos[0].PerLeftTime = unit.SoldierProduceInfos[0].PerNeedTime - (queueTime - buildView.timeLeft);
						unit.BeginRecruit = true;
					}
				}
			}
			if (buildView.type == (int)GlobalType.TrainingInstitute || buildView.type == (int)GlobalType.Knowledgetrees)
			{
				DataSysSoldierUpgrade dataSysSoldierUpgrade = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERUPGRADE) as DataSysSoldierUpgrade;
				dataSysSoldierUpgrade.InitSoldierUpgradeInfo(buildView.key);
			}
			return logicObj;
		}

		private GameObject FindCgCameraGo()
		{
			return GameObject.Find("CGCamera");
		}

		/// <summary>
		/// Adds a child camera that copies the main camera, draws only the HighLight layer on top
		/// with depth 100 and a depth-only clear, and stays disabled until LogicSceneMgr enables
		/// it.
		/// </summary>
		private void InitHighLightCam()
		{
			GameObject cameraObject = new GameObject("HighLightCamera");
			UnityEngine.Camera camera = cameraObject.AddComponent<UnityEngine.Camera>();
			camera.CopyFrom(App.Game.LogicSceneMgr.Camera.UnityCamera);
			camera.depth = 100f;
			camera.clearFlags = CameraClearFlags.Depth;
			camera.cullingMask = 1 << LayerMask.NameToLayer("HighLight");
			camera.enabled = false;
			camera.transform.parent = App.Game.LogicSceneMgr.Camera.UnityCamera.gameObject.transform;
			App.Game.LogicSceneMgr.HighLightCamera = camera;
		}

		/// <summary>
		/// Restricts the UI camera's events to the BuildingMenu layer. The Unity camera must be
		/// assigned before ResetNormalCamera, which reads its clip planes.
		/// </summary>
		private void InitCam()
		{
			global::UICamera uiCamera = this.mainCamGo.AddComponent<global::UICamera>();

			int buildingMenuLayer = LayerMask.NameToLayer("BuildingMenu");
			uiCamera.eventReceiverMask = 1 << buildingMenuLayer;
			App.Game.LogicSceneMgr.Camera.UnityCamera = this.mainCamGo.GetComponent<UnityEngine.Camera>();
			this.ResetNormalCamera();
		}

		/// <summary>
		/// Rebuilds the normal camera controller from the main camera's current local pose and clip
		/// planes. The pop methods call it to return from a field view.
		/// </summary>
		private void ResetNormalCamera()
		{
			NormalCamAIParam normalCamAIParam = new NormalCamAIParam();
			normalCamAIParam.positon = this.mainCamGo.transform.localPosition;
			normalCamAIParam.rotation = this.mainCamGo.transform.localRotation;
			normalCamAIParam.near = App.Game.LogicSceneMgr.Camera.UnityCamera.nearClipPlane;
			normalCamAIParam.far = App.Game.LogicSceneMgr.Camera.UnityCamera.farClipPlane;
			normalCamAIParam.AutoMoveSpeed = 30f;
			normalCamAIParam.moveSpeed = 2.5f;
			normalCamAIParam.movingIn = false;
			App.Game.LogicSceneMgr.Camera.ActiveCameraAI(CameraAIID.Normal, normalCamAIParam);
			NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
			normalCamAI.rotateFlag = 1;
			normalCamAI.ResetConstrain();
		}

		/// <summary>
		/// Enables APath's PathfindingManager and initialises it for the current city level.
		/// </summary>
		private void InitPathfinding(int cityLevel)
		{
			Transform pathRoot = this.root.FindChild("APath");
			this.pathfindingManager = pathRoot.GetComponent<PathfindingManager>();
			this.pathfindingManager.enabled = true;
			this.pathfindingManager.Initiate(cityLevel);
		}

		/// <summary>
		/// Ends the intro CG: the CG camera is disabled, the main camera is back, the CG is marked
		/// done and its object destroyed, the naming frame opens and the beach loop stops.
		/// </summary>
		public void OnCgOver()
		{
			GameObject cgCamera = this.FindCgCameraGo();
			if (cgCamera != null)
			{
				cgCamera.SetActive(false);
			}
			this.mainCamGo.SetActive(true);
			App.Game.NeedCg = false;
			if (this.cityCG != null)
			{
				UnityEngine.Object.Destroy(this.cityCG);
				this.cityCG = null;
			}
			GameTracker.Instance.Track("cityCG", "exit");
			this.InitNameFrame();
			App.SoundMgr.StopLoop(AudioResources.beach);
		}

		/// <summary>
		/// Two countdowns, one on App.Clock and one on Unity's Time. The activity frame is skipped
		/// if a common dialog is open, but the flag is cleared anyway, so it is not retried.
		/// </summary>
		public override void Update()
		{
			if (this.needDelayBkMusic)
			{
				if (this.cgTime > 0f)
				{
					this.cgTime -= App.Clock.DeltaTimeSec;
				}
				else
				{
					App.SoundMgr.PlayBkMusic(MusicResources.city);
					this.needDelayBkMusic = false;
				}
			}
			if (this.BeginShowActivityFrame)
			{
				this.ActivityFrameDelay -= Time.deltaTime;
				if (this.ActivityFrameDelay < 0f)
				{
					if (!App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CommonDialogFrame))
					{
						App.Game.GUIFrameMgr.Active((int)GameFrameID.ActivityFrame);
					}
					this.BeginShowActivityFrame = false;
				}
			}
		}

		/// <summary>
		/// Unregistering with new delegate instances works because .NET delegates compare equal
		/// when target and method match.
		/// </summary>
		public override void Exit()
		{
			App.Game.EventMgr.UnRegisterHandler("UserBuildingCreate", new EventMgr.EventHandler(this.BuildingCreate));
			App.Game.EventMgr.UnRegisterHandler("UserBuildingDelete", new EventMgr.EventHandler(this.BuildingDelete));
			App.Game.EventMgr.UnRegisterHandler("UserBuildingUpdate", new EventMgr.EventHandler(this.BuildingUpdate));
			App.Game.EventMgr.UnRegisterHandler("UserSoulCreate", new EventMgr.EventHandler(this.UserSoulUpdate));
			App.Game.EventMgr.UnRegisterHandler("UserSoulUpdate", new EventMgr.EventHandler(this.UserSoulUpdate));
			App.Game.EventMgr.UnRegisterHandler("UserSoulDelete", new EventMgr.EventHandler(this.UserSoulUpdate));
			Radical.RemoveComponent(this.mainCamGo, typeof(global::UICamera));
			Radical.RemoveComponent(this.mainCamGo, typeof(SoldierGoHome));
			Radical.RemoveComponent(this.mainCamGo, typeof(HeroWandering));
			if (this.crusadeField != null)
			{
				this.crusadeField.PopFromCrusadeField();
			}
			this.crusadeField = null;
			this.allianceAdventureField = null;
			if (this.cityCG != null)
			{
				UnityEngine.Object.Destroy(this.cityCG);
				this.cityCG = null;
			}
			if (this.transition != null)
			{
				UnityEngine.Object.Destroy(this.transition);
				this.transition = null;
			}
			// Sends the building transform change request every time the state exits, before the
			// frames are closed.
			Http_Building_Sender.SendBuildingTransformChangeRequest();
			App.Game.GUIFrameMgr.CloseAllActiveFrm();
			GameObject rootObject = GameObject.Find("ROOT");
			GameObject tempCamera = rootObject.transform.Find("TempCamera").gameObject;
			tempCamera.SetActive(false);
		}

		/// <summary>
		/// Reuses the current create operation or installs a new one. A new data-less level-0
		/// building becomes its pending object, is placed, and enters the creating state. The mode
		/// then switches to create and the main UI shows its create buttons.
		/// </summary>
		public void ToCreateBuildingOperation(int Type)
		{
			OperationMgr operationMgr = App.Game.LogicSceneMgr.OperationMgr;
			CreateBuildingOperation curMgr;
			if (!(operationMgr is CreateBuildingOperation))
			{
				curMgr = new CreateBuildingOperation();
				App.Game.LogicSceneMgr.OperationMgr = curMgr;
			}
			else
			{
				curMgr = (operationMgr as CreateBuildingOperation);
			}

			// first created obj
			curMgr.curSelectedObj = (curMgr.createdObj = LogicObjFactory.CreateSampleBuilding(SysUtil.GenId(), Vector3.zero, Type, global, 0, null, false));
			// A zero vector from FindFreeBuildingPos means no free spot, so the building goes
			// where the camera's forward ray meets the terrain instead.
			Vector3 position = App.Game.LogicSceneMgr.FindFreeBuildingPos(curMgr.curSelectedObj);
			if (position != Vector3.zero)
			{
				(curMgr.curSelectedObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp).LastValidPos = position;
			}
			else
			{
				Ray ray = new Ray(App.Game.LogicSceneMgr.Camera.UnityCamera.transform.position, App.Game.LogicSceneMgr.Camera.UnityCamera.transform.forward);

				position = App.Game.LogicSceneMgr.GetTerrainInsect(ray);
				// Casting to int truncates toward zero. Example: (12.7, 0, -3.4) becomes (12, 0,
				// -3).
				position = new Vector3((int)position.x, position.y, (int)position.z);
			}
			curMgr.curSelectedObj.LocalPosition = position;
			SampleBuildingCreatingState sampleBuildingCreatingState = curMgr.createdObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_CREATING) as SampleBuildingCreatingState;
			// A blocked spot marks the placement invalid. Only a valid one asks the camera to move
			// to the building.
			if (App.Game.LogicSceneMgr.IsForbidenBuild(position, curMgr.curSelectedObj))
			{
				sampleBuildingCreatingState.IsValid = false;
			}
			else
			{
				sampleBuildingCreatingState.IsValid = true;
				sampleBuildingCreatingState.NeedMoveCam = true;
			}
			this.mode = BuildingState.BuildingMode.create;
			MainUIFrame mainUIFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MainUIFrame) as MainUIFrame;
			mainUIFrame.CreateState();
		}

		/// <summary>
		/// Saves every building position first so RestoreAllBuildingPos can undo the edit, and
		/// shows all ground tiles. Only when an object is given does a translate operation start
		/// with that object moving. The main and building list frames are swapped for the city
		/// frame.
		/// </summary>
		public void ToTranslateOperation(LogicObj Obj)
		{
			this.mode = BuildingState.BuildingMode.translate;
			this.StoreAllBuildingPos();
			this.ShowAllBuildingsGrounds();
			if (Obj != null)
			{
				TranslateBuildingOperation curMgr = new TranslateBuildingOperation(Obj);
				App.Game.LogicSceneMgr.OperationMgr = curMgr;
				Obj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_TRANSFORMING);
			}
			CityMainUIFrame cityMainUIFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.CityMainUIFrame) as CityMainUIFrame;
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingListFrame, false);
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MainUIFrame, false);
			// The buttons are set once the frame is open: a closed frame has no view.
			App.Game.GUIFrameMgr.Active((int)GameFrameID.CityMainUIFrame);
			cityMainUIFrame.TransformState();
		}

		/// <summary>
		/// Installs a fresh building operation, hides the ground tiles and brings back the main UI
		/// in its normal state.
		/// </summary>
		public void ToNormalOperation()
		{
			this.mode = BuildingState.BuildingMode.normal;
			OperationMgr curMgr = new BuildingOperationMgr();
			App.Game.LogicSceneMgr.OperationMgr = curMgr;
			this.HideAllBuildingsGrounds();
			MainUIFrame mainUIFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MainUIFrame) as MainUIFrame;
			mainUIFrame.NormalState();
			App.Game.GUIFrameMgr.Active((int)GameFrameID.MainUIFrame);
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CityMainUIFrame, false);
		}

		/// <summary>
		/// Takes buildings out of the bag in the order they were added: the first one goes back to
		/// normal and leaves the list. An empty bag only logs.
		/// </summary>
		public void OutOfBag()
		{
			DataSysBuildings dataSysBuildings = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
			if (dataSysBuildings.ObjsInBag.Count > 0)
			{
				LogicObj logicObj = dataSysBuildings.ObjsInBag[0];
				logicObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
				dataSysBuildings.ObjsInBag.Remove(logicObj);
			}
			else
			{
				Logger.Log("Bag is empty");
			}
		}

		public override void OnGUI()
		{
		}

		/// <summary>
		/// The dictionary is cleared first because Dictionary.Add throws on a key that is already
		/// present.
		/// </summary>
		public void StoreAllBuildingPos()
		{
			DataSysBuildings dataSysBuildings = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
			dataSysBuildings.BuildingOriPosDic.Clear();
			List<LogicObj> logicObjsByType = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
			using (List<LogicObj>.Enumerator enumerator = logicObjsByType.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LogicObj building = enumerator.Current;
					dataSysBuildings.BuildingOriPosDic.Add(building.Guid, building.Go.transform.position);
				}
			}
		}

		/// <summary>
		/// GUIDs whose object no longer exists are skipped. The saved positions are cleared
		/// afterwards, so a second call changes nothing.
		/// </summary>
		public void RestoreAllBuildingPos()
		{
			DataSysBuildings dataSysBuildings = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
			foreach (long guid in dataSysBuildings.BuildingOriPosDic.Keys)
			{
				LogicObj building = App.Game.LogicSceneMgr.GetObj(guid);
				if (building != null)
				{
					building.Go.transform.position = dataSysBuildings.BuildingOriPosDic[guid];
				}
			}
			dataSysBuildings.BuildingOriPosDic.Clear();
		}

		public void ShowAllBuildingsGrounds()
		{
			List<LogicObj> logicObjsByType = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
			using (List<LogicObj>.Enumerator enumerator = logicObjsByType.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LogicObj building = enumerator.Current;
					SampleBuildingDataComp sampleBuildingDataComp = building.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
					sampleBuildingDataComp.ShowGround(0);
				}
			}
		}

		public void HideAllBuildingsGrounds()
		{
			List<LogicObj> logicObjsByType = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
			using (List<LogicObj>.Enumerator enumerator = logicObjsByType.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LogicObj building = enumerator.Current;
					SampleBuildingDataComp sampleBuildingDataComp = building.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
					sampleBuildingDataComp.HideGround();
				}
			}
		}

		/// <summary>
		/// Works only during a translate operation. Every building except those going to the bag
		/// starts moving.
		/// </summary>
		public void AllObjToTransformState()
		{
			if (App.Game.LogicSceneMgr.OperationMgr is TranslateBuildingOperation)
			{
				List<LogicObj> logicObjsByType = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
				using (List<LogicObj>.Enumerator enumerator = logicObjsByType.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						LogicObj building = enumerator.Current;
						if (!(building.LogicObjStateMgr.currentState is SampleBuildingToBagState))
						{
							building.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_TRANSFORMING);
						}
					}
				}
				CityMainUIFrame cityMainUIFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.CityMainUIFrame) as CityMainUIFrame;
				cityMainUIFrame.ToAllTransformState();
			}
		}

		/// <summary>
		/// Works only during a translate operation. Buildings of the selected type that share its
		/// exact x or z world coordinate start moving, along with the selected one. A building that
		/// differs on both axes is skipped.
		/// </summary>
		public void ToSelectRowState()
		{
			if (App.Game.LogicSceneMgr.OperationMgr is TranslateBuildingOperation)
			{
				LogicObj currentSelected = (App.Game.LogicSceneMgr.OperationMgr as TranslateBuildingOperation).CurrentSelected;
				SampleBuildingDataComp selectedDataComp = currentSelected.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
				List<LogicObj> logicObjsByType = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
				using (List<LogicObj>.Enumerator enumerator = logicObjsByType.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						LogicObj building = enumerator.Current;
						if (!(building.LogicObjStateMgr.currentState is SampleBuildingToBagState))
						{
							SampleBuildingDataComp buildingDataComp = building.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
							if (currentSelected.Go.transform.position.x != building.Go.transform.position.x && currentSelected.Go.transform.position.z != building.Go.transform.position.z)
							{
								continue;
							}
							if (selectedDataComp.BuildingData.type == buildingDataComp.BuildingData.type)
							{
								building.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_TRANSFORMING);
							}
						}
					}
				}
				CityMainUIFrame cityMainUIFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.CityMainUIFrame) as CityMainUIFrame;
				cityMainUIFrame.ToSelectRowState();
			}
		}

		/// <summary>
		/// Looks up the abyss component again on every call, so the field follows the current scene
		/// object.
		/// </summary>
		public void PushToAbyssField(bool needsAnimation, int? levelID)
		{
			this.abyssField = this.EnsureComponent<AbyssField>("/ROOT/root/AbyssField");
			this.abyssField.PushToAbyss(needsAnimation, levelID);
		}

		/// <summary>
		/// Like the other pop methods, leaving the field rebuilds the normal camera.
		/// </summary>
		public void PopFromAbyssField()
		{
			if (this.abyssField != null)
			{
				this.abyssField.PopFromAbyss();
				this.ResetNormalCamera();
			}
		}

		public void PushToCrossArenaField()
		{
			if (this.crossArenaField != null)
			{
				this.crossArenaField.PushToMulServer();
			}
		}

		public void PopFromCrossArenaField()
		{
			if (this.crossArenaField != null)
			{
				this.crossArenaField.PopFromServerPvp();
				this.ResetNormalCamera();
			}
		}

		/// <summary>
		/// Stage numbers count from 1 while the field takes an index. Example: stage 3 becomes
		/// index 2. No crusade or stage 0 gives -1 with animation forced on.
		/// </summary>
		public void PushToCrusadeField(bool needAnimation = false)
		{
			this.crusadeField = this.EnsureComponent<CrusadeField>("/ROOT/root/CrusadeField");
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			view.PBViewCrusade crusade = dataSysUser.ViewUser.crusade;
			if (crusade == null || crusade.currentStage == 0)
			{
				this.crusadeField.PushToCrusadeField(-1, true, null);
			}
			else
			{
				this.crusadeField.PushToCrusadeField(crusade.currentStage - 1, needAnimation, null);
			}
		}

		public void PushToCrusadeFieldRefresh()
		{
			this.crusadeField = this.EnsureComponent<CrusadeField>("/ROOT/root/CrusadeField");
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			view.PBViewCrusade crusade = dataSysUser.ViewUser.crusade;
			this.crusadeField.PushToCrusadeFieldRefresh(crusade.currentStage - 1, false, null);
		}

		public void StartCrusade()
		{
			this.crusadeField.StartCrusade();
		}

		public void ReturnBoatToOriginalPosition()
		{
			this.crusadeField.ReturnBoatToOriginalPosition();
		}

		public void ResetCrusadeField()
		{
			this.crusadeField.ResetCrusadeField();
		}

		public void PopFromCrusadeField()
		{
			if (this.crusadeField != null)
			{
				this.crusadeField.PopFromCrusadeField();
				this.ResetNormalCamera();
			}
		}

		public void PushToAllianceAdventureField()
		{
			this.AllianceAdventureField.PushToField();
		}

		public void PushToLastAllianceIsland()
		{
			this.AllianceAdventureField.PushToLastField();
		}

		public void RefreshLastAllianceIsland()
		{
			this.AllianceAdventureField.RefreshLastIsland();
		}

		/// <summary>
		/// While the field blocks clicks, the pop request is ignored and the camera is left as it
		/// is.
		/// </summary>
		public void PopFromAllianceAdventureField()
		{
			if (this.AllianceAdventureField.blockClick)
			{
				return;
			}
			this.AllianceAdventureField.PopFromField();
			this.ResetNormalCamera();
		}

		public void PopFromAllianceAdventureIsland()
		{
			this.AllianceAdventureField.PopFromIsland();
		}

		/// <summary>
		/// Rebuilds BuildList from the scene, writing each building's world x and z back into
		/// centerX and centerY. This is the reverse of the mapping in CreateBuilding.
		/// </summary>
		private void SaveLocalBuildingData()
		{
			List<LogicObj> logicObjsByType = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
			DataSysBuildings dataSysBuildings = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
			dataSysBuildings.BuildList.Clear();
			foreach (LogicObj building in logicObjsByType)
			{
				SampleBuildingDataComp sampleBuildingDataComp = building.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
				sampleBuildingDataComp.BuildingData.centerX = building.Go.transform.position.x;
				sampleBuildingDataComp.BuildingData.centerY = building.Go.transform.position.z;
				dataSysBuildings.BuildList.Add(sampleBuildingDataComp.BuildingData);
			}
		}
	}
}
