/*
 * Drives the main perspective camera from touch input and scripted effects. CamMove, RotateCam,
 * CamLookScale and ChangeView only record requests (target position, rotation amount, pinch
 * distance, tilt pivot), and LateUpdate applies them a step per frame. Before any of that,
 * LateUpdate gives priority, in order, to a scripted offset move, fly-away, fly-in and any
 * surround state. With no fingers down, it also pulls the camera's ground look-at point back
 * inside a rectangle and its height back between two limits. A Constrain instance supplies the
 * ground plane, rectangle and limits, and starts as a shared default. The surround and crusade
 * effects save the camera pose, animate or orbit it, and restore it.
 */
using LittleEmpire2.Base;
using System;
using UnityEngine;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.Camera
{
    internal class NormalCamAI : CameraAI
    {
        /// <summary>
        /// Maps normalized progress in 0..1 to eased progress for the surround lerps.
        /// </summary>
        private delegate float LerpCurveFunc(float value);

        /// <summary>
        /// Selects which update LateUpdate runs; Sourounding reports NotSurrounding and Pause as
        /// not surrounding and every other value as surrounding.
        /// </summary>
        public enum SurroundState
        {
            NotSurrounding,
            LerpIn,
            Surrounding,
            LerpOut,
            Pause,
            CustomLerp,
            CustomRotate,
            CrusadeLerpIn,
            CrusadeSurround,
            CrusadeLerpOut,
        }

        /// <summary>
        /// Ground plane used to turn screen points and view rays into ground points, plus the
        /// rectangle the look-at point is kept in and the height limits.
        /// </summary>
        public class Constrain
        {

            public float CameraMinY;
            public float CameraMaxY;
            /// <summary>
            /// The rect's x axis is world x and its y axis is world z, as LateUpdate and CamMove
            /// read it.
            /// </summary>
            public Rect cameraBaseBound;
            public Plane plane;

            public Constrain()
            {
            }

            /// <summary>
            /// Casts a ray from the game camera through a screen pixel and returns the point at the
            /// distance the plane raycast reports.
            /// </summary>
            public Vector3 GetScreenIntesect(Vector3 screenPos)
            {
                Ray ray = App.Game.LogicSceneMgr.Camera.UnityCamera.ScreenPointToRay(screenPos);
                float distance;
                plane.Raycast(ray, out distance);
                return ray.GetPoint(distance);
            }

            /// <summary>
            /// Same as the screen version but along the transform's forward ray, giving the ground
            /// point a camera is looking at.
            /// </summary>
            public Vector3 GetScreenIntesect(Transform transform)
            {
                Ray ray = new Ray(transform.position, transform.forward);
                float distance;
                plane.Raycast(ray, out distance);
                return ray.GetPoint(distance);
            }

            /// <summary>
            /// Signed distance from the plane to a point at height y; for the default plane through
            /// the origin facing up this equals y.
            /// </summary>
            public float GetYDistance(float y)
            {
                return plane.GetDistanceToPoint(new Vector3(0, y));
            }

        }

        /// <summary>
        /// Built once in the static constructor and shared by every instance until SetConstrain
        /// replaces it.
        /// </summary>
        private static readonly NormalCamAI.Constrain normalConstrain;

        /// <summary>
        /// The static constructor has run before any instance is created, so this starts as the
        /// shared default, not null.
        /// </summary>
        private NormalCamAI.Constrain constrain = normalConstrain;
        public static readonly int SelectionLayer;
        public static readonly int CollisionLayer;
        private Vector2 AutoMoveDistance;
        private bool AutoMoveFlag;
        public float AutoMoveSpeed;
        private Vector3 AutoMoveTarget;
        /// <summary>
        /// True while the ChangeView tilt animates; drag moves, rotations and pinches are refused
        /// during it.
        /// </summary>
        public bool ChangeViewBegin;
        private Vector3 CachesurroundingCenterPosition;
        /// <summary>
        /// Degrees of yaw applied so far toward needRotateValue; both are reset to zero when the
        /// rotation completes.
        /// </summary>
        private float currentRotateValue;
        /// <summary>
        /// Smoothed pinch distance that chases pinchDistance each frame; its change per frame
        /// drives the zoom.
        /// </summary>
        private float interPinchDistance;
        /// <summary>
        /// Ground pivot for the tilt and for yaw rotation, re-read from the view ray when either
        /// starts or steps.
        /// </summary>
        private Vector3 intersect;
        private NormalCamAI.LerpCurveFunc LerpInCurve;
        private NormalCamAI.LerpCurveFunc LerpOutCurve;
        public float maxSize;
        public float middleSize;
        public float minSize;
        public float moveAcceler;
        public float moveSpeed;
        private bool moving;
        private bool movingAway;
        private bool movingIn;
        private float needRotateValue;
        private Vector3 normalPosition;
        public bool PinchBackFlag;
        private float pinchDistance;
        /// <summary>
        /// Zero means no pinch is in progress; the first CamLookScale after a reset stores a
        /// nonzero baseline here.
        /// </summary>
        private float pinchInitDistance;
        /// <summary>
        /// Equals sqrt(1 + tan²) of the angle between the view ray and vertical, i.e. distance
        /// along forward per unit of height. A camera 10 high looking at a point 10 away
        /// horizontally gives tan 1 and a factor of about 1.414.
        /// </summary>
        private float recosLookDownAngle;
        /// <summary>
        /// Sign of the ChangeView tilt; it flips after each completed tilt so successive tilts
        /// alternate direction.
        /// </summary>
        public int rotateFlag;
        private bool rotating;
        private float rotatingAngle;
        public float scaleSpeed;
        private GameObject selectionCamera;
        private GameObject selection2Camera;
        public Vector3 targetPos;
        private bool manualSurroundControl;
        private float surroundAngle;
        private Vector3 surroundLerpInPosition;
        private Quaternion surroundLerpInRotation;
        private float surroundStartTime;
        private NormalCamAI.SurroundState surroundState;
        private float surroundTotalTime;
        private Vector3 surroundingCenterPosition;
        private Vector3 surroundingRecoverPosition;
        private Quaternion surroundingRecoverRotation;
        private Action playSurroundCallback;
        private Vector3 crusadeOriPosition;
        private Quaternion crusadeOriRotation;
        private Vector3 crusadeSurroundAnchorPosition;
        private Vector3 customRotateTarget;
        private float customRotateSpeed;
        private float tanLookDownAngle;

        /// <summary>
        /// Also true during the ChangeView tilt, so callers treat the tilt as a scripted camera
        /// effect.
        /// </summary>
        public bool Sourounding
        {
            get
            {
                if (ChangeViewBegin)
                {
                    return true;
                }
                switch (surroundState)
                {
                    case SurroundState.NotSurrounding:
                    case SurroundState.Pause:
                        {
                            return false;
                        }
                    default:
                        {
                            return true;
                        }
                }
            }
        }

        public NormalCamAI.SurroundState CameraSurroundState
        {
            get { return surroundState; }
            set { surroundState = value; }
        }

        /// <summary>
        /// Reads false and ignores writes until Active has created the selection camera.
        /// </summary>
        public bool SelectionCameraEnable
        {
            get
            {
                if (null != selectionCamera)
                {
                    return selectionCamera.activeSelf;
                }
                return false;
            }
            set
            {
                if (null != selectionCamera)
                {
                    selectionCamera.SetActive(value);
                }
            }
        }

        /// <summary>
        /// Layer indices are looked up by name once, before any instance exists.
        /// </summary>
        static NormalCamAI()
        {
            NormalCamAI.SelectionLayer = LayerMask.NameToLayer("Selection");
            CollisionLayer = LayerMask.NameToLayer("Collision");
            NormalCamAI.normalConstrain = LoadNormalConstrain();
        }

        /// <summary>
        /// These defaults hold until Active copies the values from its parameter; both lerp curves
        /// are cubic ease-in.
        /// </summary>
        public NormalCamAI(int id, GameCamera cam) : base(id, cam)
        {
            LerpInCurve = Ease(3f);
            LerpOutCurve = Ease(3f);
            moveAcceler = 0.1f;
            moveSpeed = 1f;
            pinchInitDistance = 0f;
            PinchBackFlag = true;
            recosLookDownAngle = 1f;
            rotateFlag = 1;
            scaleSpeed = 0.04f;
            targetPos = Vector3.zero;
            CachesurroundingCenterPosition = Vector3.zero;
        }

        /// <summary>
        /// Rect(-96,-32,120,108) keeps the look-at point within x -96..24 and z -32..76, with
        /// camera height between 14.14 and 100 over the y = 0 plane.
        /// </summary>
        private static NormalCamAI.Constrain LoadNormalConstrain()
        {
            return new NormalCamAI.Constrain()
            {
                CameraMaxY = 100f,
                CameraMinY = 14.14f,
                cameraBaseBound = new Rect(-96f, -32f, 120f, 108f),
                plane = new Plane(Vector3.up, Vector3.zero)
            };
        }

        /// <summary>
        /// Returns false whenever the current camera AI is another type.
        /// </summary>
        public static bool IsSourounding()
        {
            NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            if (normalCamAI != null)
            {
                return normalCamAI.Sourounding;
            }
            return false;
        }

        /// <summary>
        /// Symmetric S-curve: 0.5 maps to 0.5, and with alpha 3 an input of 0.25 gives 0.015625 /
        /// (0.015625 + 0.421875) ≈ 0.036.
        /// </summary>
        private static NormalCamAI.LerpCurveFunc EaseInOut(float alpha)
        {
            return (float value) => {
                float valuePow = Mathf.Pow(value, alpha);
                return valuePow / (valuePow + Mathf.Pow(1f - value, alpha));
            };
        }

        /// <summary>
        /// Power curve that starts slow: with alpha 3, 0.5 maps to 0.125 and 1 stays 1, so the
        /// clamped lerp still finishes.
        /// </summary>
        private static NormalCamAI.LerpCurveFunc Ease(float alpha)
        {
            return (float value) => Mathf.Pow(value, alpha);
        }

        public void SetConstrain(NormalCamAI.Constrain constrain)
        {
            this.constrain = constrain;
        }

        public void ResetConstrain()
        {
            constrain = normalConstrain;
        }

        public void SetCacheSurroundingCenterPosition(Vector3 Pos)
        {
            CachesurroundingCenterPosition = Pos;
        }

        /// <summary>
        /// Assumes param is a NormalCamAIParam. Rotation is set before the fly-in offset, because
        /// that offset uses the forward vector of the new rotation.
        /// </summary>
        public override void Active(CameraAIParam param)
        {
            cam.Orthographic = false;

            NormalCamAIParam normalCamAIParam = param as NormalCamAIParam;
            cam.OrthographicSize = normalCamAIParam.middleSize;
            cam.Position = normalPosition = normalCamAIParam.positon;
            cam.Rotation = normalCamAIParam.rotation;
            cam.Near = normalCamAIParam.near;
            cam.Far = normalCamAIParam.far;
            maxSize = normalCamAIParam.maxSize;
            minSize = normalCamAIParam.minSize;
            middleSize = normalCamAIParam.middleSize;
            moveSpeed = normalCamAIParam.moveSpeed;
            scaleSpeed = normalCamAIParam.scaleSpeed;
            moveAcceler = normalCamAIParam.moveAcceler;
            AutoMoveSpeed = normalCamAIParam.AutoMoveSpeed;
            movingIn = normalCamAIParam.movingIn;
            movingAway = false;
            // Hides the selection layer from the main camera; the overlay camera created below
            // renders only that layer. The & 0x1F keeps the shift within 0..31.
            cam.UnityCamera.cullingMask &= ~(1 << (SelectionLayer & 0x1F));
            if (movingIn)
            {
                // MoveAwaySpeed is -100 and MoveInDuration 1, so the camera starts 100 units
                // behind the configured position along its view. AutoMoveUpdate(false) then flies
                // it forward until it is back down at that height.
                cam.Position = normalCamAIParam.positon + cam.UnityCamera.transform.forward * MoveAwaySpeed * MoveInDuration;
            }

            // Must run after the pose is set, since the look-down factor comes from the camera's
            // current position and ground point.
            CalculateTanLookDownAngle();

            // Created once and reused on later activations. It is parented to the main camera so
            // it follows it, drawn one depth later and clears only depth so it overlays the main
            // image.
            if (null == selectionCamera)
            {
                selectionCamera = CreateCamera("SelectionCamera", cam.UnityCamera.depth + 1f, 1 << SelectionLayer);
            }
            base.Active(param);
        }

        /// <summary>
        /// Copies all settings from the main camera, then overrides depth, clearing and culling so
        /// the copy acts as an overlay.
        /// </summary>
        private GameObject CreateCamera(string name, float depth, int cullingMask)
        {
            GameObject cameraObject = new GameObject(name);
            UnityEngine.Camera unityCamera = cameraObject.AddComponent<UnityEngine.Camera>();
            unityCamera.CopyFrom(cam.UnityCamera);
            unityCamera.depth = depth;
            unityCamera.clearFlags = CameraClearFlags.Depth;
            unityCamera.cullingMask = cullingMask;
            unityCamera.transform.parent = cam.UnityCamera.gameObject.transform;
            return cameraObject;
        }

        /// <summary>
        /// A camera at height zero gives tan 0 and a factor of 1, avoiding a division by zero.
        /// </summary>
        private void CalculateTanLookDownAngle()
        {
            Vector3 position = cam.UnityCamera.transform.position;
            Vector3 groundPoint = constrain.GetScreenIntesect(cam.UnityCamera.transform);
            tanLookDownAngle = position.y != 0f ? Vector2.Distance(new Vector2(position.x, position.z), new Vector2(groundPoint.x, groundPoint.z)) / position.y : 0f;
            recosLookDownAngle = Mathf.Sqrt(1f + tanLookDownAngle * tanLookDownAngle);
        }

        /// <summary>
        /// Ground point under the view ray from the camera's position, measured on the active
        /// constraint's plane.
        /// </summary>
        private Vector3 GetCameraLookAt()
        {
            Ray ray = new Ray(cam.Position, cam.UnityCamera.transform.forward);
            float distance;
            constrain.plane.Raycast(ray, out distance);
            return ray.GetPoint(distance);
        }

        /// <summary>
        /// Runs exactly one of: scripted offset move, fly-away, fly-in, a surround or crusade
        /// update, or the interactive branch. In the interactive branch, tilt, drag, bounds,
        /// rotation and pinch are applied in that order within one frame.
        /// </summary>
        public override void LateUpdate()
        {
            float remainingDistance;
            float aboveMaxY;
            float lowerDistance;
            float lowerSpeed;
            float lowerStep;
            float remainingRotate;
            float rotateStep;
            float pinchGap;
            float pinchStep;
            Vector3 zoomMove;
            Vector3 forwardPerHeight;
            Vector3 moveToMinY;
            Vector3 moveToMaxY;

            if (AutoMoveFlag)
            {
                AutoMoveCamUpdate();
            }
            else if (movingAway)
            {
                AutoMoveUpdate(true);
            }
            else if (movingIn)
            {
                AutoMoveUpdate(false);
            }
            else if (surroundState != SurroundState.NotSurrounding)
            {
                if (surroundState == SurroundState.CustomLerp)
                {
                    base.LateUpdate();
                    return;
                }
                if (surroundState == SurroundState.CustomRotate)
                {
                    CustomRotateUpdate();
                    return;
                }
                if (surroundState == SurroundState.CrusadeLerpIn)
                {
                    CrusadeLerpInUpdate();
                    return;
                }
                if (surroundState == SurroundState.CrusadeLerpOut)
                {
                    CrusadeLerpOutUpdate();
                    return;
                }
                if (surroundState == SurroundState.CrusadeSurround)
                {
                    CrusadeSurroundUpdate();
                    return;
                }
                SurroundingUpdate();
            }
            else
            {
                if (ChangeViewBegin)
                {
                    // Tilts at 80°/s, capped at 3° per frame so a long frame can't jump. The check
                    // is strictly above 40°, so the final total lands slightly past 40°.
                    float tiltStep = App.Clock.DeltaTimeSec * 80f;
                    if (tiltStep > 3f)
                    {
                        tiltStep = 3f;
                    }
                    rotatingAngle += tiltStep;
                    cam.UnityCamera.transform.RotateAround(intersect, cam.UnityCamera.transform.right, rotateFlag * tiltStep);
                    // Pivoting can carry the look-at point outside the rectangle, so it is pulled
                    // back at each tilt step.
                    ConstrainLookAt();
                    if (rotatingAngle > 40f)
                    {
                        rotateFlag = -rotateFlag;
                        ChangeViewBegin = false;
                        rotatingAngle = 0f;

                        // A surround center cached while tilting starts its effect once the tilt
                        // ends; Vector3.zero marks that nothing is queued.
                        if (CachesurroundingCenterPosition != Vector3.zero)
                        {
                            PlaySurroundingEffect(CachesurroundingCenterPosition);
                            CachesurroundingCenterPosition = Vector3.zero;
                        }
                    }
                }
                // A second finger cancels the drag move and snaps to its target.
                if (Input.touchCount > 1 && moving)
                {
                    StopMoving();
                }
                else if (moving)
                {
                    // While tilting, this return also skips bounds, rotation and pinch handling
                    // for the frame.
                    if (ChangeViewBegin)
                    {
                        return;
                    }
                    remainingDistance = (targetPos - cam.Position).magnitude;
                    // Speed is 15 times the remaining distance, at least 0.5 units/s. With 2 units
                    // left that is 30 units/s, so at dt 0.016 the step is 0.48; when a step would
                    // cover the rest, StopMoving snaps to the target instead.
                    AutoMoveSpeed = Mathf.Max(remainingDistance * CameraFollowSpeedRate, CameraMinFollowSpeed);
                    float moveStep = Mathf.Min(AutoMoveSpeed * App.Clock.DeltaTimeSec, remainingDistance);
                    if (moveStep == remainingDistance)
                    {
                        StopMoving();
                    }
                    else
                    {
                        cam.Position = cam.Position + ((targetPos - cam.Position).normalized * moveStep);
                    }
                }
                // Bounce-back runs only with no fingers down, so a drag or pinch can push past the
                // limits until release.
                if (Input.touchCount == 0)
                {
                    Vector3 cameraLookAt = GetCameraLookAt();
                    float backSpeedX = 0f;
                    float backSpeedZ = 0f;
                    // Speeds point back toward the violated edge at 7 per unit outside, at least
                    // 0.5. A look-at x of -100 against xMin -96 gives +28 units/s in x.
                    if (cameraLookAt.x < constrain.cameraBaseBound.xMin)
                    {
                        backSpeedX = Mathf.Max((constrain.cameraBaseBound.xMin - cameraLookAt.x) * CameraDampingRatio, CameraMinFollowSpeed);
                    }
                    else if (cameraLookAt.x > constrain.cameraBaseBound.xMax)
                    {
                        backSpeedX = Mathf.Min((constrain.cameraBaseBound.xMax - cameraLookAt.x) * CameraDampingRatio, -CameraMinFollowSpeed);
                    }
                    if (cameraLookAt.z < constrain.cameraBaseBound.yMin)
                    {
                        backSpeedZ = Mathf.Max((constrain.cameraBaseBound.yMin - cameraLookAt.z) * CameraDampingRatio, CameraMinFollowSpeed);
                    }
                    else if (cameraLookAt.z > constrain.cameraBaseBound.yMax)
                    {
                        backSpeedZ = Mathf.Min((constrain.cameraBaseBound.yMax - cameraLookAt.z) * CameraDampingRatio, -CameraMinFollowSpeed);
                    }
                    if (backSpeedX != 0f || backSpeedZ != 0f)
                    {
                        Vector3 position = cam.Position + (App.Clock.DeltaTimeSec * new Vector3(backSpeedX, 0f, backSpeedZ));
                        // targetPos is kept equal to the corrected position so a pending drag move
                        // does not pull the camera back out.
                        targetPos = position;
                        cam.Position = position;
                    }
                    if (cam.Position.y < constrain.CameraMinY)
                    {
                        if (PinchBackFlag)
                        {
                            float belowMinY = constrain.CameraMinY - cam.Position.y;
                            // Moving back along the view by this distance regains exactly the
                            // missing height. 2 units under the limit with factor 1.414 gives
                            // 2.83; the speed is max(0.5, 2 × 6) = 12.
                            float raiseDistance = belowMinY * recosLookDownAngle;
                            float raiseSpeed = Mathf.Max(MinAbsPinchBackSpeed, belowMinY * MinPinchBackSpeedRatio);
                            float raiseStep = Mathf.Min(App.Clock.DeltaTimeSec * raiseSpeed, raiseDistance);
                            Vector3 position = cam.Position - (cam.UnityCamera.transform.forward * raiseStep);
                            targetPos = position;
                            cam.Position = position;
                        }
                    }
                    else
                    {
                        // Above the maximum, the camera moves forward (down) along its view,
                        // closing the gap at 15 per unit over.
                        if (cam.Position.y > constrain.CameraMaxY && PinchBackFlag)
                        {
                            aboveMaxY = cam.Position.y - constrain.CameraMaxY;
                            lowerDistance = aboveMaxY * recosLookDownAngle;
                            lowerSpeed = Mathf.Max(MinAbsPinchBackSpeed, aboveMaxY * MaxPinchBackSpeedRatio);
                            lowerStep = Mathf.Min(App.Clock.DeltaTimeSec * lowerSpeed, lowerDistance);
                            Vector3 position = cam.Position + (cam.UnityCamera.transform.forward * lowerStep);
                            targetPos = position;
                            cam.Position = position;
                        }
                    }
                    // Lifting all fingers ends the pinch, so the next CamLookScale takes a new
                    // baseline instead of jumping.
                    pinchInitDistance = 0f;
                }
                if (rotating)
                {
                    remainingRotate = needRotateValue - currentRotateValue;
                    // Speed is 15 times the remaining angle, at least 10°/s, with its sign
                    // following the remaining angle. 90° left gives 1350°/s, so at dt 0.016 the
                    // step is 21.6°.
                    float rotateSpeed = remainingRotate * CameraFollowSpeedRate;
                    if (Mathf.Abs(rotateSpeed) < CameraMinRotateSpeed)
                    {
                        rotateSpeed = CameraMinRotateSpeed * Mathf.Sign(remainingRotate);
                    }
                    rotateStep = rotateSpeed * App.Clock.DeltaTimeSec;
                    // The last step is trimmed to the exact remainder, so the total yaw equals the
                    // request before StopRotating resets both accumulators.
                    if (Mathf.Abs(rotateStep) > Mathf.Abs(remainingRotate))
                    {
                        rotateStep = remainingRotate;
                        remainingRotate = 0f;
                    }
                    currentRotateValue += rotateStep;
                    // The pivot is re-read each step, and the tilt reuses this stored point later.
                    intersect = constrain.GetScreenIntesect(cam.UnityCamera.transform);
                    cam.UnityCamera.transform.RotateAround(intersect, Vector3.up, rotateStep);
                    if (remainingRotate == 0f)
                    {
                        StopRotating();
                    }
                }
                if (pinchInitDistance != 0f)
                {
                    pinchGap = pinchDistance - interPinchDistance;
                    // The smoothed distance closes 20 times its gap per second. A 100-pixel gap at
                    // dt 0.016 gives a step of 32, trimmed to the gap if it would overshoot.
                    pinchStep = pinchGap * 20f * App.Clock.DeltaTimeSec;
                    if (Mathf.Abs(pinchStep) > Mathf.Abs(pinchGap))
                    {
                        pinchStep = pinchGap;
                    }
                    interPinchDistance += pinchStep;
                    // Spreading fingers gives a positive step and moves forward (zoom in). The
                    // step times 0.003 times the height above the plane sets the move, so at
                    // height 50 a step of 32 moves 4.8 units.
                    Vector3 pinchMove = cam.UnityCamera.transform.forward * pinchStep * CameraPinchSpeed;
                    NormalCamAI.Constrain constrain = this.constrain;
                    zoomMove = pinchMove * constrain.GetYDistance(cam.Position.y);
                    // Scales forward so that, when recosLookDownAngle matches the current view,
                    // its y is about -1 per unit. moveToMinY.y and moveToMaxY.y are then the
                    // height changes that would land exactly on each limit.
                    forwardPerHeight = recosLookDownAngle * cam.UnityCamera.transform.forward;
                    moveToMinY = (cam.Position.y - constrain.CameraMinY) * forwardPerHeight;
                    moveToMaxY = (cam.Position.y - constrain.CameraMaxY) * forwardPerHeight;
                    if (zoomMove.y < moveToMinY.y && zoomMove.y < 0f)
                    {
                        // A soft limit: zoom past the minimum height is scaled down by a quarter
                        // per unit of overshoot, so 2 units over halves the move and 4 or more
                        // stops it.
                        zoomMove = zoomMove * Mathf.Max(0f, 1f - (moveToMinY.y - zoomMove.y) * RecameraLowEdgeY);
                    }
                    else if (zoomMove.y > moveToMaxY.y && zoomMove.y > 0f)
                    {
                        // Past the maximum height the falloff is about 1/12 per unit, so the move
                        // stops at 12 units of overshoot.
                        zoomMove = zoomMove * Mathf.Max(0f, 1f - (zoomMove.y - moveToMaxY.y) * RecameraHighEdgeY);
                    }
                    cam.Position = cam.Position + zoomMove;
                }
            }
        }

        private void StopRotating()
        {
            rotating = false;
            needRotateValue = 0f;
            currentRotateValue = 0f;
        }

        /// <summary>
        /// Snaps to the target so an interrupted move does not leave the camera partway.
        /// </summary>
        private void StopMoving()
        {
            moving = false;
            cam.Position = targetPos;
        }

        /// <summary>
        /// MoveAwaySpeed is negative, so away = true moves backward along the view at 100 units/s
        /// and false moves forward. Only the fly-in has a stop condition: it ends and snaps once
        /// the camera is back down to the configured height.
        /// </summary>
        private void AutoMoveUpdate(bool away)
        {
            cam.UnityCamera.transform.position += cam.UnityCamera.transform.forward * MoveAwaySpeed * App.Clock.DeltaTimeSec * (away ? 1f : -1f);
            if (movingIn && cam.Position.y <= normalPosition.y)
            {
                movingIn = false;
                cam.UnityCamera.transform.position = normalPosition;
            }
        }

        /// <summary>
        /// Closes 5% of the remaining offset per frame, not per second, so 10 units left becomes
        /// 9.5 after one frame. It snaps and stops within 0.2 units.
        /// </summary>
        private void AutoMoveCamUpdate()
        {
            Vector3 autoMoveTarget = AutoMoveTarget - cam.UnityCamera.transform.position;
            cam.UnityCamera.transform.position += autoMoveTarget * 0.05f;
            if (AutoMoveFlag && (AutoMoveTarget - cam.UnityCamera.transform.position).magnitude <= 0.2f)
            {
                AutoMoveFlag = false;
                cam.UnityCamera.transform.position = AutoMoveTarget;
            }
        }

        public void StopMoveCam()
        {
            AutoMoveFlag = false;
        }

        /// <summary>
        /// Dis.x is a world x offset and Dis.y a world z offset, taken from the camera's position
        /// at the time of the call.
        /// </summary>
        public void AutoMoveCam(Vector2 Dis)
        {
            AutoMoveFlag = true;
            AutoMoveDistance = Dis;
            AutoMoveTarget = cam.UnityCamera.transform.position + new Vector3(AutoMoveDistance.x, 0f, AutoMoveDistance.y);

        }

        public void MoveAway()
        {
            movingAway = true;
        }

        public void MoveIn()
        {
            movingIn = true;
        }

        /// <summary>
        /// Ignored while already tilting, moving or rotating; the pivot is fixed here for the whole
        /// tilt.
        /// </summary>
        public void ChangeView()
        {
            if (ChangeViewBegin || moving || rotating)
            {
                return;
            }
            intersect = constrain.GetScreenIntesect(cam.UnityCamera.transform);
            ChangeViewBegin = true;
        }

        /// <summary>
        /// Calls add up, so two calls of 45 during one rotation give 90° total.
        /// </summary>
        public void RotateCam(float value)
        {
            if (ChangeViewBegin || moving)
            {
                return;
            }
            needRotateValue += value;
            rotating = true;
        }

        /// <summary>
        /// previous minus current ground point moves the camera opposite to the finger, so the
        /// ground appears to follow it. Dragging further out while the look-at point is outside the
        /// rectangle is damped by (1 - distance outside / 10)²: 5 units out gives 0.25, and 10 or
        /// more gives 0. Dragging back inward is not damped.
        /// </summary>
        public void CamMove(Vector3 previous, Vector3 current)
        {
            if (!ChangeViewBegin && !rotating)
            {
                Vector3 previousPoint = constrain.GetScreenIntesect(previous);
                Vector3 currentPoint = constrain.GetScreenIntesect(current);
                Vector2 drag = new Vector2(previousPoint.x - currentPoint.x, previousPoint.z - currentPoint.z);
                Vector3 cameraLookAt = GetCameraLookAt();
                float dampX = 1f;
                float dampZ = 1f;
                if (cameraLookAt.x >= constrain.cameraBaseBound.xMin || drag.x >= 0f)
                {
                    if (cameraLookAt.x > constrain.cameraBaseBound.xMax && drag.x > 0f)
                    {
                        dampX = Mathf.Max(1f - (cameraLookAt.x - constrain.cameraBaseBound.xMax) / CameraEdge, 0f);
                    }
                }
                else
                {
                    dampX = Mathf.Max(1f - (constrain.cameraBaseBound.xMin - cameraLookAt.x) / CameraEdge, 0f);
                }
                if (cameraLookAt.z >= constrain.cameraBaseBound.yMin || drag.y >= 0f)
                {
                    if (cameraLookAt.z > constrain.cameraBaseBound.yMax && drag.y > 0f)
                    {
                        dampZ = Mathf.Max(1f - (cameraLookAt.z - constrain.cameraBaseBound.yMax) / CameraEdge, 0f);
                    }
                }
                else
                {
                    dampZ = Mathf.Max(1f - (constrain.cameraBaseBound.yMin - cameraLookAt.z) / CameraEdge, 0f);
                }
                dampX = Mathf.Pow(dampX, 2f);
                dampZ = Mathf.Pow(dampZ, 2f);
                targetPos = cam.Position + new Vector3(drag.x * dampX, 0f, drag.y * dampZ) * moveSpeed;
                float distance = (targetPos - cam.Position).magnitude;
                // This speed is recomputed each frame in LateUpdate from the distance remaining.
                AutoMoveSpeed = Mathf.Max(distance * CameraFollowSpeedRate, CameraMinFollowSpeed);
                moving = true;
            }
        }

        /// <summary>
        /// Passes the look-at point through MathUtil.ConstrainValue against the rectangle's edges,
        /// then places the camera back along its unchanged forward at the original distance.
        /// </summary>
        private void ConstrainLookAt()
        {
            Vector3 cameraLookAt = GetCameraLookAt();
            float distance = Vector3.Distance(cam.Position, cameraLookAt);
            cameraLookAt.x = MathUtil.ConstrainValue(constrain.cameraBaseBound.xMin, cameraLookAt.x, constrain.cameraBaseBound.xMax);
            cameraLookAt.z = MathUtil.ConstrainValue(constrain.cameraBaseBound.yMin, cameraLookAt.z, constrain.cameraBaseBound.yMax);
            cam.UnityCamera.transform.position = cameraLookAt - (cam.UnityCamera.transform.forward * distance);
        }

        /// <summary>
        /// Makes the next CamLookScale start a fresh pinch with a new baseline.
        /// </summary>
        public void PrepareLookScale()
        {
            pinchInitDistance = 0f;
        }

        /// <summary>
        /// The first call of a pinch sets both baseline and smoothed distance to the current value,
        /// so the zoom starts without a jump.
        /// </summary>
        public void CamLookScale(float distance)
        {
            if (ChangeViewBegin || moving)
            {
                return;
            }
            pinchDistance = distance;
            if (pinchInitDistance == 0f)
            {
                interPinchDistance = pinchDistance;
                pinchInitDistance = pinchDistance;
            }
        }

        /// <summary>
        /// LerpIn eases to the approach pose, then goes to Pause under manual control or else
        /// starts orbiting. After one full turn, LerpOut eases back, restores the saved pose and
        /// fires the callback once.
        /// </summary>
        private void SurroundingUpdate()
        {
            switch (surroundState)
            {
                case SurroundState.LerpIn:
                    {
                        if (LerpCameraUpdate(true))
                        {
                            if (manualSurroundControl)
                            {
                                surroundState = SurroundState.Pause;
                                break;
                            }
                            else
                            {
                                DoSurrounding();
                                break;
                            }
                        }
                        break;
                    }
                case SurroundState.Surrounding:
                    {
                        // 60°/s on frame time, so a full 360° orbit takes about 6 seconds.
                        float angleStep = Time.deltaTime * SurroundSpeed;
                        cam.UnityCamera.transform.RotateAround(surroundingCenterPosition, Vector3.up, angleStep);
                        if ((surroundAngle += angleStep) >= MaxSurroundAngle)
                        {
                            LerpOut();
                        }
                        break;
                    }
                case SurroundState.LerpOut:
                    {
                        if (LerpCameraUpdate(false))
                        {
                            surroundState = SurroundState.NotSurrounding;
                            // Sets the saved pose exactly, rather than leaving the final lerp
                            // value.
                            cam.Position = surroundingRecoverPosition;
                            cam.Rotation = surroundingRecoverRotation;
                            if (playSurroundCallback != null)
                            {
                                playSurroundCallback();
                                playSurroundCallback = null;
                            }
                        }
                        break;
                    }
                case SurroundState.Pause:
                    {
                        break;
                    }
                default:
                    {
                        Logger.LogWarning("Unexpected SurroundingUpdate() invoke for unknown surrounding state.");
                        break;
                    }
            }
        }

        /// <summary>
        /// The callback is stored after LerpIn, but it is read only when LerpOut completes, so the
        /// order does not matter.
        /// </summary>
        public void PlaySurroundingEffect(Vector3 surroundPosition, Action callback = null)
        {
            LerpIn(surroundPosition, false);
            playSurroundCallback = callback;
        }

        public void LerpIn(Vector3 surroundPosition, bool manuallyNext)
        {
            this.manualSurroundControl = manuallyNext;

            this.surroundingRecoverPosition = cam.Position;
            this.surroundingRecoverRotation = cam.Rotation;
            // The approach point is 15 units from the center on the camera's side, then raised 2.
            // A camera at (0,30,-30) with center (0,0,0) gives (0,12.6,-10.6), and the orbit
            // center becomes (0,12.6,0). The rotation aims from the original camera position
            // toward the center.
            this.surroundLerpInPosition = (cam.Position - surroundPosition).normalized * SurroundLookAtRadius + surroundPosition + new Vector3(0f, SurroundYOffset, 0f);
            this.surroundLerpInRotation = Quaternion.LookRotation((surroundPosition - cam.Position).normalized);
            this.surroundingCenterPosition = new Vector3(surroundPosition.x, surroundLerpInPosition.y, surroundPosition.z);
            // When the camera is already at the approach point, the lerp is skipped.
            if (surroundLerpInPosition != cam.Position)
            {
                DoSurroundingLerpIn();
            }
            else if (!manualSurroundControl)
            {
                DoSurrounding();
            }
            else
            {
                this.surroundState = SurroundState.Pause;
            }
        }

        private void DoSurroundingLerpIn()
        {
            this.surroundStartTime = Time.time;
            // The duration is 0.04 seconds per unit of distance, so 25 units takes 1 second.
            this.surroundTotalTime = Vector3.Distance(this.surroundLerpInPosition, cam.Position) * ReSurroundLerpInSpeed;
            this.surroundState = SurroundState.LerpIn;
        }
        private void DoSurrounding()
        {
            this.surroundState = SurroundState.Surrounding;
            this.surroundAngle = 0f;
        }

        public void LerpOut()
        {
            this.surroundState = SurroundState.LerpOut;
            // Timed over the distance between the approach point and the saved pose; the clock
            // restarts here.
            this.surroundTotalTime = Vector3.Distance(this.surroundLerpInPosition, this.surroundingRecoverPosition) * ReSurroundLerpOutSpeed;
            this.surroundStartTime = Time.time;
        }

        private bool LerpCameraUpdate(bool forward)
        {
            // Elapsed time over total is clamped to 0..1 and then eased. The method returns true
            // on the frame the curve reaches 1.
            float progress = Mathf.Clamp01((Time.time - this.surroundStartTime) / this.surroundTotalTime);
            if (forward)
            {
                progress = LerpInCurve(progress);
                cam.Position = Vector3.Lerp(this.surroundingRecoverPosition, this.surroundLerpInPosition, progress);
                // Rotation is left untouched when both rotations are equal.
                if (surroundingRecoverRotation != surroundLerpInRotation)
                {
                    cam.Rotation = Quaternion.Lerp(this.surroundingRecoverRotation, this.surroundLerpInRotation, progress);
                }
            }
            else
            {
                progress = LerpOutCurve(progress);
                cam.Position = Vector3.Lerp(this.surroundLerpInPosition, this.surroundingRecoverPosition, progress);
                if (surroundingRecoverRotation != surroundLerpInRotation)
                {
                    cam.Rotation = Quaternion.Lerp(this.surroundLerpInRotation, this.surroundingRecoverRotation, progress);
                }
            }
            return progress >= 1f;
        }

        /// <summary>
        /// While the base class lerps, this state makes LateUpdate hand control to base.LateUpdate.
        /// </summary>
        protected override void OnStartLerp()
        {
            this.surroundState = SurroundState.CustomLerp;
        }

        protected override void OnStopLerp()
        {
            this.surroundState = SurroundState.NotSurrounding;
        }

        /// <summary>
        /// Orbits without end until another call changes the state; the sign of speed sets the
        /// direction in degrees per second.
        /// </summary>
        public void CustomRotateAround(Vector3 target, float speed)
        {
            this.customRotateSpeed = speed;
            this.customRotateTarget = target;
            this.surroundState = SurroundState.CustomRotate;
        }

        private void CustomRotateUpdate()
        {
            float angle = Time.deltaTime * customRotateSpeed;
            cam.UnityCamera.transform.RotateAround(customRotateTarget, Vector3.up, angle);
        }

        /// <summary>
        /// true saves the current pose for StopCrusade; false restores the previously saved pose
        /// before lerping. Requires the active game state to be a BuildingState with the anchor
        /// children.
        /// </summary>
        public void StartCrusade(bool rememberStartPoint, bool immediately = false)
        {
            if (rememberStartPoint)
            {
                crusadeOriPosition = cam.Position;
                crusadeOriRotation = cam.Rotation;
            }
            else
            {
                cam.Position = crusadeOriPosition;
                cam.Rotation = crusadeOriRotation;
            }
            BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
            Transform startSpot = buildingState.other.FindChild(CrusadeStartSpotPath);
            Transform surroundAnchor = buildingState.other.FindChild(CrusadeSurroundAnchorPath);
            crusadeSurroundAnchorPosition = surroundAnchor.position;
            surroundState = SurroundState.CrusadeLerpIn;
            // LinearLerpTo gets 0.01 when immediately is set and 1 otherwise. Its callback starts
            // the slow orbit and enters the first crusade boat, adding a CrusadeBoatController if
            // it has none.
            LinearLerpTo(startSpot.position, startSpot.rotation, immediately ? 0.01f : 1f, () =>
            {
                surroundState = SurroundState.CrusadeSurround;
                Transform crusadeBoatB = buildingState.other.FindChild(CrusadeBoat);
                XDataCrusadeBoatController[] crusadeBoats = crusadeBoatB.GetComponentsInChildren<XDataCrusadeBoatController>(true);
                XDataCrusadeBoatController crusadeBoat = crusadeBoats.Length > 0 ? crusadeBoats[0] : null;
                if (crusadeBoat != null)
                {
                    CrusadeBoatController crusadeController = crusadeBoat.GetComponent<CrusadeBoatController>();
                    if (crusadeController == null)
                    {
                        crusadeController = crusadeBoat.gameObject.AddComponent<CrusadeBoatController>();
                    }
                    crusadeController.DoEnter();
                }
                else
                {
                    Logger.LogError("Failed to get crusade boat under main camera.");
                }
            });
        }

        /// <summary>
        /// Lerps back to the pose StartCrusade saved; surround handling resumes only once the
        /// callback runs.
        /// </summary>
        public void StopCrusade()
        {
            LinearLerpTo(crusadeOriPosition, crusadeOriRotation, 1f, () =>
            {
                surroundState = SurroundState.NotSurrounding;
            });
        }

        private void CrusadeLerpInUpdate()
        {

        }

        private void CrusadeLerpOutUpdate()
        {

        }

        private const string CrusadeStartSpotPath = "CrusadeAnchors/StartSpot";
        private const string CrusadeSurroundAnchorPath = "CrusadeAnchors/SurroundAnchor";
        private const string CrusadeBoat = "CrusadeBoatController";

        private void CrusadeSurroundUpdate()
        {
            // -3°/s turns the camera slowly in the opposite direction to the surround orbit.
            cam.UnityCamera.transform.RotateAround(crusadeSurroundAnchorPosition, Vector3.up, Time.deltaTime * CrusadeSurroundSpeed);
        }

        #region constants

        /// <summary>
        /// Width beyond the rectangle over which drag damping falls from 1 to 0.
        /// </summary>
        private const float CameraEdge = 10.0f;
		private const float CameraDampingRatio = 7.0f;
		private const float CameraFollowSpeedRate = 15.0f;
		private const float CameraMinFollowSpeed = 0.5f;
		private const float CameraMinRotateSpeed = 10.0f;
        /// <summary>
        /// Fraction of zoom removed per unit of overshoot below the minimum height: a quarter, so 4
        /// units stops it.
        /// </summary>
        private const float RecameraLowEdgeY = 1.0f / 4.0f;
        /// <summary>
        /// About 1/12 per unit above the maximum height, so 12 units stops it.
        /// </summary>
        private const float RecameraHighEdgeY = 0.083333f;
        private const float CameraPinchSpeed = 0.003f;
        private const float MinPinchBackSpeedRatio = 6.0f;
		private const float MaxPinchBackSpeedRatio = 15.0f;
		private const float MinAbsPinchBackSpeed = 0.5f;
		/// <summary>
		/// Negative, so AutoMoveUpdate with away = true moves backward along the view.
		/// </summary>
		private const float MoveAwaySpeed = -100.0f;
		private const float MoveInDuration = 1.0f;

        /// <summary>
        /// Seconds of lerp per unit of distance.
        /// </summary>
        private const float ReSurroundLerpInSpeed = 0.04f;
        private const float ReSurroundLerpOutSpeed = 0.04f;

        /// <summary>
        /// Height added to the approach point and orbit center, with a 15-unit orbit radius.
        /// </summary>
        private const float SurroundYOffset = 2f;
        private const float SurroundLookAtRadius = 15f;
        private const float SurroundSpeed = 60f;
        private const float MaxSurroundAngle = 360f;

        private const float CrusadeSurroundSpeed = -3f;

        #endregion constants
    }
}
