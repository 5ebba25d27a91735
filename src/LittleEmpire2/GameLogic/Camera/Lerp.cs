/*
 * A timed interpolation of a Transform's pose. Lerp holds optional position, rotation and
 * field-of-view curves; each Update turns elapsed frame time into progress in [0, 1], samples each
 * curve and writes the results to the target, and returns true at progress 1. The finish callback
 * is separate and fires only through Execute, at most once per Start. The curve classes map
 * progress to straight lines, an optional ease-in, a quadratic Bezier, or a rotation that turns
 * toward a tracked transform.
 */
using System;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    public class Lerp
    {
        private Transform lerpTarget;
        private float duration;

        private Action finishedCallback;
        private UpdateCallback updateCallback;

        private float elapsedTime;

        private IPositionLerp positionLerp;
        private IRotationLerp rotationLerp;
        private IFOVLerp fovLerp;

        public delegate void UpdateCallback(float process);

        public Lerp()
        {
        }

        /// <summary>
        /// Resets elapsed time so a Lerp can be restarted. duration must be positive, because
        /// Update divides by it.
        /// </summary>
        public void Start(Transform lerpTarget, float duration,
            IPositionLerp positionLerp, IRotationLerp rotationLerp, IFOVLerp fovLerp,
            Action finishedCallback, UpdateCallback updateCallback = null)
        {
            this.lerpTarget = lerpTarget;
            this.duration = duration;

            this.positionLerp = positionLerp;
            this.rotationLerp = rotationLerp;
            this.fovLerp = fovLerp;

            this.finishedCallback = finishedCallback;
            this.updateCallback = updateCallback;

            elapsedTime = 0;
        }

        public bool Update()
        {
            // Time.deltaTime is scaled time, so progress stalls while the time scale is zero.
            elapsedTime += Time.deltaTime;
            // The frame on which time is up applies progress 1, so the pose ends on the exact
            // target and the update callback sees 1.
            float progress = Mathf.Clamp01(elapsedTime / duration);

            // With a null target the curves are skipped, but the update callback and completion
            // still run.
            if (lerpTarget != null)
            {
                if (positionLerp != null)
                {
                    lerpTarget.position = positionLerp.GetPosition(progress);
                }

                if (rotationLerp != null)
                {
                    lerpTarget.rotation = rotationLerp.GetRotation(progress);
                }

                if (fovLerp != null)
                {
                    // Field of view applies only when the target carries a Camera component.
                    UnityEngine.Camera cam = lerpTarget.GetComponent<UnityEngine.Camera>();
                    if (cam != null)
                    {
                        cam.fieldOfView = fovLerp.GetFOV(progress);
                    }
                }
            }

            if (updateCallback != null)
            {
                updateCallback(progress);
            }

            if (progress >= 1)
            {
                return true;
            }

            return false;
        }

        public void Execute()
        {
            if (finishedCallback != null)
            {
                finishedCallback();
                finishedCallback = null;
            }
        }
    }

    public class LinearFOVLerp : IFOVLerp
    {
        private float startFOV;
        private float targetFOV;

        public LinearFOVLerp(float start, float target)
        {
            startFOV = start;
            targetFOV = target;
        }

        public float GetFOV(float progress)
        {
            return Mathf.Lerp(startFOV, targetFOV, progress);
        }
    }

    public class LinearPositionLerp : IPositionLerp
    {
        private Vector3 startPosition;
        private Vector3 targetPosition;
        private bool accelerate;

        public LinearPositionLerp(Vector3 startPosition, Vector3 targetPosition, bool accelerate = false)
        {
            this.startPosition = startPosition;
            this.targetPosition = targetPosition;
            this.accelerate = accelerate;
        }

        public Vector3 GetPosition(float progress)
        {
            if (accelerate)
            {
                // Squaring eases in: at half time the position has covered a quarter of the way.
                progress *= progress;
            }
            return Vector3.Lerp(startPosition, targetPosition, progress);
        }
    }

    public class LinearRotationLerp : IRotationLerp
    {
        private Quaternion startRotation;
        private Quaternion targetRotation;

        public LinearRotationLerp(Quaternion startRotation, Quaternion targetRotation)
        {
            this.startRotation = startRotation;
            this.targetRotation = targetRotation;
        }

        public Quaternion GetRotation(float progress)
        {
            return Quaternion.Lerp(startRotation, targetRotation, progress);
        }
    }

    public class BezierPositionLerp : IPositionLerp
    {
        private Vector3 startPosition;
        private Vector3 targetPosition;
        private Vector3 controlPoint;

        public BezierPositionLerp(Vector3 startPosition, Vector3 targetPosition, Vector3 controlPoint)
        {
            this.startPosition = startPosition;
            this.targetPosition = targetPosition;
            this.controlPoint = controlPoint;
        }

        /// <summary>
        /// Blends the two edge segments and then blends the results. At t 0.5 the point is
        /// 0.25·start + 0.5·control + 0.25·target, so the curve bends toward controlPoint without
        /// reaching it.
        /// </summary>
        public Vector3 GetPosition(float t)
        {
            Vector3 p0p1 = startPosition * (1 - t) + controlPoint * t;
            Vector3 p1p2 = controlPoint * (1 - t) + targetPosition * t;
            Vector3 p = p0p1 * (1 - t) + p1p2 * t;
            return p;
        }
    }

    public class FocusRotationLerp : IRotationLerp
    {
        private Quaternion startRotation;
        private Transform sourceTarget;
        private Transform faceTarget;

        public FocusRotationLerp(Quaternion startRotation, Transform sourceTarget, Transform faceTarget)
        {
            this.startRotation = startRotation;
            this.sourceTarget = sourceTarget;
            this.faceTarget = faceTarget;
        }

        public Quaternion GetRotation(float progress)
        {
            // The goal is recomputed on every call from both transforms' current positions, so it
            // tracks moving objects. Doubling progress, which Quaternion.Lerp clamps, completes
            // the turn at half time and then holds facing the target.
            return Quaternion.Lerp(startRotation, Quaternion.LookRotation(faceTarget.position - sourceTarget.position), progress * 2f);
        }
    }
}
