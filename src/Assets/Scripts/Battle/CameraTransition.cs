/*
 * Moves a camera transform from its current pose to a target pose in three timed stages, after a
 * one-second wait. The stages are a straight move to phase0, a cubic Bezier sweep to a point
 * beside the target, and a straight move onto the target while the look-at point blends toward the
 * ground. The constructor derives every waypoint and direction once. The caller then passes the
 * same transform to Update each frame until it returns true. Time advances through GetMoveTime,
 * which WarriorTransition also uses.
 */
using System;
using System.Linq;
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Util;

namespace Assets.Scripts.Battle
{
    class CameraTransition
    {
        Vector3 start;  //start position
        Vector3 phase0;
        Vector3 phase1Control0;
        Vector3 phase1Control1;
        Vector3 phase1;
        Vector3 end;

        /// <summary>
        /// Point where the final view ray meets the plane y = 0; it is the last look-at target of
        /// stage 2.
        /// </summary>
        Vector3 lookAtEnd;

        Vector3 forwardStart;
        Vector3 forwardPhase0;
        /// <summary>
        /// Filled only at the end of stage 1 (rate above 0.99) with the ground point the camera
        /// faces; stage 2 starts its look-at blend from it.
        /// </summary>
        Vector3 lookAtPhase1;
        Vector3 forwardEnd;

        float duration0;
        float duration1;
        float duration2;

        /// <summary>
        /// -1 means waiting, 0 to 2 are the moving stages, and 3 means done.
        /// </summary>
        int phase;
        float t = 0.0f;

        public CameraTransition(Transform transform, float y, Vector3 phase0, Vector3 control0, Vector3 control1, Vector3 target, Vector3 targetForward)
        {
            //转入转出镜头始终正对0点
            float offsetZ = -control1.z; //通过+offsetZ让镜头始终正对0点
            // The starting pose is read here, so the transform must not move between construction
            // and the first Update.
            start = transform.position;
            this.phase0 = phase0;
            // Both control points take height y and are shifted in z by -control1.z, so
            // phase1Control1 always lands on z = 0. For example, with control1.z = 5 and
            // control0.z = 3, the results are z = 0 and z = -2.
            phase1Control0 = new Vector3(control0.x, y, control0.z + offsetZ);
            phase1Control1 = new Vector3(control1.x, y, control1.z + offsetZ);
            // Two units left of the target, halfway between height y and target.y, at z = 0. For
            // example, y = 10 and target.y = 4 give a height of 7.
            phase1 = new Vector3(target.x - 2.0f, y + (target.y - y) * 0.5f, 0);
            end = target;

            forwardStart = transform.forward;
            // Aims along the curve's opening tangent, sampled at 0.01, tilted down, so stage 0
            // ends already facing the way stage 1 starts.
            forwardPhase0 = CalForward(phase0, MathUtil.Bezier2(phase0, phase1Control0, phase1Control1, phase1, 0.01f), 2.0f);
            forwardEnd = targetForward;

            // Scales forwardEnd until its y part cancels end.y, which gives the ground hit point;
            // forwardEnd.y must be non-zero.
            lookAtEnd = end + forwardEnd * (1.0f / forwardEnd.y * -end.y);

            phase = -1;
            t = 0.0f;
            // With the one-second wait, a full run takes 1 + 0.8 + 4.2 + 1.0 = 7 seconds of capped
            // time.
            duration0 = 0.8f;
            duration1 = 4.2f;
            duration2 = 1.0f;
        }

        public static float GetMoveTime()
        {
            // Caps each step at 0.05 s, so a long frame advances a stage by at most that much
            // instead of skipping most of it.
            return Math.Min(0.05f, Time.deltaTime);
        }

