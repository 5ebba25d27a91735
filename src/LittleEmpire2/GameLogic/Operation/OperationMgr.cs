/*
 * Turns touch input actions into camera and building moves for three scene modes. Each subclass
 * creates an InputActionListener in its constructor and registers it with the shared action
 * manager at INPUT_OP priority. The listener sends every action to that subclass's
 * CaptureInputAction switch, and Release must be called to unregister it. One-finger drags are
 * tracked as an old/current pair of screen points, with Vector2.zero meaning no drag is in
 * progress. Two-finger drags zoom the camera and, in two of the modes, rotate it.
 * TranslateBuildingOperation also snaps the selected building to the grid, shifts carried or
 * placed buildings by whole cells, and switches building states on selection.
 */
namespace LittleEmpire2.GameLogic.Operation
{
    using System.Collections.Generic;
    using Base.InputManager;
    using GameLogic;
    using GameLogic.Camera;
    using GameLogic.DataSystem;
    using GameLogic.GameState;
    using GameLogic.LogicObjs;
    using GameLogic.LogicObjs.Building;
    using GameLogic.UI;
    using UnityEngine;

    /// <summary>
    /// Base for the input handlers. The listener stays null until a subclass constructor assigns
    /// one, and until then AcceptInput reads false and writing it has no effect.
    /// </summary>
    public abstract class OperationMgr
    {
        protected InputActionListener listener;

        protected OperationMgr() { }

        public bool AcceptInput
        {
            get { return listener != null ? listener.active : false; }
            set
            {
                if (listener != null) listener.active = value;
            }
        }

        public InputActionListener IA_Listener { get { return listener; } }

        public virtual void Release() { }
        public virtual void Update() { }

        protected virtual void CaptureInputAction(InputAction action) { }
    }

    /// <summary>
    /// Camera-only mode. A one-finger drag pans the camera, a two-finger drag zooms by finger
    /// distance and rotates by the change in the angle between the fingers, and clicks only reset
    /// the tracking state.
    /// </summary>
    internal class OtherViewOperationMgr : OperationMgr
    {
        /// <summary>
        /// Angles in radians of the pos0→pos1 vector from the last two two-finger events. When both
        /// are zero, the next event only records a starting angle.
        /// </summary>
        private float currentRotation;
        private float oldRotation;

        /// <summary>
        /// Previous and latest drag points in screen space; Vector2.zero marks that no drag is in
        /// progress.
        /// </summary>
        private Vector2 OldClickPos = Vector2.zero;
        private Vector2 CurrentClickPos = Vector2.zero;
        private Vector2 OldRotate = Vector2.zero;
        private Vector2 CurrentRotate = Vector2.zero;

        private Vector2 camMoveSpeed = Vector2.zero;

        public OtherViewOperationMgr()
        {
            listener = new InputActionListener();
            listener.active = true;
            listener.callBack = CaptureInputAction;
            listener.prior = InputActionPrior.INPUT_OP;
            // Registered here and removed only in Release, so each instance stays registered until
            // Release is called.
            App.InputMgr.ActionMgr.RegisterListener(listener);
        }

        public override void Release()
        {
            App.InputMgr.ActionMgr.UnRegisterListener(listener);
        }

        /// <summary>
        /// 选择移动方向，执行camera移动
        /// </summary>
        private void ExecuteMoveCam()
        {
            (App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI).CamMove(OldClickPos, CurrentClickPos);
        }

