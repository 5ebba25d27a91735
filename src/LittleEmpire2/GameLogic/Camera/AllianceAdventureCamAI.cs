/*
 * Slides the camera sideways along a row of five docking anchors 100 units apart, under a fixed
 * 45/135 degree view. Pan moves a target along the camera's right axis, and LateUpdate eases
 * cam.Position toward it. ExitPan then picks the anchor nearest the camera and docks there at a
 * higher speed. Every LateUpdate finishes with the base class update.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    public class AllianceAdventureCamAI : CameraAI
    {
        const float PanningSpeed = 1.0f;
        const float FollowSpeed = 10.0f;
        const float DockingSpeed = 15.0f;
        
        const int StationAnchorCount = 5;
        const float StationDistance = 100.0f;

        enum CameraState
        {
            Idle,
            Panning,
            Docking,
        }

        Vector3 targetPosition;
        CameraState cameraState;
        Vector3[] StationAnchors;

        public AllianceAdventureCamAI(GameCamera cam)
            : base(CameraAIID.AllianceAdventure, cam)
        {
        }

        public override void Active(CameraAIParam param)
        {
            base.Active(param);
            // Anchors are built once, on the first activation.
            if (StationAnchors == null)
            {
                InitStationAnchors();
            }
            cam.UnityCamera.transform.position = StationAnchors[0];
            cam.UnityCamera.transform.rotation = Quaternion.Euler(45, 135, 0);
            cam.UnityCamera.fieldOfView = 45;

            // Starts docked on the first anchor, with the target equal to the position so nothing
            // moves.
            cam.Position = targetPosition = StationAnchors[0];
        }

        private void InitStationAnchors()
        {
            // Places the real camera in the anchor pose so that its right vector sets the
            // direction of the row.
            var cam = this.cam.UnityCamera;
            StationAnchors = new Vector3[StationAnchorCount];
            StationAnchors[0] = new Vector3(1285, StationDistance, 200);
            cam.transform.position = StationAnchors[0];
            cam.transform.rotation = Quaternion.Euler(45, 135, 0);
            for(int i = 1; i < StationAnchors.Length; ++i)
            {
                StationAnchors[i] = StationAnchors[i - 1] + cam.transform.right * StationDistance;
            }
        }

        public void Pan(float amount)
        {
            float delta = amount * PanningSpeed;
            // Positive amounts move the target against the camera's right axis; the target is
            // unbounded until ExitPan.
            targetPosition -= delta * cam.UnityCamera.transform.right;
            cameraState = CameraState.Panning;
        }

        public void ExitPan()
        {
            Vector3 closetPosition = StationAnchors[0];
            // Compares squared distances from the Unity camera's transform; on ties the
            // lower-index anchor is kept.
            float minDistGuess = (cam.UnityCamera.transform.position - closetPosition).sqrMagnitude;
            for (int i = 1; i < StationAnchors.Length; i++)
            {
                float sqrMag = (cam.UnityCamera.transform.position - StationAnchors[i]).sqrMagnitude;
                if (sqrMag < minDistGuess)
                {
                    closetPosition = StationAnchors[i];
                    minDistGuess = sqrMag;
                }
            }
            targetPosition = closetPosition;
            cameraState = CameraState.Docking;
        }

        public override void LateUpdate()
        {
            switch(cameraState)
            {
                case CameraState.Idle:
                    break;
                case CameraState.Panning:
                    PanUpdate();
                    break;
                case CameraState.Docking:
                    DockUpdate();
                    break;
            }
            base.LateUpdate();
        }

        private void PanUpdate()
        {
            // Moves at most FollowSpeed units per second and goes Idle on reaching the target.
            var movingSpeed = Time.deltaTime * FollowSpeed;
            cam.Position = Vector3.MoveTowards(cam.Position, targetPosition, movingSpeed);
            if (cam.Position == targetPosition) cameraState = CameraState.Idle;
        }

        private void DockUpdate()
        {
            // Docking closes at 15 units per second, against 10 while panning.
            var movingSpeed = Time.deltaTime * DockingSpeed;
            cam.Position = Vector3.MoveTowards(cam.Position, targetPosition, movingSpeed);
            if (cam.Position == targetPosition) cameraState = CameraState.Idle;
        }
    }
}