        public bool Update(Transform transform)
        {
            t += GetMoveTime();
            float duration = 0.0f;
            switch (phase)
            {
                // The first second only counts time and leaves the transform untouched.
                case -1:
                    if (t >= 1.0f)
                    {
                        this.phase = 0;
                        t = 0.0f;
                    }

                    return false;
                case 0:
                    duration = duration0;
                    break;
                case 1:
                    duration = duration1;
                    break;
                case 2:
                    duration = duration2;
                    break;

            }

            // In phase 3, duration stays 0, so nothing moves and every later call returns true.
            if (duration > 0.0f)
            {
                float k = t / duration;
                // Crossing the end clamps k to 1 and zeroes t so the next stage starts from zero;
                // time beyond the duration is dropped.
                if (k > 1.0f)
                {
                    k = 1.0f;
                    t = 0.0f;
                }

                switch (phase)
                {
                    case 0:
                        Process0(transform, k);
                        if (k >= 1.0f)
                        {
                            phase = 1;
                        }
                        break;
                    case 1:
                        Process1(transform, k);
                        if (k >= 1.0f)
                        {
                            phase = 2;
                        }
                        break;
                    case 2:
                        Process2(transform, k);
                        if (k >= 1.0f)
                        {
                            phase = 3;
                        }
                        break;

                }
            }

            return phase == 3;
        }

        void Process0(Transform transform, float rate)
        {
            SmoothSetPosition(transform, start * (1.0f - rate) + phase0 * rate);
            SmoothSetForward(transform, forwardStart * (1.0f - rate) + forwardPhase0 * rate);
        }

        void Process1(Transform transform, float rate)
        {
            Vector3 t = MathUtil.Bezier2(phase0, phase1Control0, phase1Control1, phase1, rate);

            SmoothSetPosition(transform, t);
            // Past 0.99 the look-ahead sample would run beyond the curve's end, so the last frames
            // keep the current forward and record where it hits the ground.
            if (rate <= 0.99f)
            {
                Vector3 nt = MathUtil.Bezier2(phase0, phase1Control0, phase1Control1, phase1, rate + 0.01f);
                // The horizontal weight falls from 2 to 1.2 along the curve. The view therefore
                // tilts from about 27° to about 40° below horizontal, which is atan(1/2) and
                // atan(1/1.2) after CalForward.
                Vector3 forward = CalForward(t, nt, 2.0f - rate * 0.8f);
                // Clamping z keeps the view from turning toward negative z.
                if (forward.z < 0)
                {
                    forward.z = 0;
                }

                SmoothSetForward(transform, forward);
            }
            else
            {
                // Extends the current forward ray until its y drop equals the camera's height.
                lookAtPhase1 = transform.position + transform.forward * (1.0f / transform.forward.y * -transform.position.y);
            }
        }

        void Process2(Transform transform, float rate)
        {
            SmoothSetPosition(transform, phase1 * (1.0f - rate) + end * rate);
            // The look-at blend finishes at rate 1/1.4, about 0.71 s into the 1 s stage, while the
            // position keeps moving until rate 1.
            float lookAtRate = rate * 1.4f;
            if (lookAtRate > 1.0f)
            {
                lookAtRate = 1.0f;
            }

            transform.LookAt(lookAtPhase1 * (1.0f - lookAtRate) + lookAtEnd * lookAtRate);
        }

        /// <summary>
        /// Applies the value directly with no smoothing; the same holds for SmoothSetForward.
        /// </summary>
        void SmoothSetPosition(Transform transform, Vector3 position)
        {
            transform.position = position;
        }

        void SmoothSetForward(Transform transform, Vector3 forward)
        {
            transform.forward = forward;
        }

        Vector3 CalForward(Vector3 from, Vector3 to, float horizonScale)
        {
            // Flattens the direction to the horizontal, scales it by horizonScale, adds one unit
            // down and normalizes; a larger scale gives a flatter view.
            Vector3 forward = to - from;
            forward.y = 0.0f;
            return (forward.normalized * horizonScale + new Vector3(0.0f, -1.0f, 0.0f)).normalized;
        }
    }
}
