/*
 * Handles input in the building scene: selecting and moving buildings, tapping scene objects, and
 * camera pan, pinch zoom and rotation. The constructor caches the active BuildingState and
 * registers CaptureInputAction. Release unregisters it and returns a still-selected building to
 * normal. A one-finger press records PressSelectObj, and a later drag moves the building only if
 * that press hit the building already selected; otherwise the drag pans the camera. A click runs a
 * fixed priority chain of hit tests, one of which is SelectBuilding, which toggles selection,
 * snaps an invalidly placed previous building back and sends finished goldmines to harvesting.
 * Drag exit checks the final spot and sends the transform request.
 */
namespace LittleEmpire2.GameLogic.Operation
{
    using Assets.Scripts.GameLogic.LogicObjs;
    using Assets.Scripts.GameLogic.LogicObjs.Building;
    using Assets.Scripts.GameLogic.LogicObjs.Component;
    using Assets.Scripts.GameLogic.UI;
    using config;
    using LittleEmpire2.Base.InputManager;
    using LittleEmpire2.Base.Sound;
    using LittleEmpire2.GameLogic.Camera;
    using LittleEmpire2.GameLogic.DataSystem;
    using LittleEmpire2.GameLogic.GameState;
    using LittleEmpire2.GameLogic.HttpMsgSender;
    using LittleEmpire2.GameLogic.LogicObjs;
    using LittleEmpire2.GameLogic.LogicObjs.Building;
    using LittleEmpire2.GameLogic.UI;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    class BuildingOperationMgr : OperationMgr
    {
        /// <summary>
        /// To avoid sound overlay
        /// </summary>
        private const float PlacingSoundMinDuration = 0.1f;

        /// <summary>
        /// The cur selected obj.
        /// </summary>
        private LogicObj curSelectedObj;

        /// <summary>
        /// Building hit by the latest one-finger press: the selected one if the press hit it,
        /// otherwise whatever building lies under the point, possibly null. SelectBuilding clears
        /// it, so a drag after a fresh selection pans until a new press lands on the building.
        /// </summary>
        private LogicObj PressSelectObj;

        private float currentRotation;

        /// <summary>
        /// True until the first valid cell of a move drag is stored as LastValidPos; drag exit sets
        /// it back to true so the next drag records again.
        /// </summary>
        private bool BeginMoveBuilding = true;

        private Vector2 CurrentClickPos = Vector2.zero;

        /// <summary>
        /// The old click pos.
        /// </summary>
        private Vector2 OldClickPos = Vector2.zero;

        /// <summary>
        /// The old rotation.
        /// </summary>
        private float oldRotation;

        /// <summary>
        /// Last placing sound playing time.
        /// </summary>
        private float lastPlacingSoundPlayTime;

        /// <summary>
        /// Set when building grounds are shown during a move, so ExecuteMoveBuilding builds them
        /// once per drag and drag exit hides and destroys them once.
        /// </summary>
        private bool allGroundsShowing;

        /// <summary>
        /// The click hit tests search this state's root for harvest, indicator and alliance
        /// components.
        /// </summary>
        private BuildingState buildingState;

        public BuildingOperationMgr()
        {
            // The explicit cast throws if the active state is not a BuildingState, so the manager
            // has to be created while that state is active.
            this.buildingState = (BuildingState)(App.Game.GameStateMgr.ActiveState);
            this.listener = new InputActionListener();
            this.listener.active = true;
            this.listener.callBack = new InputActionListener.InputActionCallBack(this.CaptureInputAction);
            this.listener.prior = InputActionPrior.INPUT_OP;
            App.InputMgr.ActionMgr.RegisterListener(this.listener);
        }

        /// <summary>
        /// Gets the cur selected obj.
        /// </summary>
        /// <value>The cur selected obj.</value>
        internal LogicObj CurSelectedObj
        {
            get
            {
                return this.curSelectedObj;
            }
        }

        /// <summary>
        /// Passing null to SelectBuilding returns the current selection to normal and applies the
        /// snap-back for a building left on a forbidden spot. Does nothing when the scene's
        /// operation manager is of another type.
        /// </summary>
        public static void Unselect()
        {
            BuildingOperationMgr mgr = App.Game.LogicSceneMgr.OperationMgr as BuildingOperationMgr;
            if (mgr != null)
            {
                mgr.SelectBuilding(null);
            }
        }

        public override void Release()
        {
            App.InputMgr.ActionMgr.UnRegisterListener(this.listener);
            // The selected building is reset only while BuildingState is still the active state.
            if ((App.Game.GameStateMgr.ActiveState is BuildingState) && (this.curSelectedObj != null))
            {
                this.curSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
            }
        }

        /// <summary>
        /// Pans by the screen delta between the two stored drag points; the cast throws if the
        /// camera AI is not a NormalCamAI.
        /// </summary>
        private void ExecuteMoveCam()
        {
            ((NormalCamAI)App.Game.LogicSceneMgr.Camera.CameraAI).CamMove(this.OldClickPos, this.CurrentClickPos);
        }

        /// <summary>
        /// Casts the ray against the BoxCollider of each HarvestBtnClk under the state root, up to
        /// 10000 units. A hit only returns true so the click chain stops here; the button is not
        /// driven from this method.
        /// </summary>
        private bool ClickHarvestGold(Ray ray)
        {
            HarvestBtnClk[] buttons = this.buildingState.root.GetComponentsInChildren<HarvestBtnClk>();
            int index = 0;
            while (index < buttons.Length)
            {
                HarvestBtnClk button = buttons[index];
                BoxCollider collider = button.gameObject.GetComponent<BoxCollider>();
                RaycastHit hit;
                if ((collider != null) && collider.Raycast(ray, out hit, 10000f))
                {
                    return true;
                }
                index++;
            }
            return false;
        }

        /// <summary>
        /// Same collider test for AllianceStateWrapper components; a wrapper whose gameObject
        /// compares equal to null is skipped.
        /// </summary>
        private bool ClickAllianceState(Ray ray)
        {
            foreach (AllianceStateWrapper wrapper in this.buildingState.root.GetComponentsInChildren<AllianceStateWrapper>())
            {

                if (null == wrapper.gameObject)
                {
                    continue;
                }

                BoxCollider collider = wrapper.gameObject.GetComponent<BoxCollider>();
                RaycastHit hit;
                if ((collider != null) && collider.Raycast(ray, out hit, 10000f))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same collider test for IndicatorButton components, so taps on indicator UI do not fall
        /// through to the building behind them.
        /// </summary>
        private bool ClickIndicatorUI(Ray ray)
        {
            IndicatorButton[] buttons = this.buildingState.root.GetComponentsInChildren<IndicatorButton>();
            int index = 0;
            while (index < buttons.Length)
            {
                IndicatorButton button = buttons[index];
                BoxCollider collider = button.GetComponent<BoxCollider>();
                RaycastHit hit;
                if ((collider != null) && collider.Raycast(ray, out hit, 10000f))
                {
                    return true;
                }
                index++;
            }
            return false;
        }

        /// <summary>
        /// A tap on a wandering monster makes it do a random action through its WanderWarriorComp.
        /// Returns false during a newbie guide, on a miss, or when the hit object lacks that
        /// component.
        /// </summary>
        private bool ClickMonster(Ray ray)
        {
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
            {
                return false;
            }
            LogicObj monster = App.Game.LogicSceneMgr.SelectMonster(ray);
            if (monster != null)
            {
                WanderWarriorComp comp = monster.GetComp(LogicObjCompID.COMPID_WANDER_WARRIOR) as WanderWarriorComp;
                if (comp != null)
                {
                    comp.RandomActing();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Selects the building.
        /// </summary>
        /// <returns><c>true</c>, if building was selected, <c>false</c> otherwise.</returns>
        /// <param name="selectObj">Object to select.</param>
        public bool SelectBuilding(LogicObj selectObj)
        {
            // Re-tapping the current building toggles it. In the selected state it goes back to
            // normal and the selection is cleared. In any other state, such as after a move, it is
            // selected again with the select animation and its type's sound.
            LogicObj lastSelectedObj = this.curSelectedObj;
            this.curSelectedObj = selectObj;
            if ((this.curSelectedObj == lastSelectedObj) && (this.curSelectedObj != null))
            {
                if (lastSelectedObj.LogicObjStateMgr.currentState is SampleBuildingSelectedState)
                {
                    lastSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
                    this.curSelectedObj = null;
                }
                else
                {
                    SampleBuildingDataComp comp = lastSelectedObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                    comp.SelectAnim = true;
                    comp.SelectEffect = false;
                    App.SoundMgr.Play((GlobalType)comp.BuildingData.type);
                    lastSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_SELECTED);
                }
                this.PressSelectObj = null;
                return true;
            }
            // The previous building returns to normal. If it now stands on a forbidden spot, it is
            // moved back to its LastValidPos, and the buildings data system is given the new
            // transform.
            if (lastSelectedObj != null)
            {
                lastSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);

                if (App.Game.LogicSceneMgr.IsForbidenBuild(lastSelectedObj.Go.transform.position, lastSelectedObj))
                {
                    SampleBuildingDataComp comp = lastSelectedObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                    // Vector3.zero counts as no recorded valid position, and the building is then
                    // left where it is.
                    if (comp.LastValidPos != Vector3.zero)
                    {
                        lastSelectedObj.Go.transform.position = comp.LastValidPos;

                        DataSysBuildings building = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
                        building.TransformBuilding(lastSelectedObj);
                    }
                }
            }
            // For a newly chosen building, the select animation is turned on and the select effect
            // off before any branch below.
            if ((this.curSelectedObj != lastSelectedObj) && (this.curSelectedObj != null))
            {
                SampleBuildingDataComp selectedComp = this.curSelectedObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                selectedComp.SelectAnim = true;
                selectedComp.SelectEffect = false;
                
                // A goldmine that has finished producing is harvested by the tap
                // instead of being selected. It stays as curSelectedObj but is not put into the
                // selected state.
                if (selectedComp.BuildingData.type == (int)GlobalType.Goldmine)
                {
                    // Radical.RemoveComponent runs only when a BuildingIndicator is present, then
                    // a HarvestSelectMsg is sent to the GUI message manager.
                    if (selectedComp.Owner.LogicObjStateMgr.currentState is SampleBuildingProduceCompleteState)
                    {
                        if (this.curSelectedObj.Go.GetComponent<BuildingIndicator>() != null)
                        {
                            Radical.RemoveComponent(curSelectedObj.Go, typeof(BuildingIndicator));
                        }

                        HarvestSelectMsg msg = new HarvestSelectMsg("HarvestSelectMsg");
                        msg.Building = this.curSelectedObj;
                        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
                        this.PressSelectObj = null;
                        return true;
                    }
                }//end if

                // Config can gate a building by user level. E.g. buildingLimitLv 10 with user
                // level 8 shows the buildingToast text and drops the selection. The previous
                // building has already been reset, so the tap leaves nothing selected yet still
                // returns true.
                PBBuildingConf conf = App.Game.ConfigureMgr.GetBuildingConf(selectedComp.BuildingData.type);
                DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                if (conf != null && user != null && conf.buildingLimitLvSpecified && user.ViewUser.level < conf.buildingLimitLv)
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText(conf.buildingToast),0f);
                    this.curSelectedObj = null;
                }
                else
                {
                    this.curSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_SELECTED);
                    App.SoundMgr.Play((GlobalType)selectedComp.BuildingData.type);
                }

                // Clearing the press target means the next drag pans the camera until a new press
                // lands on the building.
                this.PressSelectObj = null;
                return true;
            }
            // Returns false whenever the argument is null, even if a previous selection was just
            // cleared, so the click chain goes on to terrain and the other targets.
            return false;
        }

        /// <summary>
        /// Uses the building, if any, that LogicSceneMgr.SelectBuilding finds under the ray.
        /// </summary>
        private bool SelectBuilding(Ray ray)
        {
            return this.SelectBuilding(App.Game.LogicSceneMgr.SelectBuilding(ray));
        }

        /// <summary>
        /// A tap on the object named "Commandpost", made while no camera view change is under way,
        /// puts the main UI into its building-select state and opens the menu with the crusade
        /// select. Any other tap reaching this method cancels that select if it is showing.
        /// </summary>
        private bool SelectArena(Ray ray)
        {
            NormalCamAI cameraAI = (NormalCamAI)App.Game.LogicSceneMgr.Camera.CameraAI;
            if (!cameraAI.ChangeViewBegin)
            {
                GameObject raycastGo = LogicSceneMgr.GetRaycastGo(ray);
                if ((raycastGo != null) && (raycastGo.name == "Commandpost"))
                {
                    MainUIFrame mainFrame = ((MainUIFrame)(App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MainUIFrame)));
                    mainFrame.SelectBuildingState();
                    BuildingMenuSelectFrame selectFrame = ((BuildingMenuSelectFrame)(App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BuildingMenuSelectFrame)));
                    App.Game.GUIFrameMgr.Active(selectFrame.ID);
                    selectFrame.ShowCrusadeSelect();
                    return true;
                }
            }
            BuildingMenuSelectFrame menuFrame = (BuildingMenuSelectFrame)(App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BuildingMenuSelectFrame));
            menuFrame.CancelCrusadeSelectIfNeeded();
            return false;
        }

        /// <summary>
        /// Same pattern as SelectArena for the object named "Portal", opening the cross-arena
        /// select. A miss cancels the cross-arena select if it is showing.
        /// </summary>
        private bool SelectPvpEntry(Ray ray)
        {
            NormalCamAI cameraAI = (NormalCamAI)App.Game.LogicSceneMgr.Camera.CameraAI;
            if (!cameraAI.ChangeViewBegin)
            {
                GameObject raycastGo = LogicSceneMgr.GetRaycastGo(ray);
                if ((raycastGo != null) && (raycastGo.name == "Portal"))
                {
                    MainUIFrame mainFrame = ((MainUIFrame)(App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MainUIFrame)));
                    mainFrame.SelectBuildingState();
                    BuildingMenuSelectFrame menuFrame = ((BuildingMenuSelectFrame)(App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BuildingMenuSelectFrame)));
                    App.Game.GUIFrameMgr.Active(menuFrame.ID);
                    menuFrame.ShowCrossArenaSelect();
                    return true;
                }
            }
            BuildingMenuSelectFrame frame = ((BuildingMenuSelectFrame)(App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BuildingMenuSelectFrame)));
            frame.CancelCrossArenaSelectIfNeeded();
            return false;
        }

        /// <summary>
        /// Opens the terrain expansion frame when the ray hits the first OT_TERRAIN object. Skipped
        /// while a common dialog or network wait is showing or the camera view is changing.
        /// </summary>
        private bool SelectTerrain(Ray ray)
        {
            if (CommonDialogFrame.Instance.IsActive || UICommon.IsNetWaitting())
            {
                return false;
            }

            NormalCamAI cameraAI = (NormalCamAI)App.Game.LogicSceneMgr.Camera.CameraAI;
            if (!cameraAI.ChangeViewBegin)
            {
                List<LogicObj> logicObjsByType = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_TERRAIN);
                if ((logicObjsByType.Count > 0) && App.Game.LogicSceneMgr.HitObj(ray, logicObjsByType[0]))
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.ExpandTerrainFrame);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Executes the move building.
        /// </summary>
        private void ExecuteMoveBuilding()
        {
            // Does nothing without a selection. Grounds for all buildings are shown and built on
            // the first event of a move drag.
            if (this.curSelectedObj != null)
            {
                if (!this.allGroundsShowing)
                {
                    ((BuildingState)(App.Game.GameStateMgr.ActiveState)).ShowAllBuildingsGrounds();
                    App.Game.LogicSceneMgr.BuildGround();
                    this.allGroundsShowing = true;
                }
                Vector3 terrainInsect = App.Game.LogicSceneMgr.GetTerrainInsect(this.CurrentClickPos);
                SampleBuildingDataComp comp = this.curSelectedObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                int width = comp.Width;
                int height = comp.Height;

                // A footprint of odd size is shifted by half a cell along that axis, while an even
                // one sits on whole-number lines. E.g. a 3x2 building hit at (12.7, y, 5.3) lands
                // at (11.5, y, 5). The int cast truncates toward zero, not down.
                float widthOffset;
                if (width % 2 == 0)
                {
                    widthOffset = 0f;
                }
                else
                {
                    widthOffset = 0.5f;
                }

                float lengthOffset;
                if (height % 2 == 0)
                {
                    lengthOffset = 0f;
                }
                else
                {
                    lengthOffset = 0.5f;
                }

                Vector3 target = new Vector3(((int)terrainInsect.x) - widthOffset, terrainInsect.y, ((int)terrainInsect.z) - lengthOffset);
                // Staying in the same cell changes nothing, which also avoids repeated state
                // changes, data updates and sounds.
                if (this.curSelectedObj.LocalPosition == target)
                {
                    return;
                }
                this.curSelectedObj.LocalPosition = target;
                SampleBuildingTransformingState state = this.curSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_TRANSFORMING) as SampleBuildingTransformingState;
                // On a forbidden spot the building only enters an invalid transforming state; on
                // an allowed spot the data system gets the transform too. Both paths throttle
                // their sounds by PlacingSoundMinDuration.
                if (App.Game.LogicSceneMgr.IsForbidenBuild(target, this.curSelectedObj))
                {
                    state.IsValid = false;
                    if (((Time.time - this.lastPlacingSoundPlayTime) >= PlacingSoundMinDuration))
                    {
                        App.SoundMgr.Play(AudioResources.bad_move, false, true);
                        lastPlacingSoundPlayTime = Time.time;
                    }
                }
                else
                {
                    state.IsValid = true;
                    DataSysBuildings building = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
                    building.TransformBuilding(this.curSelectedObj);
                    if (((Time.time - this.lastPlacingSoundPlayTime) >= PlacingSoundMinDuration))
                    {
                        App.SoundMgr.Play(AudioResources.good_move, false, true);
                        lastPlacingSoundPlayTime = Time.time;
                    }

                    // Only the first allowed cell of a drag is stored. SelectBuilding moves a
                    // building left on a forbidden spot back to that LastValidPos when it is
                    // deselected.
                    if (BeginMoveBuilding)
                    {
                        comp.LastValidPos = target;
                        BeginMoveBuilding = false;
                    }
                }
            }
        }

        /// <summary>
        /// Captures the input action.
        /// </summary>
        /// <param name="inputAction">Input action.</param>
        protected override void CaptureInputAction(InputAction inputAction)
        {
            // Input is dropped while the name creation frame, a common dialog or a network wait is
            // up, during a camera surround animation, or while PinchBackFlag is false.
            if(CreateNameFrame.Instance.IsActive)
            {
                return;
            }

            if (CommonDialogFrame.Instance.IsActive || UICommon.IsNetWaitting())
            {
                return;
            }

            //camera wave animation
            if (NormalCamAI.IsSourounding())
            {
                return;
            }

            var cameraAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            if (cameraAI.PinchBackFlag == false)
                return;

            //Moving is unavailable while turning to this scene, so only clicks are handled.
            if (cameraAI.CameraSurroundState == NormalCamAI.SurroundState.Pause && inputAction.id != InputActionId.IA_OnePointClick)
            {
                return;
            }

            switch (inputAction.id)
            {
                case InputActionId.IA_OnePointDrag:
                    {
                        // ForceUIPenerate stays true for the whole drag and is reset on click and
                        // drag exit.
                        InputMgr.ForceUIPenerate = true;

                        var _cameraAI = cameraAI;
                        this.currentRotation = this.oldRotation = 0f;
                        _cameraAI.PrepareLookScale();

                        var _inputAction = inputAction as IA_OnePointDrag;
                        // The first drag event stores the same point twice, giving a zero delta;
                        // after that the previous current point becomes the old one.
                        if (OldClickPos == Vector2.zero)
                            this.OldClickPos = this.CurrentClickPos = _inputAction.pos;
                        else
                        {
                            this.OldClickPos = this.CurrentClickPos;
                            this.CurrentClickPos = _inputAction.pos;
                        }
                        // The building moves only when the press that started this drag landed on
                        // the building that was already selected. Otherwise the drag pans the
                        // camera.
                        if ((this.curSelectedObj != null) && this.PressSelectObj == this.curSelectedObj)  //点中目标后才有“再次点中建筑”一说
                            this.ExecuteMoveBuilding();
                        else
                            this.ExecuteMoveCam();
                    }
                    break;
                case InputActionId.IA_OnePointPress:
                    {
                        this.currentRotation = this.oldRotation = 0f;
                        this.OldClickPos = this.CurrentClickPos = Vector2.zero;

                        var _inputAction = inputAction as IA_OnePointPress;
                        cameraAI.PrepareLookScale();

                        // The currently selected building is hit-tested first; on a miss, the
                        // press target is the building under the point, which may be null.
                        if(App.Game.LogicSceneMgr.IsRaycast(_inputAction.pos, this.curSelectedObj))
                        {
                            this.PressSelectObj = this.curSelectedObj;
                        }
                        else
                        {
                            this.PressSelectObj = App.Game.LogicSceneMgr.SelectBuilding(_inputAction.pos);
                        }
                    }
                    break;
                case InputActionId.IA_OnePointClick:
                    {
                        InputMgr.ForceUIPenerate = false;
                        var _cameraAI = cameraAI;

                        this.currentRotation = this.oldRotation = 0f;
                        this.OldClickPos = this.CurrentClickPos = Vector2.zero;
                        _cameraAI.PrepareLookScale();

                        // A click first closes the building list or the special building menu if
                        // open, restoring the main UI, and then hit-tests the scene.
                        if (BuildingListFrame.Instance.IsActive)
                        {
                            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingListFrame, false);

                            MainUIFrame.Instance.NormalState();
                        }

                        if (SpecialBuildingMenuFrame.Instance.IsActive)
                        {
                            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SpecialBuildingMenuFrame, false);
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.MainUIFrame);
                        }

                        var _inputAction = inputAction as IA_OnePointClick;
                        Vector2 click = _inputAction.pos;
                        Ray ray = App.Game.LogicSceneMgr.Camera.UnityCamera.ScreenPointToRay(click);

                        // Targets are tried in a fixed order and the first hit ends the chain.
                        // Later tests, including the cancel steps inside SelectArena and
                        // SelectPvpEntry, run only when all earlier ones miss.
                        if (ClickHarvestGold(ray) || ClickIndicatorUI(ray) || ClickAllianceState(ray))
                            break;

                        if (ClickMonster(ray)) break;

                        if (SelectBuilding(ray))
                            break;

                        if (SelectTerrain(ray) || SelectArena(ray))
                            break;

                        if(SelectPvpEntry(ray))
                            break;    
                    }
                    break;
                case InputActionId.IA_OnePointDragExit:
                    InputMgr.ForceUIPenerate = false;
                    this.currentRotation = this.oldRotation = 0f;
                    cameraAI.PrepareLookScale();
                    this.OldClickPos = this.CurrentClickPos = Vector2.zero;
                    // Drag exit re-arms BeginMoveBuilding and hides the grounds. A building left
                    // on a forbidden spot stays in an invalid transforming state with a bad-move
                    // sound, and no request is sent. A building on an allowed spot is reselected,
                    // and the transform change request goes out.
                    this.BeginMoveBuilding = true;
                    if ((this.curSelectedObj != null) && (this.curSelectedObj.Go != null))
                    {
                        if (this.allGroundsShowing)
                        {
                            ((BuildingState)(App.Game.GameStateMgr.ActiveState)).HideAllBuildingsGrounds();
                            App.Game.LogicSceneMgr.DestroyGround();
                            this.allGroundsShowing = false;
                        }
                        if (App.Game.LogicSceneMgr.IsForbidenBuild(this.curSelectedObj.Go.transform.position, this.curSelectedObj))
                        {
                            SampleBuildingTransformingState state = this.curSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_TRANSFORMING) as SampleBuildingTransformingState;
                            state.IsValid = false;
                            App.SoundMgr.Play(AudioResources.bad_move, false, true);
                        }
                        else
                        {
                            SampleBuildingDataComp comp = this.curSelectedObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                            comp.SelectAnim = false;
                            // The select effect shows only when this drag was a move begun by
                            // pressing the selected building.
                            comp.SelectEffect = this.PressSelectObj == this.curSelectedObj;

                            this.curSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_SELECTED);

                            Http_Building_Sender.SendBuildingTransformChangeRequest();
                        }
                    }
                    break;
                // A cancel only clears the drag points; rotation, selection and ForceUIPenerate
                // are left as they are.
                case InputActionId.IA_OnePointCancel:
                    OldClickPos = CurrentClickPos = Vector2.zero;
                    break;
                case InputActionId.IA_TwoPointDrag:
                    {
                        var _cameraAI = cameraAI;
                        // Two fingers end any one-finger drag, so the next one-finger drag starts
                        // from a zero delta.
                        OldClickPos = CurrentClickPos = Vector2.zero;

                        var _inputAction = inputAction as IA_TwoPointDrag;
                        float dis = Vector2.Distance(_inputAction.pos0, _inputAction.pos1);
                        _cameraAI.CamLookScale(dis);

                        if(this.currentRotation != 0f || this.oldRotation != 0f)
                        {
                            Vector2 lastDir = _inputAction.pos1 - _inputAction.pos0;
                            this.oldRotation = this.currentRotation;
                            this.currentRotation = Mathf.Atan2(lastDir.y, lastDir.x);

                            // Same wrapping as on the clan map. E.g. old -80°, new 95° gives 175,
                            // which passes the first wrap and folds to -5, so a roughly 180 degree
                            // jump in finger direction becomes a small turn.
                            float angle = (this.currentRotation - oldRotation) * Mathf.Rad2Deg;
                            if (angle > 180f)
                                angle -= 360f;
                            else if (angle < -180f)
                                angle += 360f;
                            if(angle > 90f)
                                angle -= 180f;
                            else if (angle < -90f)
                                angle += 180f;

                            //注意正方向。。。
                            _cameraAI.RotateCam(angle);
                        }
                        else
                        {
                            // The first two-finger event only records the baseline angle; rotation
                            // is applied from the next event on.
                            Vector2 lastDir = _inputAction.pos1 - _inputAction.pos0;
                            this.currentRotation = Mathf.Atan2(lastDir.y, lastDir.x);
                        }

                    }
                    break;
                case InputActionId.IA_TwoPointDragExit:
                    {
                        // Lifting the fingers resets the zoom baseline, drag points and rotation
                        // baseline, so the next gesture starts fresh.
                        var _cameraAI = cameraAI;
                        _cameraAI.PrepareLookScale();
                        OldClickPos = CurrentClickPos = Vector2.zero;

                        this.currentRotation = this.oldRotation = 0f;
                    }
                    break;
            }
        }
    }
}