        protected override void CaptureInputAction(InputAction inputAction)
        {
            NormalCamAI normalCamAi = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            switch (inputAction.id)
            {
                case InputActionId.IA_OnePointDrag:
                    InputMgr.ForceUIPenerate = true;
                    // A one-finger drag ends any rotation gesture, so the next two-finger event
                    // starts from a fresh angle.
                    currentRotation = oldRotation = 0;
                    normalCamAi.PrepareLookScale();
                    IA_OnePointDrag actionDrag = inputAction as IA_OnePointDrag;
                    // On the first event of a drag both points equal the touch, so CamMove gets a
                    // zero delta. Later events shift current into old: touches at (100,50) and
                    // then (110,50) give old (100,50) and current (110,50).
                    if (OldClickPos == Vector2.zero)
                    {
                        OldClickPos = CurrentClickPos = actionDrag.pos;
                    }
                    else
                    {
                        OldClickPos = CurrentClickPos;
                        CurrentClickPos = actionDrag.pos;
                    }
                    ExecuteMoveCam();
                    break;
                case InputActionId.IA_OnePointPress:
                    break;
                case InputActionId.IA_OnePointClick:
                    InputMgr.ForceUIPenerate = false;
                    currentRotation = oldRotation = 0;
                    OldClickPos = CurrentClickPos = Vector2.zero;
                    normalCamAi.PrepareLookScale();
                    IA_OnePointClick click = inputAction as IA_OnePointClick;
                    Vector2 clickPos = click.pos;
                    break;
                case InputActionId.IA_OnePointDragExit:
                    // Keeps the last per-event delta of the drag, taken before the points are
                    // cleared below.
                    camMoveSpeed = CurrentClickPos - OldClickPos;
                    OldClickPos = CurrentClickPos = Vector2.zero;
                    normalCamAi = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
                    normalCamAi.PrepareLookScale();
                    OldRotate = CurrentRotate = Vector2.zero;
                    break;
                case InputActionId.IA_OnePointCancel:
                    OldClickPos = CurrentClickPos = Vector2.zero;
                    break;
                case InputActionId.IA_TwoPointDrag:
                    // Two fingers cancel any one-finger pan that is in progress.
                    OldClickPos = CurrentClickPos = Vector2.zero;
                    IA_TwoPointDrag actionTWD = inputAction as IA_TwoPointDrag;
                    float dis = Vector2.Distance(actionTWD.pos0, actionTWD.pos1);
                    // Zoom is driven by the raw distance between the fingers in pixels.
                    normalCamAi.CamLookScale(dis);

                    // The first two-finger event only records the starting angle; rotation is
                    // applied from the second event on.
                    if (currentRotation == 0 && oldRotation == 0)
                    {
                        Vector2 newDir = actionTWD.pos1 - actionTWD.pos0;
                        currentRotation = Mathf.Atan2(newDir.y, newDir.x);
                    }
                    else
                    {
                        Vector2 curDir = actionTWD.pos1 - actionTWD.pos0;
                        oldRotation = currentRotation;
                        currentRotation = Mathf.Atan2(curDir.y, curDir.x);
                        // Converts the radian difference to degrees. For example, an old angle of
                        // 170° and a new one of -170° give -340, which the wrap below turns into
                        // +20.
                        float delta = (currentRotation - oldRotation) * Mathf.Rad2Deg;
                        //这里要防超过180和-180的情况,会导致来回翻转
                        if (delta > 180)
                        {
                            delta -= 360;
                        }
                        else if (delta < -180)
                        {
                            delta += 360;
                        }
                        // Folding into [-90, 90] treats a half-turn as no turn. If the finger
                        // order reverses and the vector flips by 180°, delta 180 becomes 0 instead
                        // of a sudden jump.
                        if (delta > 90)
                        {
                            delta = delta - 180;
                        }
                        else if (delta < -90)
                        {
                            delta = delta + 180;
                        }
                        normalCamAi.RotateCam(delta);
                    }
                    break;
                case InputActionId.IA_TwoPointDragExit:
                    normalCamAi.PrepareLookScale();
                    OldClickPos = CurrentClickPos = Vector2.zero;
                    // Clears both the pan and rotation state so the next gesture starts fresh.
                    currentRotation = oldRotation = 0;
                    break;
            }
        }
    }

    /// <summary>
    /// Test mode. A one-finger drag pans the camera, a two-finger drag only zooms, and a press or
    /// click hands the touch point to CreateAvatar while CreateAvatarFlag is true.
    /// </summary>
    internal class TestBattleOperation : OperationMgr
    {
        private Vector2 clickPos = Vector2.zero;

        private Vector2 oldCamPos = Vector2.zero;
        private Vector2 currentCamPos = Vector2.zero;
        private Vector2 camMoveSpeed = Vector2.zero; //cam移动速度

        /// <summary>
        /// Public switch that is checked on every press and click.
        /// </summary>
        public bool CreateAvatarFlag = true;

