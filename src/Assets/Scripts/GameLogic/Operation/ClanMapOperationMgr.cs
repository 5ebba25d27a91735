/*
 * Turns touch input on the clan map into camera panning, pinch zoom, two-finger rotation and taps
 * on clan heroes. The constructor registers CaptureInputAction as a listener at INPUT_OP priority,
 * and Release unregisters it, so Release must run before the manager is dropped or the callback
 * keeps firing. Each action is ignored while NormalCamAI reports a surround animation; otherwise
 * it is dispatched on its id. One-finger drags feed OldClickPos and CurrentClickPos to CamMove,
 * and two-finger drags use currentRotation and oldRotation to turn successive finger directions
 * into a rotation delta. Clicks and gesture exits reset both pairs to zero.
 */
using UnityEngine;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.LogicObjs;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2;
using Assets.Scripts.GameLogic.LogicObjs.Component;


namespace Assets.Scripts.GameLogic.Operation
{
    class ClanMapOperationMgr : LittleEmpire2.GameLogic.Operation.OperationMgr
    {
        /// <summary>
        /// Angle in radians of the vector from the first to the second finger at the latest
        /// two-finger drag; when both rotation fields are zero, the next two-finger event is
        /// treated as the start of a new rotation.
        /// </summary>
        private float currentRotation;
        private float oldRotation;

        /// <summary>
        /// Screen position of the latest one-finger drag event; Vector2.zero doubles as the marker
        /// that no drag is in progress.
        /// </summary>
        private Vector2 CurrentClickPos = Vector2.zero;

        /// <summary>
        /// The old click pos.
        /// </summary>
        private Vector2 OldClickPos = Vector2.zero;
        public ClanMapOperationMgr()
        {
            this.listener = new InputActionListener();
            this.listener.active = true;
            this.listener.callBack = new InputActionListener.InputActionCallBack(this.CaptureInputAction);
            this.listener.prior = InputActionPrior.INPUT_OP;
            LittleEmpire2.App.InputMgr.ActionMgr.RegisterListener(this.listener);
        }

        public override void Release()
        {
            LittleEmpire2.App.InputMgr.ActionMgr.UnRegisterListener(this.listener);
        }

        protected override void CaptureInputAction(InputAction inputAction)
        {
            //camera wave animation
            if (NormalCamAI.IsSourounding())
            {
                return;
            }

            // Fetched once per action and shared by every case below.
            NormalCamAI cameraAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;

            switch (inputAction.id)
            {

                case InputActionId.IA_OnePointClick:
                    {
                        // A tap ends any drag or pinch, so the rotation baseline and drag points
                        // are cleared and the zoom baseline is reset before hero hit-testing.
                        this.currentRotation = this.oldRotation = 0f;
                        this.OldClickPos = this.CurrentClickPos = Vector2.zero;
                        cameraAI.PrepareLookScale();

                        IA_OnePointClick _inputAction = inputAction as IA_OnePointClick;
                        ClickHero(_inputAction.pos);
                    }
                    break;
                case InputActionId.IA_OnePointDrag:
                    {
                        this.currentRotation = this.oldRotation = 0f;
                        cameraAI.PrepareLookScale();

                        IA_OnePointDrag _inputAction = inputAction as IA_OnePointDrag;
                        // The first drag event has no previous point, so both are set to it and
                        // CamMove receives a zero delta; later events shift Current into Old. E.g.
                        // drags at (100,200) then (110,195) pan by (10,-5).
                        if (OldClickPos == Vector2.zero)
                            this.OldClickPos = this.CurrentClickPos = _inputAction.pos;
                        else
                        {
                            this.OldClickPos = this.CurrentClickPos;
                            this.CurrentClickPos = _inputAction.pos;
                        }

                        cameraAI.CamMove(OldClickPos, CurrentClickPos);
                    }
                    break;
                case InputActionId.IA_OnePointDragExit:
                    InputMgr.ForceUIPenerate = false;
                    this.currentRotation = this.oldRotation = 0f;
                    cameraAI.PrepareLookScale();
                    this.OldClickPos = this.CurrentClickPos = Vector2.zero;
                    break;
                case InputActionId.IA_TwoPointDrag:
                    {
                        OldClickPos = CurrentClickPos = Vector2.zero;

                        IA_TwoPointDrag _inputAction = inputAction as IA_TwoPointDrag;
                        // Finger distance in pixels drives pinch zoom on every two-finger event,
                        // whether or not rotation also applies.
                        float dis = Vector2.Distance(_inputAction.pos0, _inputAction.pos1);
                        cameraAI.CamLookScale(dis);

                        if (this.currentRotation != 0f || this.oldRotation != 0f)
                        {
                            Vector2 lastDir = _inputAction.pos1 - _inputAction.pos0;
                            this.oldRotation = this.currentRotation;
                            this.currentRotation = Mathf.Atan2(lastDir.y, lastDir.x);


                            // The delta is wrapped into [-180,180] and then folded into [-90,90],
                            // so a jump of about 180 degrees in finger direction gives a small
                            // angle rather than a half turn. E.g. old 170°, new -175° gives -345,
                            // wrapped to 15.
                            float angle = (this.currentRotation - oldRotation) * Mathf.Rad2Deg;
                            if (angle > 180f)
                                angle -= 360f;
                            else if (angle < -180f)
                                angle += 360f;
                            if (angle > 90f)
                                angle -= 180f;
                            else if (angle < -90f)
                                angle += 180f;
                            //注意正方向。。。
                            cameraAI.RotateCam(angle);
                        }
                        else
                        {
                            // The first two-finger event only records the baseline angle; rotation
                            // starts with the next event.
                            Vector2 lastDir = _inputAction.pos1 - _inputAction.pos0;
                            this.currentRotation = Mathf.Atan2(lastDir.y, lastDir.x);
                        }

                    }
                    break;
                case InputActionId.IA_TwoPointDragExit:
                    {
                        cameraAI.PrepareLookScale();
                        OldClickPos = CurrentClickPos = Vector2.zero;

                        this.currentRotation = this.oldRotation = 0f;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true only when a clan hero's BoxCollider is hit within 10000 units and that hero
        /// has a ShowingHeroComp, whose OnClick then runs. An active newbie guide blocks hero taps,
        /// and the click case ignores the result.
        /// </summary>
        private bool ClickHero(Vector2 click)
        {
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
            {
                return false;
            }
            Ray ray = LittleEmpire2.App.Game.LogicSceneMgr.Camera.UnityCamera.ScreenPointToRay(click);
            LogicObj hero = LittleEmpire2.App.Game.LogicSceneMgr.FindLogicObj(LogicObjTypeID.OT_CLAN_HERO,
                (LogicObj obj) =>
                {
                    if (obj != null && obj.Go != null)
                    {
                        BoxCollider collider = obj.Go.GetComponent<BoxCollider>();
                        RaycastHit hit;
                        if (collider != null && collider.Raycast(ray, out hit, 10000f))
                        {
                            return true;
                        }
                    }
                    return false;
                });

            if (hero != null)
            {
                ShowingHeroComp comp = hero.GetComp(LogicObjCompID.COMPID_CLAN_HERO) as ShowingHeroComp;
                if (comp != null)
                {
                    comp.OnClick();
                    return true;
                }
            }
            return false;
        }
    }
}
