using UnityEngine;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Operation;

namespace LittleEmpire2.GameLogic.City
{
    /// <summary>
    /// The cross-server arena view, on the city's arena object. PushToMulServer turns the camera
    /// onto the arena, keeping its angle and its distance to the ground, and leaves input to the
    /// arena frames; PopFromServerPvp puts the camera and the city operations back (BuildingState
    /// then resets the normal camera).
    /// </summary>
    public class MulServerPvpField : MonoBehaviour
    {
        private Vector3 originCameraPosition;
        private Quaternion originCameraRotation;

        public bool IsInServerPvp { get; private set; }

        public void PushToMulServer()
        {
            if (IsInServerPvp)
            {
                return;
            }

            GameCamera cam = App.Game.LogicSceneMgr.Camera;
            NormalCamAI normalCamAI = cam.CameraAI as NormalCamAI;
            if (normalCamAI != null)
            {
                normalCamAI.StopMoveCam();
            }
            originCameraPosition = cam.Position;
            originCameraRotation = cam.Rotation;

            // The point the camera looks at on the arena's ground moves onto the arena.
            Transform camTransform = cam.UnityCamera.transform;
            Plane ground = new Plane(Vector3.up, transform.position);
            Ray ray = new Ray(camTransform.position, camTransform.forward);
            float distance;
            if (ground.Raycast(ray, out distance))
            {
                cam.Position = transform.position - camTransform.forward * distance;
            }

            App.Game.LogicSceneMgr.OperationMgr = null;
            IsInServerPvp = true;
        }

        public void PopFromServerPvp()
        {
            if (!IsInServerPvp)
            {
                return;
            }

            GameCamera cam = App.Game.LogicSceneMgr.Camera;
            cam.Position = originCameraPosition;
            cam.Rotation = originCameraRotation;
            App.Game.LogicSceneMgr.OperationMgr = new BuildingOperationMgr();
            IsInServerPvp = false;
        }
    }
}