        public TestBattleOperation()
        {
            listener = new InputActionListener();
            listener.active = true;
            listener.callBack = CaptureInputAction;
            listener.prior = InputActionPrior.INPUT_OP;
            App.InputMgr.ActionMgr.RegisterListener(listener);
        }

        public override void Release()
        {
            App.InputMgr.ActionMgr.UnRegisterListener(listener);
        }

        private void CreateAvatar(Vector2 Pos)
        {
            // Projects the screen position onto the terrain through the scene manager.
            Vector3 pos = App.Game.LogicSceneMgr.GetTerrainInsect(Pos);
        }

        private void ExecuteMoveCam()
        {
            (App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI).CamMove(oldCamPos, currentCamPos);
        }

        private void ExecuteSelect()
        {
        }

        protected override void CaptureInputAction(InputAction inputAction)
        {
            switch (inputAction.id)
            {
                case InputActionId.IA_OnePointDrag:
                    IA_OnePointDrag actionDrag = inputAction as IA_OnePointDrag;
                    // Uses the same zero-sentinel drag tracking as the camera mode; the points are
                    // reset by DragExit and TwoPointDragExit.
                    if (oldCamPos == Vector2.zero)
                    {
                        oldCamPos = currentCamPos = actionDrag.pos;
                    }
                    else
                    {
                        oldCamPos = currentCamPos;
                        currentCamPos = actionDrag.pos;
                    }
                    ExecuteMoveCam();

                    break;
                case InputActionId.IA_OnePointPress:
                    IA_OnePointPress actionPress = inputAction as IA_OnePointPress;
                    if (CreateAvatarFlag)
                    {
                        CreateAvatar(actionPress.pos);
                    }
                    break;
                case InputActionId.IA_OnePointDragExit:
                    oldCamPos = currentCamPos = Vector2.zero;
                    break;
                case InputActionId.IA_OnePointClick:
                    IA_OnePointClick actionClick = inputAction as IA_OnePointClick;
                    if (CreateAvatarFlag)
                    {
                        CreateAvatar(actionClick.pos);
                    }
                    break;
                case InputActionId.IA_TwoPointDrag:
                    NormalCamAI normalCamAi = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
                    IA_TwoPointDrag actionTWD = inputAction as IA_TwoPointDrag;
                    float Dis = Vector2.Distance(actionTWD.pos0, actionTWD.pos1);
                    normalCamAi.CamLookScale(Dis);
                    break;
                case InputActionId.IA_TwoPointDragExit:
                    NormalCamAI normalCamAi1 = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
                    normalCamAi1.PrepareLookScale();
                    oldCamPos = currentCamPos = Vector2.zero;
                    break;
            }
        }
    }

    /// <summary>
    /// Building edit mode. A press picks the building under the finger. One-finger drags then move
    /// that building (TransformType 0), every carried building (1), or all buildings not in the
    /// to-bag state (any other value). Drags with nothing selected pan the camera.
    /// </summary>
    internal class TranslateBuildingOperation : OperationMgr
    {
        /// <summary>
        /// Stays true until the first valid snapped position of a drag is recorded in LastValidPos;
        /// DragExit sets it back to true.
        /// </summary>
        private bool BeginMoveBuilding = true;

        private Vector2 CurrentClickPos = Vector2.zero;

        /// <summary>
        /// When set and a building is selected, a press sends ToBoxMsg instead of changing
        /// selection states.
        /// </summary>
        public bool ContinueToBox = false;
        private Vector2 CurrentRotate = Vector2.zero;

        private LogicObj curSelectedObj;

        private Vector2 OldClickPos = Vector2.zero;
        private Vector2 OldRotate = Vector2.zero;

        // Fraction of a cell not yet applied by the row or all-building moves.
        private Vector2 moveRemainder = Vector2.zero;

        /// <summary>
        /// Selection from before the latest press, used to return that building to BST_NORMAL when
        /// another one is picked.
        /// </summary>
        private LogicObj oldSelectedObj;

        /// <summary>
        /// 0 moves a single building, 1 moves carried buildings, and any other value moves all
        /// buildings; the constructor starts it at 0.
        /// </summary>
        public int TransformType = 0;

