using UnityEngine;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;

namespace LittleEmpire2.GameLogic.City
{
    /// <summary>
    /// The alliance adventure map, on its field object in the city scene. The islands are the
    /// field's children in order (island i is the alliance instance of index i), the levels of an
    /// island that child's children; AllianceAdventureCanvas puts their buttons over them. On the
    /// map the alliance adventure camera pans between the islands; a tap on an island enters it,
    /// and the frame's back button leaves it, then the map.
    /// </summary>
    public class AllianceAdventureField : MonoBehaviour
    {
        // How long the camera takes to fly onto an island or back.
        private const float IslandLerpDuration = 1f;

        /// <summary>
        /// Set while the camera flies between the map and an island; BuildingState does not leave
        /// the field then.
        /// </summary>
        public bool blockClick = false;

        // The island entered last, so that coming back from one of its battles opens it again.
        private static int lastIslandIndex = -1;

        private bool inField = false;
        private bool inIsland = false;
        private int islandIndex = -1;

        private Vector3 originCameraPosition;
        private Quaternion originCameraRotation;
        private float originCameraFov;

        // The camera pose on the map when an island was entered, to fly back to.
        private Vector3 mapCameraPosition;
        private Quaternion mapCameraRotation;

        private AllianceAdventureCanvas Canvas
        {
            get { return Object.FindObjectOfType<AllianceAdventureCanvas>(); }
        }

        public void PushToField()
        {
            if (!inField)
            {
                GameCamera cam = App.Game.LogicSceneMgr.Camera;
                NormalCamAI normalCamAI = cam.CameraAI as NormalCamAI;
                if (normalCamAI != null)
                {
                    normalCamAI.StopMoveCam();
                }
                originCameraPosition = cam.Position;
                originCameraRotation = cam.Rotation;
                originCameraFov = cam.Fov;

                BuildingState bstate = App.Game.GameStateMgr.ActiveState as BuildingState;
                if (bstate != null)
                {
                    bstate.city.gameObject.SetActive(false);
                    bstate.apath.gameObject.SetActive(false);
                }
                gameObject.SetActive(true);

                cam.ActiveCameraAI(CameraAIID.AllianceAdventure, null);
                App.Game.LogicSceneMgr.OperationMgr = new AllianceAdventureOperationMgr();
                inField = true;
            }

            inIsland = false;
            islandIndex = -1;
            blockClick = false;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceAdventureFrame);
            AllianceAdventureFrame.Instance.SetInIsland(false);
            ShowIslands();
        }

        /// <summary>
        /// Opens the map at the island entered last (the map alone when there is none).
        /// </summary>
        public void PushToLastField()
        {
            PushToField();
            if (lastIslandIndex >= 0 && lastIslandIndex < transform.childCount)
            {
                PushToIsland(lastIslandIndex, false);
            }
        }

        /// <summary>
        /// Builds the level buttons of the island shown again, after its data changed.
        /// </summary>
        public void RefreshLastIsland()
        {
            if (inIsland)
            {
                ShowLevels(islandIndex);
            }
        }

        public void PushToIsland(int index, bool animating)
        {
            if (!inField || index < 0 || index >= transform.childCount)
            {
                return;
            }

            GameCamera cam = App.Game.LogicSceneMgr.Camera;
            mapCameraPosition = cam.Position;
            mapCameraRotation = cam.Rotation;

            inIsland = true;
            islandIndex = lastIslandIndex = index;
            AllianceAdventureFrame.Instance.IslandIndex = index;
            AllianceAdventureFrame.Instance.SetInIsland(true);
            ShowLevels(index);
            // The island's levels, fighters and boss come with its instance view.
            HttpAllianceSender.SendPBAllianceGetInstanceViewMessage(AllianceAdventureFrame.Instance.InstanceId, RefreshLastIsland);

            Vector3 target = LookAtPosition(cam, transform.GetChild(index).position);
            if (animating)
            {
                blockClick = true;
                cam.CameraAI.LinearLerpTo(target, cam.Rotation, IslandLerpDuration, () => { blockClick = false; });
            }
            else
            {
                cam.Position = target;
            }
        }

        public void PopFromIsland()
        {
            if (!inIsland || blockClick)
            {
                return;
            }
            inIsland = false;
            islandIndex = -1;
            lastIslandIndex = -1;
            ClearLevelModels();
            AllianceAdventureFrame.Instance.SetInIsland(false);
            ShowIslands();

            blockClick = true;
            App.Game.LogicSceneMgr.Camera.CameraAI.LinearLerpTo(mapCameraPosition, mapCameraRotation, IslandLerpDuration, () => { blockClick = false; });
        }

