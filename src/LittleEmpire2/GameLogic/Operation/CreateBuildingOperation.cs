/*
 * Drives touch input while a newly created building is being placed. The constructor registers an
 * input listener at INPUT_OP priority and builds the ground grid. Release unregisters it, returns
 * the created object to BST_NORMAL when the active state is a BuildingState, and destroys the
 * ground. A press selects the created object if a raycast hits it. Each one-point drag either
 * moves that building on the grid or pans the camera, decided once at the drag's first event.
 * Two-point drags zoom by finger distance and rotate by the signed turn of the finger-to-finger
 * vector, and Vector2.zero in the tracked positions means "no previous sample".
 */
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;
using LittleEmpire2.GameLogic.Camera;
namespace LittleEmpire2.GameLogic.Operation
{
    class CreateBuildingOperation : OperationMgr
    {

        /// <summary>
        /// The building being placed; presses and drags raycast only against this object, and
        /// Release resets its state only when it is non-null.
        /// </summary>
        public LogicObj createdObj;

        /// <summary>
        /// Set to createdObj by a press that hits it and to null otherwise, so a drag moves the
        /// building only if the press landed on it.
        /// </summary>
        public LogicObj curSelectedObj;


        /// <summary>
        /// Stays true until the first valid grid position of a drag is written to LastValidPos, and
        /// is set back to true on drag exit, so LastValidPos holds the earliest valid spot of each
        /// drag.
        /// </summary>
        bool BeginMoveBuilding = true;

        /// <summary>
        /// Decided once per drag, from a raycast at the drag's first sample.
        /// </summary>
        bool DragBuilding = false;
        public CreateBuildingOperation()
        {
            this.listener = new InputActionListener();
            this.listener.active = true;
            this.listener.callBack = CaptureInputAction;
            this.listener.prior = InputActionPrior.INPUT_OP;
            App.InputMgr.ActionMgr.RegisterListener(this.listener);
            App.Game.LogicSceneMgr.BuildGround();
        }
        public override void Release()
        {

            App.InputMgr.ActionMgr.UnRegisterListener(this.listener);
            if (App.Game.GameStateMgr.ActiveState is BuildingState && createdObj != null)
                createdObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
            App.Game.LogicSceneMgr.DestroyGround();

        }

        /// <summary>
        /// Screen positions of the previous and latest one-point samples; both are zeroed when a
        /// gesture ends.
        /// </summary>
        Vector2 CurrentClickPos = Vector2.zero;
        Vector2 OldClickPos = Vector2.zero;


        /// <summary>
        /// Vectors from the first to the second finger for the previous and latest two-point
        /// samples, used to measure rotation.
        /// </summary>
        Vector2 CurrentRotate = Vector2.zero;
        Vector2 OldRotate = Vector2.zero;

        /// <summary>
        /// Makes the building-or-camera decision happen only on the first drag event, until drag
        /// exit sets it back.
        /// </summary>
        bool DragBegin = true;



        /// <summary>
        /// Snaps the terrain point under the finger to the grid by truncating x and z, then
        /// subtracting 0.5 on an odd footprint side; for example, x = 4.7 gives 4 for width 2 and
        /// 3.5 for width 3.
        /// </summary>
        void ExecuteMoveBuilding()
        {
            if (this.curSelectedObj == createdObj)
            {
                Vector3 dropPoint = App.Game.LogicSceneMgr.GetTerrainInsect(CurrentClickPos);

                SampleBuildingDataComp sbdc = this.curSelectedObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                int width = sbdc.Width;
                int height = sbdc.Height;

                float offsetX = 0;
                float offsetZ = 0;
                if (width % 2 == 0)
                {
                    offsetX = 0f;
                }
                else
                {
                    offsetX = 0.5f;
                }
                if (height % 2 == 0)
                {
                    offsetZ = 0f;
                }
                else
                {
                    offsetZ = 0.5f;
                }
                Vector3 newPos = new Vector3(((int)dropPoint.x) - offsetX, dropPoint.y, ((int)dropPoint.z) - offsetZ);

                // Moves inside the same cell give an equal position, so the creating state and the
                // build check are not run again.
                if (newPos == createdObj.LocalPosition)
                    return;

                createdObj.LocalPosition = newPos;

                // Each real move re-enters BST_CREATING, and the returned state carries the
                // validity flag.
                SampleBuildingCreatingState SBC_state = curSelectedObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_CREATING) as SampleBuildingCreatingState;

                if (App.Game.LogicSceneMgr.IsForbidenBuild(newPos, createdObj))
                {
                    SBC_state.IsValid = false;
                }
                else
                {
                    SBC_state.IsValid = true;
                    if (BeginMoveBuilding)
                    {
                        sbdc.LastValidPos = newPos;
                        BeginMoveBuilding = false;
                    }
                }
            }
        }
        void ExecuteMoveCamByBuilding()
        {
            (App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI).CamMove(this.OldClickPos * 3, this.CurrentClickPos * 3);
        }

