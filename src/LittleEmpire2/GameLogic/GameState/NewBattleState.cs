/*
 * Two small states. NewBattleState installs a test battle operation manager and binds the logic
 * camera to the scene's Main Camera. It starts a normal camera AI seeded from that camera's
 * transform and clip planes, then shows GUI frame 4, which Exit hides again. UISandboxState clears
 * the operation manager and binds the same camera, with no camera AI or frame.
 */
using LittleEmpire2.GameLogic.Camera;
using UnityEngine;

namespace LittleEmpire2.GameLogic.GameState
{
    public class NewBattleState : GameState
    {
        public NewBattleState(int id) : base(id) { }

        public override void Enter(GameStateParam param)
        {
            Logger.Log("NewBattle State Begin...");
            GameLogic.Operation.OperationMgr op = new GameLogic.Operation.TestBattleOperation();
            App.Game.LogicSceneMgr.OperationMgr = op;
            InitCam();
            App.Game.GUIFrameMgr.Active(4);
        }

        private void InitCam()
        {
            // The scene must contain an active object named "Main Camera" with a Camera component,
            // because GameObject.Find only returns active objects.
            GameObject mc = GameObject.Find("Main Camera");

            App.Game.LogicSceneMgr.Camera.UnityCamera = mc.GetComponent<UnityEngine.Camera>();

            NormalCamAIParam cp = new NormalCamAIParam();

            // Seeding from the current local transform makes the AI start where the scene placed
            // the camera.
            cp.positon = mc.transform.localPosition;
            cp.rotation = mc.transform.localRotation;
            cp.near = App.Game.LogicSceneMgr.Camera.UnityCamera.nearClipPlane;
            cp.far = App.Game.LogicSceneMgr.Camera.UnityCamera.farClipPlane;
            App.Game.LogicSceneMgr.Camera.ActiveCameraAI(CameraAIID.Normal, cp);

        }
        public override void Update()
        {
        }

        public override void Exit()
        {
            App.Game.GUIFrameMgr.DeActive(4, false);
        }

        public override void OnGUI()
        {

        }
    }

    public class UISandboxState : GameState
    {

        public UISandboxState(int id) : base(id) { }
        public override void Enter(GameStateParam param)
        {
            App.Game.LogicSceneMgr.OperationMgr = null;
            GameObject mc = GameObject.Find("Main Camera");
            App.Game.LogicSceneMgr.Camera.UnityCamera = mc.GetComponent<UnityEngine.Camera>();
        }

    }
}