        public void PopFromField()
        {
            if (!inField)
            {
                return;
            }

            ClearLevelModels();
            AllianceAdventureCanvas canvas = Canvas;
            if (canvas != null)
            {
                canvas.ClearButtons();
            }
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceAdventureFrame);

            GameCamera cam = App.Game.LogicSceneMgr.Camera;
            cam.DeactiveCameraAI();
            cam.Position = originCameraPosition;
            cam.Rotation = originCameraRotation;
            cam.Fov = originCameraFov;

            BuildingState bstate = App.Game.GameStateMgr.ActiveState as BuildingState;
            if (bstate != null)
            {
                bstate.city.gameObject.SetActive(true);
                bstate.apath.gameObject.SetActive(true);
            }
            App.Game.LogicSceneMgr.OperationMgr = new BuildingOperationMgr();

            inField = false;
            inIsland = false;
            islandIndex = -1;
            blockClick = false;
        }

        /// <summary>
        /// dx is the finger's move across the screen; the map pans between the islands only.
        /// </summary>
        public void OnPan(float dx)
        {
            AllianceAdventureCamAI camAI = App.Game.LogicSceneMgr.Camera.CameraAI as AllianceAdventureCamAI;
            if (inField && !inIsland && !blockClick && camAI != null)
            {
                camAI.Pan(dx);
            }
        }

        public void OnPanExit()
        {
            AllianceAdventureCamAI camAI = App.Game.LogicSceneMgr.Camera.CameraAI as AllianceAdventureCamAI;
            if (inField && !inIsland && camAI != null)
            {
                camAI.ExitPan();
            }
        }

        /// <summary>
        /// A tap on an island (on any collider under it) on the map enters it.
        /// </summary>
        public void OnClick(Vector2 screenPos)
        {
            if (!inField || inIsland || blockClick)
            {
                return;
            }
            GameObject hit = App.Game.LogicSceneMgr.GetRaycastGo(screenPos);
            for (Transform t = hit != null ? hit.transform : null; t != null; t = t.parent)
            {
                if (t.parent == transform)
                {
                    PushToIsland(t.GetSiblingIndex(), true);
                    return;
                }
            }
        }

        private void ShowIslands()
        {
            AllianceAdventureCanvas canvas = Canvas;
            if (canvas == null)
            {
                return;
            }
            Vector3[] anchors = new Vector3[transform.childCount];
            for (int i = 0; i < anchors.Length; ++i)
            {
                anchors[i] = transform.GetChild(i).position;
            }
            canvas.SetIslandAnchors(anchors);
        }

        private void ShowLevels(int index)
        {
            AllianceAdventureCanvas canvas = Canvas;
            if (canvas == null)
            {
                return;
            }
            ClearLevelModels();
            Transform island = transform.GetChild(index);
            Vector3[] anchors = new Vector3[island.childCount];
            for (int i = 0; i < anchors.Length; ++i)
            {
                anchors[i] = island.GetChild(i).position;
            }
            // The canvas reads the island's level configs, so it needs the index first; it puts the
            // levels' monster models under a holder that nothing else gives it.
            canvas.IslandIndex = index;
            if (canvas.CharactersSet == null)
            {
                canvas.CharactersSet = new GameObject("CharactersSet");
            }
            canvas.SetLevelAnchors(anchors);
        }

        // The monster models of the island's levels, which the canvas leaves behind.
        private void ClearLevelModels()
        {
            AllianceAdventureCanvas canvas = Canvas;
            if (canvas != null)
            {
                canvas.StopLoadCharacters = true;
                if (canvas.CharactersSet != null)
                {
                    canvas.CharactersSet.RemoveAllChildren();
                }
            }
        }

        // Where the camera goes to look at a point with its present angle and distance to it.
        private static Vector3 LookAtPosition(GameCamera cam, Vector3 point)
        {
            Transform camTransform = cam.UnityCamera.transform;
            Plane plane = new Plane(Vector3.up, point);
            float distance;
            if (!plane.Raycast(new Ray(camTransform.position, camTransform.forward), out distance))
            {
                return cam.Position;
            }
            return point - camTransform.forward * distance;
        }
    }
}
