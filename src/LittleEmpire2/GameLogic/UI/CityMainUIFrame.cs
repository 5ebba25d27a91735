/*
 * Drives the city's building-edit toolbar: it maps UI messages to camera, bag and edit-mode
 * actions, and switches which toolbar buttons are visible. The buildings data system's ObjsInBag
 * list is the shared state. The boxing handlers fill it through ObjToBag, the delete handler
 * removes from it, cancel empties it back into the scene, and Refresh rebuilds the UI box list
 * from it after each change. Most handlers expect the scene's operation to be a
 * TranslateBuildingOperation, the active game state a BuildingState and the camera AI a
 * NormalCamAI. Save goes through only when the bag is empty and no building sits on a forbidden
 * spot.
 */
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI{
    class CityMainUIFrame : GUIFrame{
        /// <summary>
        /// Points at the most recently constructed frame; each constructor call replaces it.
        /// </summary>
        public static CityMainUIFrame Instance = null;
        public CityMainUIFrame(int id)
            : base(id) {
            Instance = this;
        }

        /// <summary>
        /// Each message name is hashed with SysUtil.StringToHash and bound to its handler;
        /// UnRegisterHandlers must remove the same name and handler pairs, or a handler stays bound
        /// after the frame is torn down.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr) {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("RotateCamMsg"), HandleRotateCamMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("TransformSaveMsg"), HandleTransformSaveMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("TransformCancelMsg"), HandleTransformCancelMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("BoxMsg"), HandleBoxMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ToBoxMsg"), HandleToBoxMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ContinueToBoxMsg"), HandleContinueToBoxMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SelectRowMsg"), HandleSelectRowMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("DeleteBoxItemMsg"), HandleDeleteBoxItemMsg);
        }
        
        internal override void UnRegisterHandlers(GUIMsgMgr mgr) {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("RotateCamMsg"), HandleRotateCamMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("TransformSaveMsg"), HandleTransformSaveMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("TransformCancelMsg"), HandleTransformCancelMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BoxMsg"), HandleBoxMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ToBoxMsg"), HandleToBoxMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ContinueToBoxMsg"), HandleContinueToBoxMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SelectRowMsg"), HandleSelectRowMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("DeleteBoxItemMsg"), HandleDeleteBoxItemMsg);
        }
        
        /// <summary>
        /// Flips the camera between its views; save and cancel use the same ChangeView call to undo
        /// a rotated view.
        /// </summary>
        void HandleRotateCamMsg(GUIMsg msg) {
            LittleEmpire2.GameLogic.Camera.NormalCamAI cameraAI = (App.Game.LogicSceneMgr.Camera.CameraAI as LittleEmpire2.GameLogic.Camera.NormalCamAI);
            cameraAI.ChangeView();
        }

        /// <summary>
        /// Moves every building in the scene into the bag one at a time, then rebuilds the box list
        /// once at the end rather than once per building.
        /// </summary>
        void HandleBoxMsg(GUIMsg msg) {
            List<LittleEmpire2.GameLogic.LogicObjs.LogicObj> objs = App.Game.LogicSceneMgr.GetLogicObjsByType(LittleEmpire2.GameLogic.LogicObjs.LogicObjTypeID.OT_BUILDING);
            foreach (var obj in objs){
                ObjToBag(obj);
            }
            Refresh();
        }

        /// <summary>
        /// Puts a building into the bag in two steps: first its state machine switches to
        /// BST_BUILDINGTOBAG, then the buildings data system's BuildToBox takes it. A null building
        /// returns before either step, so nothing changes.
        /// </summary>
        void ObjToBag(LittleEmpire2.GameLogic.LogicObjs.LogicObj Obj) {
            if (Obj == null) {
                return;
            }
            Obj.LogicObjStateMgr.ChangeToState(LogicObjs.LogicObjStateID.BST_BUILDINGTOBAG);
            var DataSys = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_BUILDINGS) as LittleEmpire2.GameLogic.DataSystem.DataSysBuildings;
            DataSys.BuildToBox(Obj);
        }
        
        /// <summary>
        /// Boxes the building currently selected in the translate operation; with nothing selected,
        /// ObjToBag returns at once and only the list is refreshed.
        /// </summary>
        void HandleToBoxMsg(GUIMsg msg) {
            var objInEdit = (App.Game.LogicSceneMgr.OperationMgr as LittleEmpire2.GameLogic.Operation.TranslateBuildingOperation).CurrentSelected;
            ObjToBag(objInEdit);
            Refresh();
        }

        /// <summary>
        /// Clears the UI list and re-adds one box item per object in ObjsInBag, in list order, so
        /// the UI matches the bag after any handler that changes it.
        /// </summary>
        public void Refresh() {
            CallWapperFunction("Clear", null);
            var DataSys = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_BUILDINGS) as LittleEmpire2.GameLogic.DataSystem.DataSysBuildings;
            foreach (LittleEmpire2.GameLogic.LogicObjs.LogicObj Obj in DataSys.ObjsInBag) {
                CallWapperFunction("AddBoxItem", Obj);
            }
        }

        /// <summary>
        /// Commits the edit layout only if two checks pass; each failure logs, shows a message box
        /// and returns with nothing changed.
        /// </summary>
        void HandleTransformSaveMsg(GUIMsg msg) {
            var DataSys = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_BUILDINGS) as LittleEmpire2.GameLogic.DataSystem.DataSysBuildings;
            // Every boxed building must be placed back before saving.
            if (DataSys.ObjsInBag.Count > 0){
                Logger.Log("Bag is not empty!!!");
                UICommon.ShowMessageBox("Bag is not empty!!!");
                return;
            }
            if (App.Game.LogicSceneMgr.HasForbidenBuildling()){
                Logger.Log("Can not place Building there!!!");
                UICommon.ShowMessageBox("Can not place Building there!!!");
                return;
            }
            // Leaving edit mode happens only while the translate operation is active; this handler
            // does not close the frame.
            if (App.Game.LogicSceneMgr.OperationMgr is LittleEmpire2.GameLogic.Operation.TranslateBuildingOperation) {
                (App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.BuildingState).ToNormalOperation();
                var cam = App.Game.LogicSceneMgr.Camera.CameraAI as LittleEmpire2.GameLogic.Camera.NormalCamAI;
                // When rotateFlag is -1, one ChangeView call flips the view back; any other value
                // leaves the camera as it is.
                if (cam.rotateFlag == -1) {
                    cam.ChangeView();
                }
            }
        }

        /// <summary>
        /// The UI entry is removed first, then the object is dropped from the bag, and Refresh
        /// rebuilds the list from the bag; the object is not returned to the scene here. Removing
        /// an object that is not in the bag leaves the bag unchanged.
        /// </summary>
        void HandleDeleteBoxItemMsg(GUIMsg msg) {
            Logger.LogWarning("HandleDeleteBoxItemMsg");
            // The message must be a DeleteBoxItemMsg that carries the object to delete.
            DeleteBoxItemMsg dMsg = msg as DeleteBoxItemMsg;
            CallWapperFunction("DeleteBoxItem", dMsg.Obj);
            var DataSys = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_BUILDINGS) as LittleEmpire2.GameLogic.DataSystem.DataSysBuildings;
            DataSys.ObjsInBag.Remove(dMsg.Obj);
            Refresh();
        }

        /// <summary>
        /// Discards the whole edit session in this order: return bagged buildings to the scene,
        /// empty the bag and UI list, go back to normal operation, undo a rotated camera, restore
        /// every building's saved position, then close this frame.
        /// </summary>
        void HandleTransformCancelMsg(GUIMsg msg) {
            var DataSys = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_BUILDINGS) as LittleEmpire2.GameLogic.DataSystem.DataSysBuildings;
            // This loop must run before the Clear below; otherwise the boxed buildings would be
            // dropped instead of re-added to the scene.
            foreach (LittleEmpire2.GameLogic.LogicObjs.LogicObj Obj in DataSys.ObjsInBag) {
                App.Game.LogicSceneMgr.AddLogicObjImm(Obj);
            }
            DataSys.ObjsInBag.Clear();
            CallWapperFunction("Clear", null);
            (App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.BuildingState).ToNormalOperation();
            var cam = App.Game.LogicSceneMgr.Camera.CameraAI as LittleEmpire2.GameLogic.Camera.NormalCamAI;
            if (cam.rotateFlag == -1) {
                cam.ChangeView();
            }
            (App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.BuildingState).RestoreAllBuildingPos();
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CityMainUIFrame,false);
        }

        /// <summary>
        /// Toggles the translate operation's ContinueToBox flag: true becomes false and false
        /// becomes true.
        /// </summary>
        void HandleContinueToBoxMsg(GUIMsg msg) {
            if ((App.Game.LogicSceneMgr.OperationMgr as LittleEmpire2.GameLogic.Operation.TranslateBuildingOperation).ContinueToBox == true) {
                (App.Game.LogicSceneMgr.OperationMgr as LittleEmpire2.GameLogic.Operation.TranslateBuildingOperation).ContinueToBox = false;
            }else if ((App.Game.LogicSceneMgr.OperationMgr as LittleEmpire2.GameLogic.Operation.TranslateBuildingOperation).ContinueToBox == false) {
                (App.Game.LogicSceneMgr.OperationMgr as LittleEmpire2.GameLogic.Operation.TranslateBuildingOperation).ContinueToBox = true;
            }
        }

        /// <summary>
        /// Steps TransformType between two modes. A value of 0 enters the select-row state and sets
        /// 1; a value of 1 shows every building's ground and sets 0. Any other value is left as it
        /// is and nothing is called.
        /// </summary>
        void HandleSelectRowMsg(GUIMsg msg) {
            var Operation = App.Game.LogicSceneMgr.OperationMgr as LittleEmpire2.GameLogic.Operation.TranslateBuildingOperation;
            if (Operation.TransformType == 0) {
                (App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.BuildingState).ToSelectRowState();
                Operation.TransformType = 1;
            }else if (Operation.TransformType == 1) {
                (App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.BuildingState).ShowAllBuildingsGrounds();
                Operation.TransformType = 0;
            }
        }

        /// <summary>
        /// Transform layout: all corner buttons are shown, and the bottom ToBox and SelectRow
        /// buttons are hidden. Each path must exist under root, because Find returns null for a
        /// missing child and the gameObject access that follows would then fail.
        /// </summary>
        public void TransformState() {
            Transform tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonRotateCam");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonSave");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomLeft/ButtonCancel");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomLeft/ButtonBox");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/Bottom/ButtonToBox");
            tran.gameObject.SetActive(false);
            tran = root.transform.Find("Camera/Anchor/Panel/Bottom/ButtonSelectRow");
            tran.gameObject.SetActive(false);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonAllToTransform");
            tran.gameObject.SetActive(true);

        }

        /// <summary>
        /// Box layout: all seven toolbar buttons are shown, including ToBox and SelectRow.
        /// </summary>
        public void ToBoxState() {
            Transform tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonRotateCam");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonSave");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomLeft/ButtonCancel");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomLeft/ButtonBox");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/Bottom/ButtonToBox");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/Bottom/ButtonSelectRow");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonAllToTransform");
            tran.gameObject.SetActive(true);
        }

        /// <summary>
        /// Sets the same visibility as TransformState: ToBox and SelectRow are hidden, and the
        /// other five are shown.
        /// </summary>
        public void ToAllTransformState() {
            Transform tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonRotateCam");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonSave");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomLeft/ButtonCancel");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomLeft/ButtonBox");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/Bottom/ButtonToBox");
            tran.gameObject.SetActive(false);
            tran = root.transform.Find("Camera/Anchor/Panel/Bottom/ButtonSelectRow");
            tran.gameObject.SetActive(false);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonAllToTransform");
            tran.gameObject.SetActive(true);
        }

        /// <summary>
        /// Select-row layout: SelectRow is shown while ToBox and AllToTransform are hidden, which
        /// leaves the rotate, save, cancel and box buttons available.
        /// </summary>
        public void ToSelectRowState() {
            Transform tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonRotateCam");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonSave");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomLeft/ButtonCancel");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomLeft/ButtonBox");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/Bottom/ButtonToBox");
            tran.gameObject.SetActive(false);
            tran = root.transform.Find("Camera/Anchor/Panel/Bottom/ButtonSelectRow");
            tran.gameObject.SetActive(true);
            tran = root.transform.Find("Camera/Anchor/Panel/BottomRight/ButtonAllToTransform");
            tran.gameObject.SetActive(false);
        }

    }

}
