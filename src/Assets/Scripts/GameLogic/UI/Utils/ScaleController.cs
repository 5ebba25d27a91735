/*
 * Produces a pulsing scale value for a held press. While the press lasts, the scale sweeps between
 * a minimum and a maximum at a speed that can rise toward a cap. On release it settles back to the
 * neutral value 1. Update is called once per frame with the elapsed time and the press flag. Its
 * return value marks each moment a sweep reaches the bottom or a press ends. Reset returns
 * everything to idle, and Update also calls it itself once a release's grace time has run out.
 */
using UnityEngine;

namespace Assets.Scripts.GameLogic.UI.Utils
{
    class ScaleController
    {
        /// <summary>
        /// Waiting covers both the pause before sweeping and the idle or released state; the other
        /// two mark the direction of the current sweep.
        /// </summary>
        private enum State { Waiting, ScaleUp, ScaleDown };

        private readonly float minScale;
        private readonly float maxScale;
        private readonly float initialSpeed;
        private readonly float maxSpeed;
        private readonly float delay;
        /// <summary>
        /// Pressed time that must pass before speed starts to grow during an up sweep; down sweeps
        /// ignore it.
        /// </summary>
        private readonly float accelerateDelay;
        /// <summary>
        /// Speed gained per second; stays 0 unless a positive accelerateDuration was given.
        /// </summary>
        private readonly float accelerate;

        private State state;
        /// <summary>
        /// While pressed this counts up from the start of the wait; after release it holds a grace
        /// period that counts down.
        /// </summary>
        private float time;
        private float scale;
        private float speed;
        /// <summary>
        /// True until the first complete down sweep of a press. That first cycle starts from 1 and
        /// is followed by a wait of delay seconds before the next one.
        /// </summary>
        private bool firstPress;
        /// <summary>
        /// Remembers the last frame's press flag so the release of a press is reported once.
        /// </summary>
        private bool previousIsPress;

        public ScaleController(float minScale, float maxScale, float initialScaleTime, float minScaleTime = 0, float scaleDelay = 0, float accelerateDelay = 0, float accelerateDuration = 0)
        {
            this.minScale = minScale;
            this.maxScale = maxScale;
            // A full min-to-max-to-min cycle covers twice the range, so this speed makes one cycle
            // last initialScaleTime. For example, a range of 0.9 to 1.1 with initialScaleTime 0.4
            // gives 0.2 * 2 / 0.4 = 1 unit per second.
            this.initialSpeed = (maxScale - minScale) * 2 / initialScaleTime;
            if (minScaleTime > 0)
            {
                this.maxSpeed = (maxScale - minScale) * 2 / minScaleTime;
            }
            else
            {
                this.maxSpeed = this.initialSpeed;
            }
            this.delay = scaleDelay;
            this.accelerateDelay = accelerateDelay;
            // With no positive duration, accelerate keeps its default of 0, so speed never grows
            // past initialSpeed.
            if (accelerateDuration > 0)
            {
                this.accelerate = (this.maxSpeed - this.initialSpeed) / accelerateDuration;
            }

            Reset();
        }

        public float Scale
        {
            get
            {
                return scale;
            }
        }

        /// <summary>
        /// Returns true on a frame where a down sweep reaches minScale, or on the first released
        /// frame after a press while the grace time has not run out.
        /// </summary>
        public bool Update(float timeElapsed, bool isPress)
        {
            bool scaleDown = false;

            if (isPress)
            {
                time += timeElapsed;

                switch (state)
                {
                    case State.Waiting:
                        if (firstPress)
                        {
                            ScaleUp();

                            speed = initialSpeed;
                            // The first cycle grows from 1, not from minScale, so this overrides
                            // the value ScaleUp just set.
                            scale = 1;
                            time = 0;
                        }
                        else if (time > delay)
                        {
                            ScaleUp();
                        }
                        break;
                    case State.ScaleUp:
                        scale += timeElapsed * speed;

                        // The check comes before the addition, so speed can end one step above
                        // maxSpeed.
                        if (time > accelerateDelay && speed < maxSpeed)
                        {
                            speed += timeElapsed * accelerate;
                        }

                        if (scale >= maxScale)
                        {
                            // ScaleDown puts scale at exactly maxScale, which drops any overshoot
                            // from this frame's step.
                            ScaleDown();
                        }
                        break;
                    case State.ScaleDown:
                        scale -= timeElapsed * speed;

                        if (speed < maxSpeed)
                        {
                            speed += timeElapsed * accelerate;
                        }

                        if (scale <= minScale)
                        {
                            scaleDown = true;

                            // After the first cycle, the controller pauses for delay seconds.
                            // Later cycles go straight back up from minScale.
                            if (firstPress)
                            {
                                firstPress = false;
                                state = State.Waiting;
                                time = 0;
                            }
                            else
                            {
                                ScaleUp();
                            }
                        }
                        break;
                }
            }
            else
            {
                if (state != State.Waiting)
                {
                    state = State.Waiting;
                    // Entering release loads the grace period. While it lasts, scale and speed
                    // stay neutral and firstPress stays false. A new press in this window resumes
                    // counting from the remaining time instead of starting a fresh first cycle.
                    time = delay;
                }

                if (time >= 0)
                {
                    if (previousIsPress)
                    {
                        scaleDown = true;
                    }

                    if (firstPress)
                    {
                        // If no full cycle has finished yet, release returns to idle at once.
                        Reset();
                    }
                    else
                    {
                        scale = 1;
                        speed = initialSpeed;

                        time -= timeElapsed;
                        if (time < 0)
                        {
                            // Once the grace period has run out, Reset sets time back to 0. Each
                            // later released frame then goes through the firstPress branch.
                            Reset();
                        }
                    }
                }
            }

            previousIsPress = isPress;

            return scaleDown;
        }

        public void Reset()
        {
            // A press that is reset (a drag) is not reported as ending.
            previousIsPress = false;
            firstPress = true;
            state = State.Waiting;
            scale = 1;
            time = 0;
            speed = initialSpeed;
        }

        private void ScaleUp()
        {
            state = State.ScaleUp;
            scale = minScale;
        }

        private void ScaleDown()
        {
            state = State.ScaleDown;
            scale = maxScale;
        }
    }
}
