/*
 * Plays a cycle of baked camera animations as relative motion on the attached camera. Initiate
 * instantiates one Clip per resource name, and each Play prepares the next clip in order and
 * stores a finish callback. Update steps the active clip every frame. While the clip plays, it
 * adds its per-frame change in eye position and look direction to the camera rather than
 * overwriting the pose, so the camera keeps whatever offset it already had. When the clip reports
 * it is done, the active clip is cleared and the callback fires.
 */
using LittleEmpire2;
using UnityEngine;

namespace Assets.Scripts.GameLogic.Camera
{
    class CameraAnimationMix : MonoBehaviour
    {
        public delegate void OnFinished();
        private OnFinished onFinished;

        /// <summary>
        /// One instantiated animation prefab whose "Target" transform gives the look point and
        /// whose other transform gives the eye. previousPos and previousForward hold the last
        /// sampled pose so that Update can apply deltas.
        /// </summary>
        class Clip
        {
            private GameObject go;
            private Animation ani;
            private AnimationState aniState;
            private Transform position;
            private Transform target;

            private Vector3 previousPos;
            private Vector3 previousForward;

            private float delay;

            public Clip(string resName)
            {
                Object clip = App.ResourceMgr.LoadRes(resName);
                go = Instantiate(clip) as GameObject;
                ani = go.GetComponent<Animation>();

                var ts = go.GetComponentsInChildren<Transform>();
                foreach (var t in ts)
                {
                    if (t.name.Contains("Target"))
                    {
                        target = t;
                    }
                    else
                    {
                        position = t;
                    }
                }
            }

            public void Prepare()
            {
                aniState = ani["Take 001"];

                aniState.wrapMode = WrapMode.Once;
                aniState.time = 0;
                aniState.speed = 1f;

                ani.Play("Take 001");
                // Sample applies the frame-0 pose at once, so the baseline read below matches the
                // animation's start and the first delta is zero.
                ani.Sample();

                previousPos = position.position;
                previousForward = Vector3.Normalize(target.position - previousPos);

                delay = 0;
            }

            public void Destroy()
            {
                if (go != null)
                {
                    Object.Destroy(go);
                    go = null;
                }
            }

            /// <summary>
            /// Freezes playback; Update counts delay down before restoring speed 1.
            /// </summary>
            public void Pause(float delay)
            {
                aniState.speed = 0;

                this.delay = delay;
            }

            /// <summary>
            /// Returns true while the clip still owns the camera. With play false, the clip
            /// freezes, raises delay to at least 4 seconds and reports true. With play true, a
            /// pending delay counts down before speed returns to 1. False comes once the animation
            /// has stopped or the instance has been destroyed.
            /// </summary>
            public bool Update(bool play, Transform trans)
            {
                if (go != null)
                {
                    if (play)
                    {
                        if (delay > 0)
                        {
                            delay -= Time.deltaTime;
                        }
                        else
                        {
                            aniState.speed = 1f;
                        }
                    }
                    else
                    {
                        aniState.speed = 0;

                        if (delay < 4)
                        {
                            delay = 4;
                        }

                        return true;
                    }

                    if (ani.isPlaying)
                    {
                        trans.position += (position.position - previousPos);

                        Vector3 forward = Vector3.Normalize(target.position - position.position);
                        // This shifts the camera's forward by this frame's change in animated look
                        // direction; the forward setter renormalizes the sum.
                        trans.forward += (forward - previousForward);

                        previousPos = position.position;
                        previousForward = forward;

                        return true;
                    }
                }

                return false;
            }
        }

        Clip[] clips;
        Clip activeClip;
        int index;

        void OnDestroy()
        {
            if (clips != null)
            {
                foreach (var clip in clips)
                {
                    clip.Destroy();
                }
                clips = null;
            }
        }

        /// <summary>
        /// Calls after the first return early, so the clip set stays fixed for this component's
        /// lifetime.
        /// </summary>
        public void Initiate(string[] resNames)
        {
            if (clips != null) return;

            clips = new Clip[resNames.Length];
            for (int i = 0; i < clips.Length; i++)
            {
                clips[i] = new Clip(resNames[i]);
            }
        }

        public void Play(OnFinished onFinished = null)
        {
            this.onFinished = onFinished;

            // Initiate must have run with at least one name. index wraps after the last clip, so
            // with three clips successive Plays prepare 0, 1, 2, 0 and so on.
            this.activeClip = clips[this.index];
            this.activeClip.Prepare();

            this.index++;
            if (this.index > this.clips.Length - 1)
            {
                this.index = 0;
            }
        }

        public void Pause(float delay)
        {
            if (activeClip != null)
            {
                activeClip.Pause(delay);
            }
        }

        void Update()
        {
            // Play is passed true only when the camera has no iTween component, so a running tween
            // holds the clip frozen. A false return clears activeClip before the callback runs,
            // which lets the callback start another Play.
            if (activeClip != null && !activeClip.Update(GetComponent<iTween>() == null, GetComponent<UnityEngine.Camera>().transform))
            {
                activeClip = null;

                if (onFinished != null)
                    onFinished();
            }
        }
    }
}