        void ExecuteMoveCam()
        {
            (App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI).CamMove(this.OldClickPos, this.CurrentClickPos);
        }
        /// <summary>
        /// Tracks the old and current pointer positions across events so each drag step gives the
        /// camera or the building a delta.
        /// </summary>
        protected override void CaptureInputAction(InputAction inputAction)
        {
            switch (inputAction.id)
            {
                case InputActionId.IA_OnePointDrag:
                    {
                        //普通相机移动


                        IA_OnePointDrag clickInput = inputAction as IA_OnePointDrag;
                        // On the first sample after a reset, both positions equal the touch, so
                        // the first step moves nothing.
                        if (OldClickPos == Vector2.zero)
                        {
                            OldClickPos = CurrentClickPos = clickInput.pos;
                        }
                        else
                        {
                            OldClickPos = CurrentClickPos;
                            CurrentClickPos = clickInput.pos;
                        }
                        if (DragBegin)
                        {
                            DragBegin = false;
                            // A drag that starts off the building pans for its whole length, even
                            // if it later crosses the building.
                            DragBuilding = App.Game.LogicSceneMgr.IsRaycast(clickInput.pos, createdObj);
                        }

                        if (curSelectedObj != null && DragBuilding)
                        {
                            ExecuteMoveBuilding();
                        }
                        else
                        {
                            ExecuteMoveCam();
                        }

                        break;
                    }
                case InputActionId.IA_OnePointPress:
                    {
                        IA_OnePointPress ippi = inputAction as IA_OnePointPress;
                        // Seeding both positions here means a drag that follows starts from the
                        // pressed point.
                        OldClickPos = CurrentClickPos = ippi.pos;
                        if (App.Game.LogicSceneMgr.IsRaycast(ippi.pos, createdObj))
                        {
                            curSelectedObj = createdObj;
                        }
                        else
                        {
                            curSelectedObj = null;
                        }
                        break;
                    }
                case InputActionId.IA_OnePointDragExit:
                    {
                        NormalCamAI baseCam = (App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI);
                        baseCam.PrepareLookScale();
                        OldClickPos = CurrentClickPos = Vector2.zero;

                        OldRotate = CurrentRotate = Vector2.zero;

                        // Resetting both flags lets the next drag choose its target afresh and
                        // record a new LastValidPos.
                        BeginMoveBuilding = true;

                        DragBegin = true;
                        break;
                    }
                case InputActionId.IA_OnePointClick:
                    {

                        NormalCamAI baseCam = (App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI);
                        baseCam.PrepareLookScale();
                        OldClickPos = CurrentClickPos = Vector2.zero;

                        OldRotate = CurrentRotate = Vector2.zero;
                        break;
                    }
                case InputActionId.IA_OnePointCancel:
                    {
                        break;
                    }
                case InputActionId.IA_TwoPointDrag:
                    {
                        NormalCamAI baseCam = (App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI);
                        IA_TwoPointDrag itpp = inputAction as IA_TwoPointDrag;
                        float dis = Vector2.Distance(itpp.pos0, itpp.pos1);
                        baseCam.CamLookScale(dis);
                        // The first two-point sample only stores the finger vector, since there is
                        // nothing to compare it to.
                        if (CurrentRotate == Vector2.zero)
                        {
                            CurrentRotate = itpp.pos1 - itpp.pos0;
                        }
                        else
                        {
                            OldRotate = CurrentRotate;
                            CurrentRotate = itpp.pos1 - itpp.pos0;
                            // Vector2.Angle is unsigned (0 to 180), so the z of the cross product
                            // gives the direction; old (1,0) and new (0,1) give 90 with z = 1, so
                            // the camera rotates by +90.
                            float angle = Vector2.Angle(OldRotate, CurrentRotate);
                            Vector3 norVec = Vector3.Cross(new Vector3(OldRotate.x, OldRotate.y, 0), new Vector3(CurrentRotate.x, CurrentRotate.y, 0));
                            if (norVec.z > 0)
                            {
                                baseCam.RotateCam(angle);
                            }
                            else
                            {
                                baseCam.RotateCam(-angle);
                            }
                        }
                        break;
                    }
                case InputActionId.IA_TwoPointDragExit:
                    {
                        NormalCamAI baseCam = (App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI);
                        baseCam.PrepareLookScale();
                        OldClickPos = CurrentClickPos = Vector2.zero;
                        OldRotate = CurrentRotate = Vector2.zero;
                        break;
                    }
            }
        }
    }
}
