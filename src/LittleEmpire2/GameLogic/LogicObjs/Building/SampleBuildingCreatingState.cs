/*
 * State for placing a new building. Entering opens the create menu, shows the ground marker and
 * turns on the selection and colour effects. Update keeps the menu over the building on screen and
 * reveals it once the camera has stopped changing view. Exit undoes these steps, and the IsValid
 * flag drives the ground marker and the confirm button.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.GameState;
using System;
using LittleEmpire2.GameLogic.Camera;
using Assets.Scripts.GameLogic.LogicObjs.Building;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingCreatingState : LogicObjState
    {
        /// <summary>
        /// When set, the first Update after the camera settles pans the view onto the building once
        /// and then clears the flag.
        /// </summary>
        public bool NeedMoveCam = false;

        private SampleBuildingDataComp dataComp;
        private bool valid;
        private UIButton okButton;
        private UnityEngine.Camera uiCamera;
        private Transform MenuTm;
        private GameObject go;


        public SampleBuildingCreatingState(int id, LogicObjStateMgr mgr) : base(id, mgr)
        {
        }

        public bool IsValid
        {
            get { return valid; }
            set
            {
                valid = value;

                if (dataComp != null)
                {
                    // Ground style 1 is passed for valid and 2 for invalid. Before Enter has found
                    // dataComp, the setter only stores the flag.
                    dataComp.ShowGround(valid ? 1 : 2);
                    if (okButton != null)
                    {
                        okButton.isEnabled = value;
                    }
                }
            }
        }

        public override void Enter()
        {
            BuildingMenuCreateFrame frame = App.Game.GUIFrameMgr.Active((int)GameFrameID.BuildingMenuCreateFrame) as BuildingMenuCreateFrame;
            frame.CreateObj = this.Mgr.Owner;
            frame.Clk = false;

            go = frame.Root;
            // The menu stays hidden until Update sees that the camera's view change has finished.
            go.SetActive(false);
            
            Transform okbtn = go.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonCreateOk");
            if (okbtn != null)
            {
                okButton = okbtn.gameObject.GetComponent<UIButton>();
            }

            dataComp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            dataComp.ShowGround(1);

            uiCamera = go.transform.FindChild("Camera").GetComponent<UnityEngine.Camera>();
            MenuTm = go.transform.FindChild("Camera/Anchor/Panel/MenuPos");
            if (MenuTm != null)
            {
                var objVec = Mgr.Owner.Go.transform.position;
                var plyrVec = App.Game.LogicSceneMgr.Camera.UnityCamera.WorldToScreenPoint(objVec);
                // Maps the building's world position to a screen point with the scene camera, then
                // back to world space with the UI camera, so the menu sits over the building.
                MenuTm.position = uiCamera.ScreenToWorldPoint(plyrVec);
            }

            var comp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDSELEFFECT) as SampleBuildingSelectEffectComp;
            if (comp != null) comp.enabled = true;

            var compClrEffect = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDCLR) as SampleBuildingClrEffectComp;
            if (compClrEffect != null) compClrEffect.enabled = true;

            var compAStar = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDASTAR) as BuildingAStar;
            if (compAStar != null) compAStar.RequestRefresh();

            // Re-applies the stored flag now that dataComp and the button exist.
            IsValid = this.valid;
        }

        private void MoveCamToCreatingBuilding()
        {
            GameCamera gc = App.Game.LogicSceneMgr.Camera;
            Ray ray = new Ray(gc.UnityCamera.transform.position, gc.UnityCamera.transform.forward);
            Vector3 vec = App.Game.LogicSceneMgr.GetTerrainInsect(ray);
            Vector3 creatingPos = Mgr.Owner.Go.transform.position;
            // Horizontal offset from the terrain point at the screen centre to the building.
            // Looking at (10, 0, 5) with the building at (14, 0, 2) gives (4, -3).
            Vector2 bias = new Vector2(-vec.x + creatingPos.x, -vec.z + creatingPos.z);
            NormalCamAI ai = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            ai.AutoMoveCam(bias);
        }

        public override void Exit()
        {
            // Depends on Enter having set dataComp.
            dataComp.HideGround();

            SampleBuildingSelectEffectComp comp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDSELEFFECT) as SampleBuildingSelectEffectComp;
            if (comp != null) comp.enabled = false;

            SampleBuildingClrEffectComp compClrEffect = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDCLR) as SampleBuildingClrEffectComp;
            if (compClrEffect != null) compClrEffect.enabled = false;

            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingMenuCreateFrame);
        }

        public override void Update()
        {
            Vector3 objVec = this.Mgr.Owner.Go.transform.position;
            Vector3 plyrVec = App.Game.LogicSceneMgr.Camera.UnityCamera.WorldToScreenPoint(objVec);
            // Depth is dropped so that only the screen x and y carry over into the UI camera.
            plyrVec.z = 0;
            if (go != null)
            {
                if (MenuTm != null)
                {
                    MenuTm.position = uiCamera.ScreenToWorldPoint(plyrVec);
                }
                NormalCamAI ai = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
                if (!ai.ChangeViewBegin)
                {
                    go.SetActive(true);
                    if (NeedMoveCam)
                    {
                        MoveCamToCreatingBuilding();
                        NeedMoveCam = false;
                    }
                }
            }
        }
    }
}
