/*
 * Drives a camera that orbits the world origin about the X axis between ten island stations, and
 * can fly into a chapter view and back out. Active captures or restores a base pose, rotates to
 * the starting station, and may begin with a zoom-in from 2000 units back. After that, LateUpdate
 * runs the per-frame state machine held in State. MoveForward, MoveBack and MoveDelta change
 * surroundAngle, the total rotation applied since the base pose. A roll ends by snapping onto
 * stationAngles[toIndex] and publishing that index to AdventureChapterState. PushToChapter and
 * PopFromChapter blend position, rotation and field of view between the restore pose and a chapter
 * pose over half a second.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    public class AdventureChapterCameraAI : CameraAI
    {
        /// <summary>
        /// The zoom-in starts MoveInSpeed * MoveInDuration = 2000 units behind the station pose and
        /// closes at 2000 units per second, so it lasts about one second.
        /// </summary>
        private const float MoveInSpeed = 2000.0f;
        private const float MoveInDuration = 1.0f;

        /// <summary>
        /// Roll speed in degrees per second of game clock time between stations.
        /// </summary>
        private const float AdjustSpeed = 70.0f;
        /// <summary>
        /// Degrees of orbit per unit of drag in MoveDelta: a drag of 100 turns the camera 3
        /// degrees.
        /// </summary>
        private const float MoveSpeed = 3.0f / 100.0f;
        /// <summary>
        /// Degrees short of the target at which a roll counts as arrived; the remainder is applied
        /// in one final step.
        /// </summary>
        private const float Epsilon = 7.0f / 6.0f;
        private const float DurationToChapter = 0.5f; // seconds

        public enum CameraState
        {
            Idle,
            Rolling,
            ZoomingIn,
            ZoomingOut,
            EnteringChapter,
            InChapter,
            ExitingChapter,
            Lerp,
        }
        public CameraState State { get; private set; }
        /// <summary>
        /// True from the start of a chapter push until its pop has finished.
        /// </summary>
        public bool DuringChapter
        {
            get
            {
                return State == CameraState.EnteringChapter
                    || State == CameraState.InChapter
                    || State == CameraState.ExitingChapter;
            }
        }

        /// <summary>
        /// Station the camera last settled on. It only changes when a roll arrives, so repeated
        /// MoveForward calls mid-roll keep targeting the same next station.
        /// </summary>
        private int fromIndex;
        private int toIndex;
        /// <summary>
        /// Roll sign: +1 forward, -1 back, 0 once arrived.
        /// </summary>
        private float direction = 0.0f;
        /// <summary>
        /// Total degrees the camera has been rotated about the X axis through the origin since the
        /// base pose; stationAngles are compared against it.
        /// </summary>
        private float surroundAngle = 0.0f;
        private Vector3 movingDestPosition;

        /// <summary>
        /// Base pose captured on the first activation; every station pose is this pose rotated by a
        /// station angle.
        /// </summary>
        private Vector3 initCamPosition;
        private Quaternion initCamRotation;
        private float initCameraField;
        /// <summary>
        /// Pose a chapter transition starts from and returns to; a zero position means it has not
        /// been set yet.
        /// </summary>
        private Vector3 restorePosition;
        private Quaternion restoreRotation;
        private float restoreCameraField;
        private Vector3 chapterPosition;
        private Quaternion chapterRotation;
        private float chapterCameraField;

        private Action chapterEnterFinishCallback;
        private Action chapterPopFinishCallback;
        private Action movingFinishCallback;

        private List<float> stationAngles = new List<float>();
        /// <summary>
        /// Per-station angle increments; InitIslandStations turns them into cumulative angles.
        /// </summary>
        private readonly float[] IslandAngles = new float[]
        {
            0.0f, 31.0f, 29.0f, 35.0f, 22.0f, 36.0f, 42.0f, 25.0f, 37.0f, 12.0f
        };

        private float chapterAnimStartTime;

        public AdventureChapterCameraAI(GameCamera cam)
            : base(CameraAIID.AdventureChapter, cam)
        {
            InitIslandStations();
            fromIndex = 0;
        }

        public override void Active(CameraAIParam param)
        {
            base.Active(param);
            // A zero position marks the base pose as not captured, so the first activation records
            // the current camera and later ones reset the camera to it before rotating.
            if (initCamPosition == Vector3.zero)
            {
                initCamPosition = cam.UnityCamera.transform.position;
                initCamRotation = cam.UnityCamera.transform.rotation;
                initCameraField = cam.UnityCamera.fieldOfView;
            }
            else
            {
                cam.UnityCamera.transform.position = initCamPosition;
                cam.UnityCamera.transform.rotation = initCamRotation;
            }
            State = CameraState.Rolling;

            // Extract start index from param
            var chapterParam = param as AdventureChapterCameraParam;
            bool needZoomIn = chapterParam != null ? chapterParam.PlayEnterAnimation : true;
            bool inChapter = chapterParam != null ? chapterParam.InChapter : false;
            // Without an island index, toIndex keeps its value from the previous activation (0 the
            // first time).
            var initIslandIndex = chapterParam != null ? chapterParam.InitIslandIndex : null;
            if (initIslandIndex != null)
            {
                toIndex = initIslandIndex.Value;
            }
            Logger.LogCyan("toIndex: " + toIndex);
            fromIndex = toIndex;
            // The camera now sits at the base pose, so surroundAngle is zeroed and
            // SetCameraToIsland rotates by the full station angle.
            surroundAngle = 0.0f;
            SetCameraToIsland(toIndex);

            // When neither zoom-in nor chapter is requested, State stays Rolling with fromIndex
            // equal to toIndex, so the next LateUpdate arrives at once and publishes the index.
            if (needZoomIn)
            {
                State = CameraState.ZoomingIn;
                movingDestPosition = cam.UnityCamera.transform.position;
                // Pull the camera back along its view direction; ZoomingIn then drives it forward
                // to movingDestPosition.
                cam.UnityCamera.transform.position = movingDestPosition + cam.UnityCamera.transform.forward * -MoveInSpeed * MoveInDuration;
            }
            else if (inChapter)
            {
                State = CameraState.Idle;
            }
        }

        public override void DeActive()
        {
            base.DeActive();
            State = CameraState.Idle;
        }

        public void SetCameraToIsland(int index)
        {
            // Only the upper end is clamped: an index past the last station lands on the last one,
            // while a negative index throws from the list.
            toIndex = fromIndex = Mathf.Min(index, stationAngles.Count - 1);
            // Rotating by the difference from the current orbit angle makes the call correct from
            // any station.
            float angle = stationAngles[toIndex] - surroundAngle;
            surroundAngle = stationAngles[toIndex];
            cam.UnityCamera.transform.RotateAround(Vector3.zero, Vector3.right, angle);
            // Only the first station pose becomes the restore pose; later calls leave an existing
            // one in place.
            if (restorePosition == Vector3.zero)
            {
                Logger.LogCyan("Restore position: " + cam.UnityCamera.transform.position);
                restorePosition = cam.UnityCamera.transform.position;
                restoreRotation = cam.UnityCamera.transform.rotation;
                restoreCameraField = cam.UnityCamera.fieldOfView;
            }
        }

        // Used after returned from other state, set the restore position
        public void SetCameraRestoreIsland(int index)
        {
            // Builds the restore pose for the given station from the base pose, then puts the
            // camera back where it was, so only the stored pose and surroundAngle change; the
            // index is not clamped here.
            var pos = cam.UnityCamera.transform.position;
            var rot = cam.UnityCamera.transform.rotation;
            fromIndex = toIndex = index;
            cam.UnityCamera.transform.position = initCamPosition;
            cam.UnityCamera.transform.rotation = initCamRotation;
            cam.UnityCamera.transform.RotateAround(Vector3.zero, Vector3.right, surroundAngle = stationAngles[index]);
            restorePosition = cam.UnityCamera.transform.position;
            restoreRotation = cam.UnityCamera.transform.rotation;
            restoreCameraField = initCameraField;
            cam.UnityCamera.transform.position = pos;
            cam.UnityCamera.transform.rotation = rot;
        }

        private bool IsCloseEnough(float surroundAngle)
        {
            // Arrived once the angle travelled from the from-station reaches the gap to the target
            // less Epsilon: from station 0 (0) to 1 (31) this holds at 29.83 degrees or more. With
            // equal indices the right side is negative, so it holds at once.
            return Mathf.Abs(surroundAngle - stationAngles[fromIndex]) >=
                Mathf.Abs(stationAngles[toIndex] - stationAngles[fromIndex]) - Epsilon;
        }

        public void MoveAway()
        {
            // Backs the camera away each frame; this class has no state that ends it.
            State = CameraState.ZoomingOut;
        }

        public override void LateUpdate()
        {
            float angle;
            switch (State)
            {
                case CameraState.ZoomingIn:
                    cam.UnityCamera.transform.position += cam.UnityCamera.transform.forward * MoveInSpeed * App.Clock.DeltaTimeSec;
                    Vector3 currentPos = cam.UnityCamera.transform.position;
                    // Done when the camera is no farther from the origin than the destination; it
                    // is then snapped onto it.
                    if (currentPos.sqrMagnitude <= movingDestPosition.sqrMagnitude)
                    {
                        State = CameraState.Rolling;
                        cam.UnityCamera.transform.position = movingDestPosition;
                    }
                    break;
                case CameraState.ZoomingOut:
                    cam.UnityCamera.transform.position -= cam.UnityCamera.transform.forward * MoveInSpeed * App.Clock.DeltaTimeSec;
                    break;
                case CameraState.Rolling:
                    angle = AdjustSpeed * App.Clock.DeltaTimeSec * direction;
                    surroundAngle += angle;
                    if (IsCloseEnough(surroundAngle))
                    {
                        // Replace this frame's step with what remains from the previous angle to
                        // the station, so the camera lands exactly: at 29 degrees with a 1.4 step
                        // toward 31, the step becomes 2.
                        angle = stationAngles[toIndex] - (surroundAngle - angle);
                        surroundAngle = stationAngles[toIndex];
                        direction = 0.0f;

                        var state = App.Game.GameStateMgr.ActiveState as GameState.AdventureChapterState;
                        // Normal mode, or no adventure chapter state being active, records the
                        // normal island index; any other mode records the elite one.
                        if (state == null || state.Mode == GameState.AdventureChapterState.AdventureMode.Normal)
                        {
                            GameState.AdventureChapterState.CurrentIslandIndex = fromIndex = toIndex;
                        }
                        else
                        {
                            GameState.AdventureChapterState.CurrentEliteIslandIndex = fromIndex = toIndex;
                        }
                        State = CameraState.Idle;
                        // The callback is cleared before it runs so it fires once per move.
                        if (movingFinishCallback != null)
                        {
                            var callback = movingFinishCallback;
                            movingFinishCallback = null;
                            callback();
                        }
                    }
                    cam.UnityCamera.transform.RotateAround(Vector3.zero, Vector3.right, angle);
                    break;
                case CameraState.EnteringChapter:
                    UpdateForEnterChapter();
                    break;
                case CameraState.ExitingChapter:
                    UpdateForExitChapter();
                    break;
                case CameraState.Lerp:
                    // Lerp is driven by the base class and is entered and left through OnStartLerp
                    // and OnStopLerp.
                    base.LateUpdate();
                    break;

            }
        }

        private void UpdateForEnterChapter()
        {
            // Progress is measured with Time.time from the push and clamped to 1; for example,
            // 0.25 s in gives 0.5.
            float progress = Mathf.Min((Time.time - chapterAnimStartTime) / DurationToChapter, 1.0f);
            cam.UnityCamera.transform.position = Vector3.Lerp(restorePosition, chapterPosition, progress);
            cam.UnityCamera.transform.rotation = Quaternion.Lerp(restoreRotation, chapterRotation, progress);
            cam.UnityCamera.fieldOfView = Mathf.Lerp(restoreCameraField, chapterCameraField, progress);
            if (progress >= 1.0f)
            {
                // State is InChapter before the callback runs, so the callback may pop straight
                // away.
                State = CameraState.InChapter;
                if (chapterEnterFinishCallback != null)
                {
                    chapterEnterFinishCallback();
                    chapterEnterFinishCallback = null;
                }
            }
        }

        private void UpdateForExitChapter()
        {
            // Mirror of entering: blends from the chapter pose back to the restore pose.
            float progress = Mathf.Min((Time.time - chapterAnimStartTime) / DurationToChapter, 1.0f);
            cam.UnityCamera.transform.position = Vector3.Lerp(chapterPosition, restorePosition, progress);
            cam.UnityCamera.transform.rotation = Quaternion.Lerp(chapterRotation, restoreRotation, progress);
            cam.UnityCamera.fieldOfView = Mathf.Lerp(chapterCameraField, restoreCameraField, progress);
            if (progress >= 1.0f)
            {
                State = CameraState.Idle;
                if (chapterPopFinishCallback != null)
                {
                    chapterPopFinishCallback();
                    chapterPopFinishCallback = null;
                }
            }
        }

        // Move to next island station
        public void MoveForward(Action finishCallback = null)
        {
            // Ignored during zoom-in or at the last station; the callback then runs at once, so
            // callers are never left waiting.
            if(State != CameraState.ZoomingIn && fromIndex < stationAngles.Count - 1)
            {
                movingFinishCallback = finishCallback;
                toIndex = fromIndex + 1;
                direction = 1.0f;
                State = CameraState.Rolling;
            }
            else if (finishCallback != null)
            {
                finishCallback();
            }
        }

        // Move to prev island station
        public void MoveBack()
        {
            // This does not touch movingFinishCallback, so one left by MoveForward fires when this
            // roll arrives.
            if (State != CameraState.ZoomingIn && fromIndex > 0)
            {
                toIndex = fromIndex - 1;
                direction = -1.0f;
                State = CameraState.Rolling;
            }
        }

        public void MoveDelta(float deltaY)
        {
            if (State != CameraState.ZoomingIn)
            {
                // Dragging changes the orbit angle without changing State or the station indices.
                float angle = -deltaY * MoveSpeed;
                surroundAngle += angle;
                // Clamp to the first and last stations (0 and 269 degrees), shrinking the step to
                // exactly what reaches the bound.
                if (surroundAngle < stationAngles[0])
                {
                    angle = stationAngles[0] - (surroundAngle - angle);
                    surroundAngle = stationAngles[0];
                }
                else if (surroundAngle > stationAngles[stationAngles.Count - 1])
                {
                    angle = stationAngles[stationAngles.Count - 1] - (surroundAngle - angle);
                    surroundAngle = stationAngles[stationAngles.Count - 1];
                }
                if (cam.UnityCamera != null)
                {
                    cam.UnityCamera.transform.RotateAround(Vector3.zero, Vector3.right, angle);
                }
            }
        }

        public void PushToChapter(Vector3 position, Quaternion rotation, float field, 
            bool animating, Action finishCallback)
        {
            chapterPosition = position;
            chapterRotation = rotation;
            chapterCameraField = field;
            // Accepted from Idle when animating; without animation it is accepted in any state.
            if (State == CameraState.Idle || !animating)
            {
                chapterEnterFinishCallback = finishCallback;
                if (!animating)
                {
                    cam.UnityCamera.transform.position = chapterPosition;
                    cam.UnityCamera.transform.rotation = chapterRotation;
                    cam.UnityCamera.fieldOfView = chapterCameraField;
                    State = CameraState.InChapter;
                    // finishCallback must be non-null on this path, since it is called without a
                    // check.
                    chapterEnterFinishCallback();
                }
                else
                {
                    // The current pose becomes the restore pose, so PopFromChapter returns exactly
                    // here.
                    restorePosition = cam.UnityCamera.transform.position;
                    restoreRotation = cam.UnityCamera.transform.rotation;
                    restoreCameraField = cam.UnityCamera.fieldOfView;
                    chapterAnimStartTime = Time.time;
                    State = CameraState.EnteringChapter;
                }
            }
            else
            {
                Logger.LogWarning("Cannot PushToChapter in camera state: " + System.Enum.GetName(typeof(CameraState), State));
            }
        }

        public void PopFromChapter(Action finishCallback)
        {
            // Only allowed from InChapter; otherwise it warns and finishCallback is never called.
            if(State == CameraState.InChapter)
            {
                chapterPopFinishCallback = finishCallback;
                chapterAnimStartTime = Time.time;
                State = CameraState.ExitingChapter;
            }
            else
            {
                Logger.LogWarning("Cannot PopFromChapter in camera state: " + System.Enum.GetName(typeof(CameraState), State));
            }
        }
        protected override void OnStartLerp()
        {
            State = CameraState.Lerp;
        }
        protected override void OnStopLerp()
        {
            // Ending a lerp always lands in Idle, whatever state came before it.
            State = CameraState.Idle;
        }

        private void InitIslandStations()
        {
            // Cumulative sum of IslandAngles: 0, 31, 60, 95, 117, 153, 195, 220, 257, 269.
            float angle = 0.0f;
            foreach(float offset in IslandAngles)
            {
                stationAngles.Add(angle += offset);
            }
        }
    }
}
