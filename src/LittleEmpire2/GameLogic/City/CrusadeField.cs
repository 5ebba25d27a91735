/*
 * Builds and runs the crusade map. Pushing to it hides the city and creates level platforms, cloud
 * masks, chests, soldiers and an airboat. It also moves the camera, then sets the airboat,
 * indicator, clouds, flags and chests from the user's crusade data (currentStage, canOpenChest,
 * finalFinished). Clicks go through HitTest to the level and chest handlers, which fly the
 * airboat, open frames or send the reward request. Popping destroys what was built and puts the
 * camera and city back. PushToCrusadeField has to run first, because the level arrays and airboat
 * anchor used by the other methods are filled there.
 */
using UnityEngine;
using System;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.DataSystem;
using rpc;
using LittleEmpire2.GameLogic.HttpMsgSender;
using System.Collections.Generic;
using System.Linq;
using view;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.City
{
    public class CrusadeField : MonoBehaviour
    {
        /// <summary>
        /// The anchor and prefix paths below all start with this path. GameObject.Find only
        /// resolves them if this component sits on the object at this path.
        /// </summary>
        public const string FieldPath = "/ROOT/root/CrusadeField";

        private const string CrusadeLevelPrefabPath = "Crusade/CrusadeLevelModels";
        private const string CrusadeLevelAirboatPrefabPath = "Crusade/LevelAirboat";
        private const string CrusadeLevelMaskPrefabPath = "Crusade/CrusadeLevelCloud";

        private const string CrusadeChest1PrefabPath = "AirWarChest1";
        private const string CrusadeChest2PrefabPath = "AirWarChest2";
        private const string CrusadeChestLightPath = "changjing_baoxiang";

        private const string CrusadeFlagPrefabPath = "AirWarFlag";

        /// <summary>
        /// Found by path and cached on the first push. The airboat prefab is parented under it, and
        /// moving or hiding the airboat acts on this anchor.
        /// </summary>
        private const string AirboatAnchorPath = "/ROOT/root/CrusadeField/AirboatAnchor";
        /// <summary>
        /// Level i uses child airshipbase_(2i) as its platform and airshipbase_(2i+1) as its chest
        /// platform, so 12 levels need children 0 to 23.
        /// </summary>
        private const string LevelModelNamePrefix = "/ROOT/root/CrusadeField/CrusadeLevelModels/airshipbase_";
        /// <summary>
        /// Cloud masks are numbered from 1, so level i uses cloud_(i+1).
        /// </summary>
        private const string LevelMaskNamePrefix = "/ROOT/root/CrusadeField/CrusadeLevelCloud/cloud_";

        /// <summary>
        /// Sizes every per-level array and bounds every level loop. MoveToLevel treats an index
        /// equal to this as a spot past the last level.
        /// </summary>
        private const int LevelCount = 12;
        /// <summary>
        /// Airboat travel speed in world units per second, used in CrusadeMoveCoroutine.
        /// </summary>
        private const float AirboatSpeed = 50.0f;
        private const float AirboatRotateDuration = 2.5f;

        /// <summary>
        /// Camera pose saved on push and put back on pop.
        /// </summary>
        private Vector3 originCameraPosition;
        private Quaternion originCameraRotation;

        private Transform fieldTransform;
        private Transform airboatTransform;
        private GameObject levelSetObj;
        private GameObject levelMaskSetObj;
        private GameObject airboatObj;

        private CrusadeSoldierManager soldierManager;

        /// <summary>
        /// Indexed by level, 0 to LevelCount-1. Filled by InitLevelObjects and set to null on pop.
        /// </summary>
        private Transform[] levelTransformSet;
        private Transform[] chestTransformSet;

        private GameObject[] levelMaskSet;
        private GameObject[] chestSet;
        private GameObject[] flagSet;

        private UnityEngine.Camera mainCam;

        private GameObject chestLight;

        /// <summary>
        /// Closed and Opened freeze the chest animation at its start or end. CanOpen also shows the
        /// glow, and OpenAnime plays the animation through.
        /// </summary>
        private enum ChestState
        {
            Closed,
            CanOpen,
            Opened,
            OpenAnime,
        }

        /// <summary>
        /// True while CrusadeMoveCoroutine runs. MoveToLevel checks it so two animated moves don't
        /// overlap.
        /// </summary>
        private bool airboatMoving = false;

        /// <summary>
        /// World transform that Update tracks with the UI level indicator. It points at either a
        /// level or a chest platform.
        /// </summary>
        private Transform indicatorTransformBase;

        public bool IsInCrusade { get; private set; }

        public CrusadeField()
        {
            IsInCrusade = false;
        }

        private static string GetLevelModelName(int index)
        {
            return LevelModelNamePrefix + index.ToString();
        }

        private static string GetLevelMaskName(int index)
        {
            return LevelMaskNamePrefix + (index + 1).ToString();
        }

        /// <summary>
        /// Added to a level's position so the airboat hovers 45 units above it and 5 units forward.
        /// </summary>
        private readonly Vector3 AirboatOffset = new Vector3(0, 45, 5);

        void DestroySoldierManager()
        {
            if (soldierManager != null)
            {
                soldierManager = null;
                Radical.RemoveComponent(gameObject, typeof (CrusadeSoldierManager));
            }
        }

        /// <summary>
        /// currentStage counts from 1, so level currentStage-1 is the current one. Example:
        /// currentStage 3 with canOpenChest gives chests 0 and 1 Opened, chest 2 CanOpen and the
        /// rest Closed. A finished crusade opens every chest, and no crusade data leaves all of
        /// them Closed.
        /// </summary>
        private ChestState GetChestState(int index)
        {
            var state = ChestState.Closed;
            var dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var viewCrusade = dataUser.ViewUser.crusade;
            if (viewCrusade != null)
            {
                if(viewCrusade.finalFinished)
                {
                    state = ChestState.Opened;
                }
                else if (index < viewCrusade.currentStage - 1)
                {
                    state = ChestState.Opened;
                }
                else if (index == viewCrusade.currentStage - 1 && viewCrusade.canOpenChest)
                {
                    state = ChestState.CanOpen;
                }
            }
            return state;
        }

        /// <summary>
        /// States are set on the "Take 001" animation clip. Speed 0 holds it at normalizedTime 0
        /// (closed) or 1 (open).
        /// </summary>
        private void DoChestAction(GameObject chest, ChestState state)
        {
            if(chest == null) return;
            const string takeName = "Take 001";
            var anime = chest.GetComponent<Animation>();
            var animeState = anime[takeName];
            switch (state)
            {
                case ChestState.Closed:
                    animeState.normalizedTime = 0f;
                    animeState.speed = 0;
                    anime.Play(takeName);
                    break;
                case ChestState.CanOpen:
                    animeState.normalizedTime = 0f;
                    animeState.speed = 0;
                    anime.Play(takeName);
                    // One glow object is created lazily and shared. Each CanOpen chest moves it
                    // under its own parent, so only one chest glows at a time.
                    if (chestLight == null)
                    {
                        var lightObj = Resources.Load(CrusadeChestLightPath) as GameObject;
                        chestLight = Instantiate(lightObj);
                    }
                    chestLight.SetActive(true);
                    chestLight.transform.parent = chest.transform.parent;
                    chestLight.transform.localPosition = new Vector3(0, 0, 1.0f);
                    break;
                case ChestState.Opened:
                    animeState.normalizedTime = 1f;
                    animeState.speed = 0;
                    anime.Play(takeName);
                    break;
                case ChestState.OpenAnime:
                    // Hides the glow that the CanOpen state created before.
                    chestLight.SetActive(false);
                    animeState.normalizedTime = 0f;
                    animeState.speed = 1f;
                    anime.Play(takeName);
                    var ps = chest.GetComponentInChildren<ParticleSystem>();
                    if (ps != null)
                    {
                        ps.Play();
                    }
                    break;
            }
        }

        /// <summary>
        /// Each frame this keeps the UI indicator over its world target. The target's position goes
        /// through the main camera into screen space, then through the UI camera back into UI world
        /// space, with z flattened to 0.
        /// </summary>
        void Update()
        {
            if(CrusadeFrameWrapper.ActiveWrapper != null && indicatorTransformBase != null)
            {
                // Update indicator position
                var pos = indicatorTransformBase.position;
                var screenPosition = mainCam.WorldToScreenPoint(pos);
                var uiPosition = CrusadeFrameWrapper.ActiveWrapper.baseType.uiCamera.ScreenToWorldPoint(screenPosition);
                uiPosition.z = 0;
                CrusadeFrameWrapper.ActiveWrapper.baseType.LevelIndicatorObj.transform.position = uiPosition;
            }
        }

        /// <summary>
        /// Runs only after the level prefab is instantiated. It finds each level and chest platform
        /// by full path, adds click colliders, and spawns and sets up one chest per level.
        /// </summary>
        private void InitLevelObjects()
        {
            if (levelSetObj != null)
            {
                levelTransformSet = new Transform[LevelCount];
                chestTransformSet = new Transform[LevelCount];

                levelMaskSet = new GameObject[LevelCount];
                chestSet = new GameObject[LevelCount];
                flagSet = new GameObject[LevelCount];

                var chest1ResObj = Resources.Load(CrusadeChest1PrefabPath);
                var chest2ResObj = Resources.Load(CrusadeChest2PrefabPath);

                for (int i = 0; i < CrusadeField.LevelCount; i++)
                {
                    levelTransformSet[i] = GameObject.Find(CrusadeField.GetLevelModelName(i * 2)).transform;
                    var boxCollider = levelTransformSet[i].gameObject.AddComponent<BoxCollider>();
                    // Collider centres are pushed forward from each platform's pivot: 10 units for
                    // levels and 5 for chests.
                    boxCollider.center += Vector3.forward * 10;
                    chestTransformSet[i] = GameObject.Find(CrusadeField.GetLevelModelName(i * 2 + 1)).transform;
                    var chestCollider = chestTransformSet[i].gameObject.AddComponent<BoxCollider>();
                    chestCollider.center += Vector3.forward * 5;
                    var chestObjResObj = chest2ResObj;
                    // Levels 2, 5, 8 and 11 (every third, counting from 0) get the first chest
                    // prefab, and all others get the second.
                    if ((i + 1) % 3 == 0)
                    {
                        chestObjResObj = chest1ResObj;
                    }
                    if (chestObjResObj != null)
                    {
                        var chestObj = Instantiate(chestObjResObj) as GameObject;
                        chestObj.transform.parent = chestTransformSet[i];
                        chestObj.transform.localPosition = new Vector3(0, 0, 1.0f);
                        chestSet[i] = chestObj;
                        DoChestAction(chestObj, GetChestState(i));
                    }
                    levelMaskSet[i] = GameObject.Find(GetLevelMaskName(i));
                }
            }
        }

        /// <summary>
        /// Places a flag on each level already beaten. The count is currentStage when the current
        /// chest is open for taking or the crusade is finished, and currentStage-1 otherwise,
        /// capped at LevelCount. Example: currentStage 3 with no chest pending gives flags on
        /// levels 0 and 1. Flags already in place are not removed here, so ResetCrusadeField calls
        /// ClearFlag first.
        /// </summary>
        public void RefershFlags()
        {
            var dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var viewCrusade = dataUser.ViewUser.crusade;
            if (viewCrusade != null)
            {
                var flagPrefab = Resources.Load(CrusadeFlagPrefabPath);
                var flagAmaount = viewCrusade.canOpenChest || viewCrusade.finalFinished ? viewCrusade.currentStage : (viewCrusade.currentStage - 1);
                for (int i = 0; i < flagAmaount && i < LevelCount; i++)
                {
                    if (flagPrefab != null)
                    {
                        var flagGo = Instantiate(flagPrefab) as GameObject;
                        flagGo.transform.parent = levelTransformSet[i];
                        flagGo.transform.localPosition = new Vector3(0, 0, 1.0f);
                        flagSet[i] = flagGo;
                    }
                }
            }
        }

        /// <summary>
        /// Destroys each flag object, but the array still holds the references.
        /// </summary>
        public void ClearFlag()
        {
            foreach (var flagGo in flagSet)
            {
                Destroy(flagGo);
            }
        }

        /// <summary>
        /// Builds the whole field only when not already in crusade. Otherwise it does nothing, not
        /// even the refresh. The city is hidden and camera movement stopped either way.
        /// </summary>
        public void PushToCrusadeField(int levelIndex, bool animating, Action moveAnimationCallback)
        {
            Logger.LogCyan("Push to crusade field. level: " + levelIndex + "  animation: " + animating);

            // Cached for Update, which needs it to project the indicator position.
            mainCam = App.Game.LogicSceneMgr.Camera.UnityCamera;

            //------------------------------------------
            // Camera
            var normalCamAI = (NormalCamAI) App.Game.LogicSceneMgr.Camera.CameraAI;
            if(normalCamAI != null)
            {
                normalCamAI.StopMoveCam();
            }

            //--------------------------------------------
            // Hide city
            var buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
            if (buildingState != null)
            {
                buildingState.city.gameObject.SetActive(false);
            }

            //---------------------
            // Create Crusade field
            if (!IsInCrusade)
            {
                if (fieldTransform == null)
                {
                    fieldTransform = this.transform;
                }

                if (airboatTransform == null)
                {
                    airboatTransform = GameObject.Find(AirboatAnchorPath).transform;
                }

                if (soldierManager == null)
                {
                    soldierManager = GetComponent<CrusadeSoldierManager>();
                    if(soldierManager == null)
                    {
                        soldierManager = gameObject.AddComponent<CrusadeSoldierManager>();
                    }
                }

                // Both prefabs are placed at z = -420 under this transform.
                var levelPrefab = Resources.Load(CrusadeLevelPrefabPath);
                levelSetObj = Instantiate(levelPrefab, new Vector3(0, 0, -420), Quaternion.identity) as GameObject;
                // The name has to match the path prefixes, or the GameObject.Find calls in
                // InitLevelObjects fail.
                levelSetObj.name = "CrusadeLevelModels";
                levelSetObj.transform.parent = fieldTransform;

                var maskPrefab = Resources.Load(CrusadeLevelMaskPrefabPath);
                levelMaskSetObj = Instantiate(maskPrefab, new Vector3(0, 0, -420), Quaternion.identity) as GameObject;
                levelMaskSetObj.name = "CrusadeLevelCloud";
                levelMaskSetObj.transform.parent = fieldTransform;

                InitLevelObjects();

                // One soldier spawn point per level position, so InitLevelObjects must run before
                // this.
                soldierManager.Spawn(levelTransformSet.Select((Transform e) => e.position).ToArray());

                var airboatPrefab = Resources.Load(CrusadeLevelAirboatPrefabPath);
                airboatObj = Instantiate(airboatPrefab) as GameObject;
                airboatObj.transform.parent = airboatTransform;

                // IsInCrusade turns true only here. Without a NormalCamAI the field is built but
                // still counts as not in crusade.
                if (normalCamAI != null)
                {
                    App.Game.LogicSceneMgr.OperationMgr = new CrusadeOperationMgr();
                    var cstr = new NormalCamAI.Constrain();
                    var basePox = 0.0f;
                    var baseHeight = 20.0f;
                    var baseZ = -280.0f;
                    var baseWidth = 380.0f;
                    cstr.CameraMaxY = 100.0f;
                    cstr.CameraMinY = 0.0f;
                    // Limits camera travel along x to -380…380, with z starting at -180 and a
                    // depth of 2. Movement runs on a horizontal plane at y = -80.
                    cstr.cameraBaseBound = new Rect(basePox - baseWidth, baseZ + 100.0f, baseWidth * 2, 2);
                    cstr.plane = new Plane(Vector3.up, new Vector3(basePox, baseHeight - 100.0f, baseZ));
                    normalCamAI.SetConstrain(cstr);

                    // Only the yaw is zeroed, so the camera faces world forward and keeps its
                    // pitch and roll.
                    var rotation = normalCamAI.Camera.Go.transform.localRotation;
                    var euler = rotation.eulerAngles;
                    euler.y = 0;
                    rotation.eulerAngles = euler;

                    // Saved before the camera is overwritten just below, so PopFromCrusadeField
                    // can restore it.
                    originCameraPosition = normalCamAI.Camera.Go.transform.localPosition;
                    originCameraRotation = normalCamAI.Camera.Go.transform.localRotation;

                    normalCamAI.Camera.Go.transform.localRotation = rotation;
                    normalCamAI.Camera.Go.transform.localPosition = new Vector3(-330, baseHeight, baseZ);

                    IsInCrusade = true;
                }

                // Move to level in Crusade
                PushToCrusadeFieldRefresh(levelIndex, animating, moveAnimationCallback);
            }
        }

        /// <summary>
        /// Places the camera, clouds, indicator, airboat, flags and chests for levelIndex from the
        /// current crusade data. PushToCrusadeField calls it after building, and it can be called
        /// again to resync.
        /// </summary>
        public void PushToCrusadeFieldRefresh(int levelIndex, bool animating, Action moveAnimationCallback)
        {
            FocusCameraOnLevel(levelIndex);
            SetLevelMaskIndex(levelIndex);
            var dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var viewCrusade = dataUser.ViewUser.crusade;
            if ((viewCrusade != null) && !viewCrusade.finalFinished)
            {
                SetIndicatorActive(true);
                // With a chest waiting, the indicator points at that level's chest and the airboat
                // snaps onto the level. Otherwise it points at the level (-1 maps to 0) and the
                // airboat goes to the level before it, where an index of -1 hides it.
                if (viewCrusade.canOpenChest)
                {
                    SetIndicatorForChest(levelIndex);
                    MoveToLevel(levelIndex, false, null);
                }
                else
                {
                    SetIndicatorForLevel(levelIndex == -1 ? 0 : levelIndex);
                    MoveToLevel(levelIndex - 1, animating, moveAnimationCallback);
                }
            }
            else
            {
                SetIndicatorActive(false);
            }
            RefershFlags();
            RefreshChestState();
        }

        /// <summary>
        /// currentStage-2 is the level before the current one. At stage 1 this is -1, which hides
        /// the airboat.
        /// </summary>
        public void ReturnBoatToOriginalPosition()
        {
            var dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var viewCrusade = dataUser.ViewUser.crusade;
            if ((viewCrusade != null) && !viewCrusade.finalFinished)
            {
                MoveToLevel(viewCrusade.currentStage - 2, false, null);
            }
        }

        public void StartCrusade()
        {
            Logger.LogYellow("startCrusade");
            FocusCameraOnLevel(0);
            SetLevelMaskIndex(0);
            SetIndicatorActive(true);
            // The callback runs once the airboat reaches level 0 and opens the challenge frame for
            // that level.
            MoveToLevel(0, true, () =>
                {
                    CrusadeChallengeFrame.Instance.CrusadeLevelIndex = 0;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.CrusadeChallengeFrame);
                });
        }

        /// <summary>
        /// Puts the map back to its start: camera on level 0, all clouds shown, airboat hidden,
        /// chests reread and flags rebuilt from the current data.
        /// </summary>
        public void ResetCrusadeField()
        {
            Logger.LogYellow("ResetCrusadeField");
            FocusCameraOnLevel(0);
            SetLevelMaskIndex(0);
            SetIndicatorActive(true);
            MoveToLevel(-1, false, null);
            RefreshChestState();
            ClearFlag();
            RefershFlags();
        }

        /// <summary>
        /// Does nothing unless IsInCrusade is true. It tears down what PushToCrusadeField built and
        /// restores the building operation manager, camera pose and city.
        /// </summary>
        public void PopFromCrusadeField()
        {
            Logger.LogCyan("Pop from crusade field.");
            if (IsInCrusade)
            {
                DestroySoldierManager();

                ClearFlag();

                levelTransformSet = null;
                chestTransformSet = null;

                chestSet = null;
                flagSet = null;

                if (levelSetObj != null)
                {
                    Destroy(levelSetObj);
                    levelSetObj = null;
                }

                if (levelMaskSetObj != null)
                {
                    Destroy(levelMaskSetObj);
                    levelMaskSetObj = null;
                }

                if (airboatObj != null)
                {
                    Destroy(airboatObj);
                    airboatObj = null;
                }

                App.Game.LogicSceneMgr.OperationMgr = new BuildingOperationMgr();
                var normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
                if (normalCamAI != null)
                {
                    normalCamAI.Camera.Go.transform.localPosition = originCameraPosition;
                    normalCamAI.Camera.Go.transform.localRotation = originCameraRotation;
                }

                var buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
                if (buildingState != null)
                {
                    buildingState.city.gameObject.SetActive(true);
                }

                IsInCrusade = false;
            }
        }

        /// <summary>
        /// Only x moves, so the camera keeps its height and depth. A negative index uses level 0's
        /// x, and then SetIndicatorForLevel leaves the indicator alone.
        /// </summary>
        private void FocusCameraOnLevel(int index)
        {
            var curPos = App.Game.LogicSceneMgr.Camera.UnityCamera.transform.position;
            curPos.x =levelTransformSet[Mathf.Max(index, 0)].position.x;
            SetIndicatorForLevel(index);
            App.Game.LogicSceneMgr.Camera.UnityCamera.transform.position = curPos;
        }

        /// <summary>
        /// Negative indices are ignored, leaving the indicator target unchanged.
        /// </summary>
        public void SetIndicatorForLevel (int index)
        {
            if(index >= 0)
            {
                indicatorTransformBase = levelTransformSet[index];
            }
        }

        public void SetIndicatorForChest(int index)
        {
            if (index >= 0)
            {
                indicatorTransformBase = chestTransformSet[index];
            }
        }

        public void SetIndicatorActive (bool active)
        {
            CrusadeFrameWrapper.IndicatorActive = active;
        }

        private void RefreshChestState()
        {
            for (int i = 0; i < chestSet.Count(); i++)
            {
                DoChestAction(chestSet[i], GetChestState(i));
            }
        }

        /// <summary>
        /// Hides clouds below index and shows those from index on. Example: index 3 hides clouds
        /// 0–2 and shows 3–11. The show loop stops at the first missing cloud.
        /// </summary>
        private void SetLevelMaskIndex(int index)
        {
            for (int i = 0; i < index; ++i)
            {
                if(levelMaskSet[i] != null)
                levelMaskSet[i].SetActive(false);
            }
            for (int i = Mathf.Max(index, 0); i < LevelCount && levelMaskSet[i] != null; ++i)
            {
                levelMaskSet[i].SetActive(true);
            }
        }

        /// <summary>
        /// Casts a ray from the screen point against the colliders added in InitLevelObjects.
        /// Levels are tested before chests, and only the first hit is handled. It returns whether
        /// anything was hit.
        /// </summary>
        public bool HitTest(Vector3 clickPos)
        {
            var hit = false;
            var ray = App.Game.LogicSceneMgr.Camera.UnityCamera.ScreenPointToRay(clickPos);
            RaycastHit raycastHit;
            for (int i = 0; i < levelTransformSet.Length; i++)
            {
                var t = levelTransformSet[i];
                if (t.collider.Raycast(ray, out raycastHit, Mathf.Infinity))
                {
                    OnLevelHit(i);
                    hit = true;
                    break;
                }
            }
            if (!hit)
            {
                for (int i = 0; i < chestTransformSet.Length; i++)
                {
                    var t = chestTransformSet[i];
                    if (t.collider.Raycast(ray, out raycastHit, Mathf.Infinity))
                    {
                        OnChestHit(i);
                        hit = true;
                        break;
                    }
                }
            }
            return hit;
        }

        void MoveAirboatToTransform(Transform trans)
        {
            airboatTransform.position = trans.position + AirboatOffset;
        }

        /// <summary>
        /// A negative index hides the airboat anchor. An index of LevelCount targets a spot 100
        /// units along the camera's right past the last level. nextPosition is the following level,
        /// or the target itself at the end, and sets the airboat's heading after arrival.
        /// </summary>
        public void MoveToLevel(int index, bool animating, Action animationCallback)
        {
            Logger.LogCyan("MoveToLevel:" + index + "   animating:" + animating);        
            if(index >= 0)
            {
                if (!airboatTransform.gameObject.activeSelf)
                {
                    airboatTransform.gameObject.SetActive(true);
                }

                Vector3 toPosition;
                if (index < LevelCount)
                {
                    toPosition = levelTransformSet[index].position;
                }
                else
                {
                    toPosition = levelTransformSet[LevelCount-1].position + (App.Game.LogicSceneMgr.Camera.UnityCamera.transform.right * 100);
                }
                toPosition += AirboatOffset;
                var nextPosition = index + 1 < LevelCount ? levelTransformSet[index + 1].position : toPosition;

                if (animating)
                {
                    Logger.LogCyan("########################### 1 airboatMoving:" + airboatMoving);
                    // An animated request made while a move is running starts nothing and clears
                    // airboatMoving. The callback of that request is dropped.
                    if (!airboatMoving)
                    {
                        airboatMoving = true;
                        // Moving to...
                        Vector3 fromPosition;
                        // The first level has no level before it, so the flight starts 100 units
                        // to the left along the camera's right.
                        if (index == 0)
                        {
                            fromPosition = toPosition - (App.Game.LogicSceneMgr.Camera.UnityCamera.transform.right * 100);
                        }
                        else
                        {
                            fromPosition = levelTransformSet[index - 1].position + AirboatOffset;
                        }
                        Logger.LogCyan("########################### 2 StartCoroutine - CrusadeMoveCoroutine,fromPosition:" + fromPosition + "   toPosition:" 
                            + toPosition + "   nextPosition:" + nextPosition);
                        StartCoroutine(CrusadeMoveCoroutine(fromPosition, toPosition, nextPosition, animationCallback));
                    }
                    else
                    {
                        airboatMoving = false;
                        Logger.LogCyan("###########################  airboatMoving false");
                    }
                }
                else
                {
                    // The instant path places the airboat and turns it only on yaw toward the next
                    // level.
                    MoveAirboatToTransform(levelTransformSet[index]);
                    var rotation = Quaternion.LookRotation(nextPosition - toPosition);
                    rotation = Quaternion.Euler(0, rotation.eulerAngles.y, 0);
                    airboatTransform.rotation = rotation;
                }
            }
            else
            {
                airboatTransform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Flies the airboat in a straight line at AirboatSpeed, then snaps it to the target.
        /// Example: 100 units take 100 / 50 = 2 seconds. After arrival it runs the callback and
        /// turns to face the next level on yaw only. airboatMoving clears at the end.
        /// </summary>
        private System.Collections.IEnumerator CrusadeMoveCoroutine(Vector3 fromPosition, Vector3 toPosition, Vector3 nextPosition, Action moveAnimationCallback)
        {
            airboatTransform.position = fromPosition;
            Logger.LogCyan("########################### toPosition:" + toPosition + "  fromPosition:" + fromPosition
                + " isthesame:" + (toPosition != fromPosition));
            // Walk
            if (toPosition != fromPosition)
            {
                airboatTransform.LookAt(toPosition);
                var fromToVector = toPosition - fromPosition;
                var distance = fromToVector.magnitude;

                var oneDivDuration = AirboatSpeed / distance;
                var startTime = Time.time;

                var t = 0f;
                while (t < 1f)
                {
                    airboatTransform.position = Vector3.Lerp(fromPosition, toPosition, t);
                    Logger.Log("move:" + t + " oneDivDuration:" + oneDivDuration);
                    yield return null;
                    t = (Time.time - startTime) * oneDivDuration;
                }
                airboatTransform.position = toPosition;
            }
            Logger.LogCyan("########################### toPosition end...");
            // 到达 Move to...
            if (moveAnimationCallback != null)
            {
                Logger.LogCyan("########################### moveAnimationCallback start...");
                moveAnimationCallback();
            }
            Logger.LogCyan("########################### moveAnimationCallback end...");
            Logger.LogCyan("########################### nextPosition:" + nextPosition + "  toPosition:" + toPosition
                + " isthesame:" + (nextPosition != toPosition));

            if (nextPosition != toPosition)
            {
                var fromRotation = airboatTransform.rotation;
                fromRotation.eulerAngles = new Vector3(0, fromRotation.eulerAngles.y, 0);
                var nextRotation = Quaternion.LookRotation(nextPosition - toPosition);
                nextRotation.eulerAngles = new Vector3(0, nextRotation.eulerAngles.y, 0);

                airboatTransform.rotation = nextRotation;
            }
            Logger.LogCyan("########################### nextRotation end...");
            airboatMoving = false;
        }

        /// <summary>
        /// Needs currentStage above 0, or it asks the frame to start the crusade. The current level
        /// shows its opponent if its chest is pending or the crusade is finished. Otherwise the
        /// airboat flies there and opens the challenge. Earlier levels show their past opponent,
        /// and later levels do nothing.
        /// </summary>
        private void OnLevelHit(int index)
        {
            var dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var viewCrusade = dataUser.ViewUser.crusade;

            if (viewCrusade != null && viewCrusade.currentStage > 0)
            {
                Logger.LogYellow("OnLevelHit:" + index + "   viewCrusade.currentStage:" + viewCrusade.currentStage + "    historyOpponents.Count:" + viewCrusade.historyOpponents.Count);
                if (viewCrusade.currentStage - 1 == index)
                {
                    // current
                    if (viewCrusade.canOpenChest)
                    {
                        ShowHistoryOpp(index);
                    }
                    else if (viewCrusade.finalFinished)
                    {
                        ShowHistoryOpp(index);
                    }
                    else
                    {
                        // The quit button is hidden for the flight and shown again in the arrival
                        // callback.
                        if(!airboatMoving) CrusadeFrame.Instance.CallWapperFunction("SetQuitButtonActive", false);
                        MoveToLevel(index, true, () =>
                            {
                                CrusadeChallengeFrame.Instance.CrusadeLevelIndex = index;
                                App.Game.GUIFrameMgr.Active((int)GameFrameID.CrusadeChallengeFrame);
                                CrusadeFrame.Instance.CallWapperFunction("SetQuitButtonActive", true);
                            });
                    }
                }
                else if (index < viewCrusade.currentStage - 1)
                {
                    // history
                    ShowHistoryOpp(index);
                }
            }
            else
            {
                CrusadeFrame.Instance.CallWapperFunction("StartCrusade", null);
            }
        }

        /// <summary>
        /// historyOpponents is indexed by level. Levels beyond the list are ignored.
        /// </summary>
        private void ShowHistoryOpp(int index)
        {
            var dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var viewCrusade = dataUser.ViewUser.crusade;

            if (index < viewCrusade.historyOpponents.Count)
            {
                CrusadeConfirmFrame.opponent = viewCrusade.historyOpponents[index];
                App.Game.GUIFrameMgr.Active((int) GameFrameID.CrusadeConfirmFrame);
            }
        }

        /// <summary>
        /// OnChestHit passes 0.5 seconds so the reward frame appears after the chest opening has
        /// begun.
        /// </summary>
        private System.Collections.IEnumerator WaitToShowRewards(float waitTime, List<PBViewReward> rewards, List<PBViewReward> SpecialRewards)
        {
            yield return new WaitForSeconds(waitTime);
            var frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
            frame.Rewards = rewards;
            frame.SpecialRewards = SpecialRewards;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
        }

        /// <summary>
        /// Only the current stage's chest reacts, and nothing happens once the crusade is finished.
        /// A pending chest sends the reward request. A chest not yet earned shows a preview of its
        /// rewards.
        /// </summary>
        private void OnChestHit(int index)
        {
            var dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var viewCrusade = dataUser.ViewUser.crusade;

            if (viewCrusade != null)
            {
                if (viewCrusade.finalFinished)
                {
                }
                else if (index == viewCrusade.currentStage - 1)
                {
                    if (viewCrusade.canOpenChest)
                    {
                        HttpCrusadeSender.SendPBCrusadeRewardMessage((PBBaseMessage req, PBBaseMessage msg) =>
                        {
                            if (msg != null)
                            {
                                var crusadeRewardMsg = msg.crusadeReward;
                                if (crusadeRewardMsg.commonResponse.success)
                                {
                                    DoChestAction(chestSet[index], ChestState.OpenAnime);
                                    StartCoroutine(WaitToShowRewards(0.5f, crusadeRewardMsg.response.reward, crusadeRewardMsg.response.specialReward));
                                    // Crusade data is read again after the response, so the next
                                    // step follows the state that is current by then.
                                    var viewCrusadeAfter = dataUser.ViewUser.crusade;
                                    if (viewCrusadeAfter == null || !viewCrusadeAfter.finalFinished)
                                    {
                                        // Moves the indicator and cloud line on to the next level.
                                        SetIndicatorForLevel(index + 1);
                                        SetLevelMaskIndex(index + 1);
                                    }
                                    else
                                    {
                                        ExpandTerrainWinFrame.Instance.Title = MultilanguageMgr.GetMutiText("text_1001");
                                        ExpandTerrainWinFrame.Instance.Text = MultilanguageMgr.GetMutiText("text_1002");
                                        App.Game.GUIFrameMgr.Active((int)GameFrameID.ExpandTerrainWinFrame);
                                        SetIndicatorActive(false);
                                        // LevelCount targets the spot past the last level, and the
                                        // airboat is hidden on arrival.
                                        MoveToLevel(LevelCount, true, () =>
                                        { airboatTransform.gameObject.SetActive(false); }
                                        );

                                    }
                                    CrusadeFrame.Instance.CallWapperFunction("RefreshCrusadeCoin", null);
                                }
                            }
                        });
                    }
                    else
                    {
                        var receiveRewardFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
                        receiveRewardFrame.ShowSecret = true;
                        receiveRewardFrame.Rewards = viewCrusade.chestPreview;
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                        // The title is set after the frame is made active.
                        receiveRewardFrame.SetTitle(MultilanguageMgr.GetMutiText("text_1408"));
                    }
                }
            }

            Logger.LogYellow("Chest #" + index + " hit.");
        }
    }
}
