/*
 * Base for camera behaviours bound to one GameCamera and an id. Subclasses override Active,
 * DeActive, LateUpdate and Release, and may use the lerp helpers to move the camera object over
 * time. Each helper replaces the current Lerp with a new one and starts it. The base LateUpdate
 * advances that Lerp and, once it reports completion, StopLerp clears it and fires its finish
 * callback. OnStartLerp and OnStopLerp are hooks for subclasses.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    public abstract class CameraAI
    {
        protected int id;
        protected GameCamera cam;
        public CameraAI(int id, GameCamera gameCamera)
        {
            this.id = id;
            cam = gameCamera;
        }

        public int ID
        {
            get { return id; }
        }

        public GameCamera Camera
        {
            get { return cam; }
        }

        #region Lerp Moving

        /// <summary>
        /// At most one lerp is held; starting another drops the previous one without calling its
        /// callback.
        /// </summary>
        private Lerp lerp;

        #endregion

        public virtual void Release() { }

        /// <summary>
        /// Lerps advance only through this base implementation.
        /// </summary>
        public virtual void LateUpdate()
        {
            if (lerp != null && lerp.Update())
            {
                StopLerp(true);
            }
        }

        public virtual void Active(CameraAIParam param) { }

        public virtual void DeActive() { }

        public void LinearLerpTo(Vector3 position, Quaternion rotation, float duration, System.Action callback = null)
        {
            lerp = new Lerp();
            Transform t = cam.Go.transform;
            PrepareLerp(t, new LinearPositionLerp(t.position, position), new LinearRotationLerp(t.rotation, rotation), null, duration, callback, null);
        }

        public void BezierLerpTo(Vector3 position, Quaternion rotation, Vector3 controlPoint, float duration, System.Action callback)
        {
            lerp = new Lerp();
            Transform t = cam.Go.transform;
            PrepareLerp(t, new BezierPositionLerp(t.position, position, controlPoint), new LinearRotationLerp(t.rotation, rotation), null, duration, callback, null);
        }

        public void LerpTo(IPositionLerp positionLerp, IRotationLerp rotationLerp, float duration, System.Action finishedCallback, Lerp.UpdateCallback updateCallback = null)
        {
            lerp = new Lerp();
            Transform t = cam.Go.transform;
            PrepareLerp(t, positionLerp, rotationLerp, null, duration, finishedCallback, updateCallback);
        }

        public void LerpTo(IPositionLerp positionLerp, IRotationLerp rotationLerp, IFOVLerp fovLerp, float duration, System.Action finishedCallback, Lerp.UpdateCallback updateCallback = null)
        {
            lerp = new Lerp();
            Transform t = cam.Go.transform;
            PrepareLerp(t, positionLerp, rotationLerp, fovLerp, duration, finishedCallback, updateCallback);
        }

        private void PrepareLerp(Transform target, IPositionLerp positionLerp, IRotationLerp rotationLerp, IFOVLerp fovLerp, float duration, System.Action finishedCallback, Lerp.UpdateCallback updateCallback)
        {
            // A duration of zero or less logs an error instead of starting the lerp.
            if (duration > 0)
            {
                lerp.Start(target, duration, positionLerp, rotationLerp, fovLerp, finishedCallback, updateCallback);
                OnStartLerp();
            }
            else
            {
                Logger.LogError("CustomLerpTo: lerp duration shall not be zero.");
            }
        }

        /// <summary>
        /// The field is cleared before the callback runs, so a callback can start a new lerp that
        /// survives. OnStopLerp runs even when no lerp is active.
        /// </summary>
        public void StopLerp(bool invokeCallback)
        {
            OnStopLerp();
            if (lerp != null)
            {
                Lerp finished = lerp;
                lerp = null;
                if (invokeCallback)
                {
                    finished.Execute();
                }
            }
        }

        protected virtual void OnStartLerp() { }
        protected virtual void OnStopLerp() { }
    }
}