        public TranslateBuildingOperation(LogicObj curSelectedObj)
        {
            this.curSelectedObj = curSelectedObj;
            listener = new InputActionListener();
            listener.active = true;
            listener.callBack = CaptureInputAction;
            listener.prior = InputActionPrior.INPUT_OP;
            App.InputMgr.ActionMgr.RegisterListener(listener);
            TransformType = 0;
            // Paired with DestroyGround in Release.
            App.Game.LogicSceneMgr.BuildGround();
        }

        public LogicObj CurrentSelected { get { return curSelectedObj; } }

        public override void Release()
        {
            App.InputMgr.ActionMgr.UnRegisterListener(listener);

            //需要判断状态
            if (App.Game.GameStateMgr.ActiveState is BuildingState)
            {
                // Both buildings are reset only while BuildingState is the active game state; in
                // any other state they are left as they are.
                if (curSelectedObj != null)
                    curSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
                if (oldSelectedObj != null)
                    oldSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
            }
            App.Game.LogicSceneMgr.DestroyGround();
        }

        private void ExecuteMoveBuilding()
        {
            if (curSelectedObj != null)
            {
                Vector3 temp = App.Game.LogicSceneMgr.GetTerrainInsect(CurrentClickPos);
                // Width and Height are cell counts, and their parity decides whether the snap
                // lands on a whole or a half coordinate.
                SampleBuildingDataComp dataComp = curSelectedObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                int width = dataComp.Width;
                int height = dataComp.Height;
                float offSetX = 0;
                float offSetZ = 0;
                if (width % 2 == 0)
                {
                    offSetX = 0;
                }
                else
                {
                    offSetX = 0.5f;
                }
                if (height % 2 == 0)
                {
                    offSetZ = 0;
                }
                else
                {
                    offSetZ = 0.5f;
                }

                // Truncating to int and then subtracting the offset snaps to the grid. A hit at x
                // 7.8 gives 7 for an even width and 6.5 for an odd one. Note that (int) truncates
                // toward zero, so -2.3 becomes -2.
                Vector3 pos = new Vector3((int)temp.x - offSetX, temp.y, (int)temp.z - offSetZ);

                curSelectedObj.Go.transform.position = pos;

				// Expects the selected building to be in its transforming state, because IsValid
				// is written on it below.
				SampleBuildingTransformingState transformingState = curSelectedObj.LogicObjStateMgr.currentState as SampleBuildingTransformingState;
				
                // On a forbidden spot the model still moves to pos, but only IsValid is cleared.
                if (App.Game.LogicSceneMgr.IsForbidenBuild(pos, curSelectedObj))
                {
                	transformingState.IsValid = false;
                }
                else
                {
					transformingState.IsValid = true;
                	
					//非法区域不会更改logicInfo
	                //下一次非法区域起始位置
	                DataSysBuildings dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
	                dataSys.TransformBuilding(curSelectedObj);
	                // Only the first valid position of each drag is stored as LastValidPos.
	                if (BeginMoveBuilding)
	                {
	                    dataComp.LastValidPos = pos;
	                    BeginMoveBuilding = false;
	                }
                }

                //是否超过边界，移动屏幕
                Vector3 screenPos = App.Game.LogicSceneMgr.Camera.UnityCamera.WorldToScreenPoint(pos);
                // Pans the camera whenever the snapped building projects outside the screen on any
                // side.
                if (screenPos.x < 0 || screenPos.x > Screen.width || screenPos.y < 0 || screenPos.y > Screen.height)
                {
                    ExecuteMoveCamByBuilding();
                }
            }
        }

        /// <summary>
        /// The world delta from newPos to oldPos truncated to whole cells. The fraction left over is
        /// carried to the next event, so slow drags still add up to whole-cell moves.
        /// </summary>
        private Vector2 WholeCellOffset(Vector3 oldPos, Vector3 newPos)
        {
            // For example, raw x offsets of 0.4 and then 0.7 return 0 and then 1, leaving a
            // remainder of 0.1. Truncation is toward zero, so -1.3 returns -1 and carries -0.3.
            Vector2 rawOffset = new Vector2(oldPos.x - newPos.x, oldPos.z - newPos.z) + moveRemainder;
            Vector2 offset = new Vector2((int)rawOffset.x, (int)rawOffset.y);
            moveRemainder = rawOffset - offset;
            return offset;
        }

