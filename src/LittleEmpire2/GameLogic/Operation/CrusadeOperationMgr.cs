/*
 * Handles touch input in the crusade view. The constructor registers a listener, clears
 * InputMgr.ForceUIPenerate, and caches the active BuildingState and its CrusadeField, and Release
 * unregisters and clears the flag again. Input is acted on only while the active state is a
 * BuildingState. One-point drags pan the camera horizontally, other gestures reset the pan
 * tracking, and clicks are hit-tested against the crusade field.
 */
using LittleEmpire2.Base.InputManager;
using UnityEngine;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.City;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base;
namespace LittleEmpire2.GameLogic.Operation
{
    public class CrusadeOperationMgr : OperationMgr
    {
        /// <summary>
        /// Multiplies the drag positions before they reach CamMove, so the pan covers three times
        /// the finger travel measured in screen units.
        /// </summary>
        private const float PanningSpeed = 3f;

        private BuildingState state;

        private CrusadeField crusadeField;

        public CrusadeOperationMgr()
        {
            this.listener = new InputActionListener();
            this.listener.active = true;
            this.listener.callBack = this.CaptureInputAction;
            this.listener.prior = InputActionPrior.INPUT_OP;
            App.InputMgr.ActionMgr.RegisterListener(this.listener);
            InputMgr.ForceUIPenerate = false;
            // The active state must be a BuildingState at construction, because its CrusadeField
            // is read straight away.
            state = App.Game.GameStateMgr.ActiveState as BuildingState;
            crusadeField = this.state.CrusadeField;
        }

        public override void Release()
        {
            App.InputMgr.ActionMgr.UnRegisterListener(this.listener);
            InputMgr.ForceUIPenerate = false;
        }
        /// <summary>
        /// Vector2.zero means no earlier drag sample, so the next drag event only records its
        /// position.
        /// </summary>
        private Vector2 previousTouchPosition = Vector2.zero;        

        protected override void CaptureInputAction(InputAction action)
        {
            // Checked again on every event, so input is ignored once the active state stops being
            // a BuildingState.
            BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
            NormalCamAI cc = (App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI);
            if (state != null)
            {               
                switch (action.id)
                {
                    case InputActionId.IA_OnePointCancel:
                        {
                            previousTouchPosition = Vector2.zero;
                            break;
                        }
                    case InputActionId.IA_OnePointDrag:
                        {                           
                            // The y component is dropped, so only horizontal finger motion pans;
                            // for example, a touch at (10,20) becomes (30,0).
                            Vector2 newPosition = (action as IA_OnePointDrag).pos * PanningSpeed;
                            newPosition.y = 0f;
                            if (previousTouchPosition != Vector2.zero)
                            {                                
                                cc.CamMove(previousTouchPosition, newPosition);
                            }
                            previousTouchPosition = newPosition;
                            break;
                        }
                    case InputActionId.IA_OnePointDragExit:
                        {
                            previousTouchPosition = Vector2.zero;
                            break;
                        }
                    case InputActionId.IA_TwoPointDragExit:
                        {
                            previousTouchPosition = Vector2.zero;
                            break;
                        }
                    // A pinch also clears the pan sample, so a later one-finger drag does not jump
                    // from a stale position.
                    case InputActionId.IA_TwoPointDrag:
                        {
                            previousTouchPosition = Vector2.zero;
                            break;
                        }
                    case InputActionId.IA_OnePointClick:
                        {
                            Vector2 position = (action as IA_OnePointClick).pos;
                            OnOnePointClick(position);
                            break;
                        }

                }
            }
        }

        /// <summary>
        /// The click's Vector2 becomes a Vector3 with z = 0, and it is logged before the hit test
        /// against the crusade field.
        /// </summary>
        private void OnOnePointClick(Vector3 position)
        {
            Logger.Log("Hittest screen position: " + position);
            if (!this.crusadeField.HitTest(position))
            {
            }
        }
    }
}
