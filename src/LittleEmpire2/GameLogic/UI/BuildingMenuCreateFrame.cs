/*
 * Handles confirming or cancelling the placement of a new building, shown without blur, show
 * animation or modality. Confirming sends a create request for CreateObj. Cancelling destroys that
 * object, clears the create operation's reference to it, returns the building state to normal
 * operation and may change the camera view. Handlers are tied to hashed message names and must be
 * unregistered with the same names.
 */
using System;
using LittleEmpire2.Base.Util;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    internal class BuildingMenuCreateFrame : GUIFrame
    {
        /// <summary>
        /// Reset to false each time the frame is activated; nothing in this class reads it.
        /// </summary>
        public bool Clk;
        public LittleEmpire2.GameLogic.LogicObjs.LogicObj CreateObj;

        public BuildingMenuCreateFrame(int id)
            : base(id)
        {
            this.needBlurScene = false;
            this.haveShowAnimation = false;
            this.isModal = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CreateBuildingOkMsg"), HandleCreateBuildingOkMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("CreateBuildingCancelMsg"), HandleCreateBuildingCancelMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            // Removal uses the same hashed names as registration, so both lists must change
            // together.
            mgr.UnRegisterHandler(SysUtil.StringToHash("CreateBuildingOkMsg"), HandleCreateBuildingOkMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CreateBuildingCancelMsg"), HandleCreateBuildingCancelMsg);
        }

        public override void Active()
        {
            base.Active();
            this.Clk = false;
        }

        private void HandleCreateBuildingOkMsg(GUIMsg msg)
        {
            // CreateObj is passed as it is, with no null check here.
            LittleEmpire2.GameLogic.HttpMsgSender.Http_Building_Sender.CreateBuildingRequest(this.CreateObj);
        }

        private void HandleCreateBuildingCancelMsg(GUIMsg msg)
        {
            // With nothing placed, cancel returns early and leaves the game state and camera
            // untouched.
            if (this.CreateObj == null)
            {
                return;
            }
            App.Game.LogicSceneMgr.DestroyLogicObj(this.CreateObj.Guid);
            // After the object is destroyed, the create operation must not keep pointing at it.
            if (App.Game.LogicSceneMgr.OperationMgr is LittleEmpire2.GameLogic.Operation.CreateBuildingOperation)
            {
                (App.Game.LogicSceneMgr.OperationMgr as LittleEmpire2.GameLogic.Operation.CreateBuildingOperation).
                    createdObj = null;
            }
            if (App.Game.GameStateMgr.ActiveState is LittleEmpire2.GameLogic.GameState.BuildingState)
            {
                (App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.BuildingState).
                    ToNormalOperation();
            }
            // The 'as' cast yields null for any other camera AI, in which case the view is left
            // as it is.
            LittleEmpire2.GameLogic.Camera.NormalCamAI ai = App.Game.LogicSceneMgr.Camera.CameraAI as LittleEmpire2.GameLogic.Camera.NormalCamAI;
            if (ai != null && ai.rotateFlag == -1)
            {
                ai.ChangeView();
            }
        }
    }
}