        private void ExecuteMoveRow()
        {
            Vector3 oldPos = App.Game.LogicSceneMgr.GetTerrainInsect(OldClickPos);
            Vector3 newPos = App.Game.LogicSceneMgr.GetTerrainInsect(CurrentClickPos);

            Vector2 offset = WholeCellOffset(oldPos, newPos);

            DataSysBuildings dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;

            //行移动，只移动搬运中的建筑
            List<LogicObj> list = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
            foreach (LogicObj obj in list)
            {
                // Only buildings currently in the transforming state move, and each move is
                // written to the data system.
                if (obj.LogicObjStateMgr.currentState is SampleBuildingTransformingState)
                {
                    // The offset is old minus new, so subtracting it moves buildings the same way
                    // the finger moved across the terrain, in whole cells along x and z.
                    Vector3 pos = obj.Go.transform.position - new Vector3(offset.x, 0, offset.y);
                    obj.Go.transform.position = pos;
                    dataSys.TransformBuilding(obj);
                }
            }
        }

        private void ExecuteMoveAllBuilding()
        {
            Vector3 oldPos = App.Game.LogicSceneMgr.GetTerrainInsect(OldClickPos);
            Vector3 newPos = App.Game.LogicSceneMgr.GetTerrainInsect(CurrentClickPos);

            Vector2 offset = WholeCellOffset(oldPos, newPos);

            DataSysBuildings dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;

            //全部移动，只移动已经放置区域的领地，搬运中的建筑不会移动
            List<LogicObj> list = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
            foreach (LogicObj obj in list)
            {
                // Skips buildings in SampleBuildingToBagState; every other building moves and is
                // written to the data system.
                if (!(obj.LogicObjStateMgr.currentState is SampleBuildingToBagState))
                {
                    Vector3 pos = obj.Go.transform.position - new Vector3(offset.x, 0, offset.y);
                    obj.Go.transform.position = pos;
                    dataSys.TransformBuilding(obj);
                }
            }
        }

        private void ExecuteSelect()
        {
            CityMainUIFrame uiFrame = App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.CityMainUIFrame) as CityMainUIFrame;
            // With ContinueToBox set and a building selected, the press only switches the frame
            // and sends ToBoxMsg; no building state changes.
            if (curSelectedObj != null && ContinueToBox)
            {
                uiFrame.TransformState();
                GUIMsg guiMsg = new GUIMsg("ToBoxMsg");
                App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(guiMsg);
                return;
            }
            // The frame state follows the selection: no building gives TransformState, and a
            // building gives ToBoxState.
            if (curSelectedObj == null)
            {
                uiFrame.TransformState();
            }
            else
            {
                uiFrame.ToBoxState();
            }
            // Pressing the same building again, or empty ground twice in a row, changes no
            // building state.
            if (curSelectedObj == oldSelectedObj)
            {
                return;
            }

