/*
 * A component that moves its GameObject over a set time, either in a straight line or along a
 * cubic Bezier, playing a walk animation on the way and an idle animation at the end. StartMove
 * stores the path, enables the component and detaches the object from its parent so the move uses
 * world positions. Update advances time with CameraTransition.GetMoveTime. On arrival it
 * reattaches the saved parent and disables itself. Only Bezier moves turn the object to face along
 * the path.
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
    class WarriorTransition : MonoBehaviour
    {
        float duration;
        float time;
        Vector3 from;
        Vector3 to;
        Vector3 control0;
        Vector3 control1;

        bool bezier = false;
        Transform parent;

        public Vector3 To
        {
            get
            {
                return to;
            }
        }

        public void StartMove(Vector3 from, Vector3 control0, Vector3 control1, Vector3 to, float duration, bool bezier = false)
        {
            enabled = true;
            this.from = from;
            this.control0 = control0;
            this.control1 = control1;
            this.to = to;
            this.duration = duration;
            this.bezier = bezier;
            this.time = 0.0f;
            // With zero duration no walk animation plays; the object is placed at from and snaps
            // to to on the next frame.
            if (duration > 0.0f)
            {
                Animator animator = (this.gameObject.GetComponent<Animator>());
                if (animator != null)
                {
                    animator.CrossFade("walk", 0.02f);
					animator.speed = 2f;
                }
            }
            // Saved so Update can reattach the object when the move ends.
            parent = transform.parent;
            transform.parent = null;
        }

        private Vector3 GetPosition(float rate)
        {
            return bezier ? Lerp(rate) : (from + (to - from) * rate);
        }

        void Update()
        {
            // The first frame after StartMove only places the object at from, so visible motion
            // starts on the next frame.
            bool isFirstTime = time <= 0.0f;
            time += CameraTransition.GetMoveTime();
            if (isFirstTime)
            {
                transform.position = from;
                SetForward(0.0f, from);
            }
            else
            {
                float rate;
                if (duration <= 0f)
                {
                    rate = 1f;
                }
                else
                {
                    // For example, with a duration of 2 s and 0.5 s elapsed, rate is 0.25 and the
                    // object is a quarter of the way along the path.
                    rate = time / duration;
                    if (rate > 1.0f)
                    {
                        rate = 1.0f;
                    }
                }

                Vector3 to = GetPosition(rate);
                transform.position = to;
                SetForward(rate, to);

                // Rate is clamped to exactly 1.0, so this equality test reliably detects arrival.
                if (rate == 1.0f)
                {
                    Animator animator = (this.gameObject.GetComponent<Animator>());
                    if (animator != null)
                    {
                        animator.CrossFade("idle", 0.02f);
						animator.speed = 1f;
                    }
                    transform.parent = parent;
                    enabled = false;
                }
            }
        }

        void SetForward(float rate, Vector3 currentPosition)
        {
            // Faces a point 0.01 further along the curve, flattened to the horizontal; straight
            // moves and the final 1% keep the current facing.
            if (bezier && rate < 0.99f)
            {
                Vector3 nextPosition = GetPosition(rate + 0.01f);
                Vector3 forwardDirection = nextPosition - currentPosition;
                forwardDirection.y = 0;
                forwardDirection.Normalize();
                transform.forward = forwardDirection.normalized;
            }
        }

        private Vector3 Lerp(float t)
        {
            return MathUtil.Bezier2(from, control0, control1, to, t);
        }
    }
}
