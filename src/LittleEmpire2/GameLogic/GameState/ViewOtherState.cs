/*
 * Game state that renders another player's city from data held in the friends data system. On
 * Enter it installs a visiting operation manager, sets up the main camera, removes terrain objects
 * up to the visited city level, spawns the visited buildings and then activates the visiting main
 * GUI frame. Exit closes the GUI frames, removes the UI camera component that Enter added and
 * clears the logic scene. root and global are looked up on the first entry and kept for later
 * entries, so every spawned building is parented under that same global panel.
 */
using Assets.Scripts.Base.Util;using LittleEmpire2.Base;using LittleEmpire2.Base.Util;using LittleEmpire2.GameLogic.Camera;using LittleEmpire2.GameLogic.DataSystem;using LittleEmpire2.GameLogic.LogicObjs;using LittleEmpire2.GameLogic.Operation;using LittleEmpire2.GameLogic.UI;using System.Collections.Generic;using UnityEngine;using view;

namespace LittleEmpire2.GameLogic.GameState
{
    public class ViewOtherState : GameState  // well basiclaly I just want to render one city
    {
        #region members
        public Transform root;
        public Transform global;
        private UICamera addedUICamera;
        #endregion
        #region functions
        public ViewOtherState(int id) : base(id) { }

        // interface from gamestate
        public override void Enter(GameStateParam param)
        {
            Logger.Log("ViewOthers State Begin...");
            // The scene lookup runs only while root is unset. global is refreshed only together
            // with root, so after the first entry both cached transforms are reused.
            if (root == null)
            {
                root = GameObject.Find("ROOT/root").transform;
                global = root.FindChild("APath/GlobalPanel");
            }
            // The visiting operation manager replaces whatever manager the logic scene held
            // before. This happens before the camera and buildings are set up.
            OperationMgr om = new OtherViewOperationMgr();
            App.Game.LogicSceneMgr.OperationMgr = om;
            DataSysFriends df = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
            InitCam();
            InitTerrain(df.VisitCityLevel);
            InitBuilding();
            RenderSettingData originsetting = new RenderSettingData();
            originsetting.Copy();

            App.Game.GUIFrameMgr.Active((int)GameFrameID.VisitUserMainGUIFrame);
        }


        /// <summary>
        /// The server's centerX/centerY map onto the world X/Z plane at height zero: centerX 12 and
        /// centerY 30 give (12, 0, 30). Each call draws a fresh id from SysUtil.GenId and parents
        /// the object under global, so global must already be found.
        /// </summary>
        private LogicObj CreateRemoteBuilding(PBViewBuilding buildView)
        {
            float x = buildView.centerX;
            float z = buildView.centerY;
            Vector3 Pos = new Vector3(x, 0, z);
            LogicObj obj = LogicObjFactory.CreateRemoteBuilding(SysUtil.GenId(), Pos, buildView.type, global, buildView.level, buildView);
            return obj;
        }

        void InitBuilding()
        {
            DataSysFriends df = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
            // InitBuilding ignores the objects that CreateRemoteBuilding returns. Each building is
            // kept only as the factory registers it.
            foreach (PBViewBuilding buildView in df.VisitBuilding)
            {
                CreateRemoteBuilding(buildView);
            }
        }

        /// <summary>
        /// Destroys scene objects named "m1" up to "m" plus cityLevel. For example, cityLevel 3
        /// removes m1, m2 and m3, and skips any name that is not found. A cityLevel of 0 or below
        /// removes nothing.
        /// </summary>
        public void InitTerrain(int cityLevel)
        {
            // Enable the terrain related to city level
            for (int i = 1; i < cityLevel + 1; ++i)
            {
                GameObject go = GameObject.Find("m" + i);
                if(go!=null)
                {
                    GameObject.Destroy(go);
                }
            }
        }

        /// <summary>
        /// A new UICamera component is added to the main camera on every entry. The reference is
        /// kept in addedUICamera so that Exit can remove it again.
        /// </summary>
        void InitCam()
        {
            GameObject camObj = UnityEngine.Camera.main.gameObject;
            UICamera uiCamera = UnityEngine.Camera.main.gameObject.AddComponent<UICamera>();
            addedUICamera = uiCamera;
            int layer = LayerMask.NameToLayer("BuildingMenu");
            // Limits UI events to the single BuildingMenu layer. For example, layer 9 gives the
            // mask 1 << 9 = 512.
            uiCamera.eventReceiverMask = 1 << layer;
            App.Game.LogicSceneMgr.Camera.UnityCamera = camObj.GetComponent<UnityEngine.Camera>();
            // The normal camera AI starts from the main camera's current local position, rotation
            // and clip planes, so the view begins where the scene camera already is.
            NormalCamAIParam aiParam = new NormalCamAIParam();
            aiParam.positon = camObj.transform.localPosition;
            aiParam.rotation = camObj.transform.localRotation;
            aiParam.near = App.Game.LogicSceneMgr.Camera.UnityCamera.nearClipPlane;
            aiParam.far = App.Game.LogicSceneMgr.Camera. UnityCamera.farClipPlane;
            App.Game.LogicSceneMgr.Camera.ActiveCameraAI(CameraAIID.Normal, aiParam);
        }

        /// <summary>
        /// GUI frames are closed before the logic scene is cleared. addedUICamera is set to null
        /// after it is destroyed, so a repeated Exit does not destroy it a second time.
        /// </summary>
        public override void Exit()
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.VisitUserMainGUIFrame, false);
            App.Game.GUIFrameMgr.CloseAllActiveFrm();
            if (addedUICamera != null)
            {
                UnityEngine.Object.Destroy(addedUICamera);
                addedUICamera = null;
            }
            App.Game.LogicSceneMgr.Clear();
        }
        
        #endregion
    }
}