            // A previous building that is heading to the bag keeps that state instead of being
            // reset.
            if (oldSelectedObj != null && !(oldSelectedObj.LogicObjStateMgr.currentState is SampleBuildingToBagState))
            {
                oldSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
            }
            if (curSelectedObj != null)
            {
                curSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_SELECTED);
            }
        }

        private void ExecuteSelectRow()
        {
        }

        private void ExecuteAllSelect()
        {
        }

        /// <summary>
        /// 选择移动方向，执行camera移动
        /// </summary>
        private void ExecuteMoveCam()
        {
            (App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI).CamMove(OldClickPos, CurrentClickPos);
        }

        /// <summary>
        /// Both points are scaled by 3, so CamMove receives a delta three times the finger
        /// movement.
        /// </summary>
        private void ExecuteMoveCamByBuilding()
        {
            (App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI).CamMove(OldClickPos * 3, CurrentClickPos * 3);
        }

        protected override void CaptureInputAction(InputAction inputAction)
        {
            switch (inputAction.id)
            {
                case InputActionId.IA_OnePointDrag:
                    IA_OnePointDrag actionDrag = inputAction as IA_OnePointDrag;
                    // Zero means no drag yet. After a press the points already hold the press
                    // position, so the first drag step is measured from the press point.
                    if (OldClickPos == Vector2.zero)
                    {
                        OldClickPos = CurrentClickPos = actionDrag.pos;
                    }
                    else
                    {
                        OldClickPos = CurrentClickPos;
                        CurrentClickPos = actionDrag.pos;
                    }
                    // A press on empty ground leaves curSelectedObj null, so the drag pans the
                    // camera whatever the TransformType.
                    if (curSelectedObj != null)
                    {
                        //选中了建筑
                        if (TransformType == 0)
                        {
                            ExecuteMoveBuilding();
                        }
                        else if (TransformType == 1)
                        {
                            ExecuteMoveRow();
                        }
                        else
                        {
                            ExecuteMoveAllBuilding();
                        }
                    }
                    else
                    {
                        ExecuteMoveCam();
                    }
                    break;
                case InputActionId.IA_OnePointPress:
                    IA_OnePointPress press = inputAction as IA_OnePointPress;
                    // The previous selection is saved before SelectBuilding replaces it, so
                    // ExecuteSelect can compare against it and reset it.
                    oldSelectedObj = curSelectedObj;
                    OldClickPos = CurrentClickPos = press.pos;
                    curSelectedObj = App.Game.LogicSceneMgr.SelectBuilding(press.pos);
                    if (TransformType == 0)
                    {
                        ExecuteSelect();
                    }
                    else if (TransformType == 1)
                    {
                        ExecuteSelectRow();
                    }
                    else
                    {
                        ExecuteAllSelect();
                    }
                    break;
                case InputActionId.IA_OnePointDragExit:
                    NormalCamAI normalCamAi = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
                    normalCamAi.PrepareLookScale();
                    OldClickPos = CurrentClickPos = Vector2.zero;
                    OldRotate = CurrentRotate = Vector2.zero;
                    BeginMoveBuilding = true;
                    // The cell remainder and the first-valid flag belong to a single drag and are
                    // cleared when it ends.
                    moveRemainder = Vector2.zero;
                    break;
                case InputActionId.IA_OnePointClick:
                    NormalCamAI normalCamAi1 = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
                    normalCamAi1.PrepareLookScale();
                    // A click clears the drag points but leaves moveRemainder and
                    // BeginMoveBuilding unchanged.
                    OldClickPos = CurrentClickPos = Vector2.zero;
                    OldRotate = CurrentRotate = Vector2.zero;
                    break;
                case InputActionId.IA_TwoPointDrag:
                    NormalCamAI normalCamAi2 = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
                    IA_TwoPointDrag actionTWD = inputAction as IA_TwoPointDrag;
                    float Dis = Vector2.Distance(actionTWD.pos0, actionTWD.pos1);
                    normalCamAi2.CamLookScale(Dis);

                    // The first two-finger event only stores the finger vector; rotation starts on
                    // the next event.
                    if (CurrentRotate == Vector2.zero)
                    {
                        CurrentRotate = actionTWD.pos1 - actionTWD.pos0;
                    }
                    else
                    {
                        OldRotate = CurrentRotate;
                        CurrentRotate = actionTWD.pos1 - actionTWD.pos0;
                        // cos holds Vector2.Angle, the unsigned angle in degrees (0 to 180)
                        // between the two vectors, and the z sign of their cross product picks the
                        // direction. For example, (1,0) to (0,1) gives an angle of 90 and z of 1,
                        // so RotateCam(90) is called.
                        float cos = Vector2.Angle(OldRotate, CurrentRotate);
                        Vector3 dir = Vector3.Cross(new Vector3(OldRotate.x, OldRotate.y, 0), new Vector3(CurrentRotate.x, CurrentRotate.y, 0));
                        if (dir.z > 0)
                        {
                            normalCamAi2.RotateCam(cos);
                        }
                        else
                        {
                            normalCamAi2.RotateCam(-cos);
                        }
                    }

                    break;
                case InputActionId.IA_TwoPointDragExit:
                    NormalCamAI normalCamAi3 = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
                    normalCamAi3.PrepareLookScale();
                    OldClickPos = CurrentClickPos = Vector2.zero;
                    OldRotate = CurrentRotate = Vector2.zero;
                    break;
            }
        }
    }
}
