// Stand-in for the engine's legacy animation: Animation holds named states over clips and plays
// them in game time; nothing moves. An object has only the clips that are added to it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    /// <summary>A clip on an Animation: its time runs at its speed while it plays.</summary>
    public sealed class AnimationState
    {
        readonly Animation owner;
        float timeValue, since;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            this.owner = owner;
            this.clip = clip;
            this.name = name;
            wrapMode = clip.wrapMode;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public WrapMode wrapMode { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip.length; } }

        bool playing;
        public bool enabled
        {
            get { return playing; }
            set { Sync(); playing = value; }
        }

        /// <summary>Seconds into the clip, advanced with the game's time while enabled.</summary>
        public float time
        {
            get { Sync(); return timeValue; }
            set { Sync(); timeValue = value; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        void Sync()
        {
            if (playing) timeValue += (Time.time - since) * speed;
            since = Time.time;
        }

        /// <summary>Whether the state is still running: a clip played once stops at its end.</summary>
        internal bool Running
        {
            get
            {
                if (!playing) return false;
                WrapMode mode = wrapMode == WrapMode.Default ? owner.wrapMode : wrapMode;
                if ((mode == WrapMode.Once || mode == WrapMode.Default) && (speed >= 0f ? time >= length : time <= 0f)) { playing = false; return false; }
                return true;
            }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        public WrapMode wrapMode { get; set; }
        public bool playAutomatically { get; set; } = true;
        public AnimationCullingType cullingType { get; set; }

        public AnimationClip clip { get; set; }

        /// <summary>The clips the object holds, each under its name (the list the editor saves with the object).</summary>
        public AnimationClip[] clips
        {
            set { foreach (AnimationClip c in value) AddClip(c, c.name); }
        }

        public AnimationState this[string name]
        {
            get { foreach (AnimationState s in states) if (s.name == name) return s; return null; }
        }

        public bool isPlaying { get { foreach (AnimationState s in states) if (s.Running) return true; return false; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            AnimationState old = this[newName];
            if (old != null) states.Remove(old);
            states.Add(new AnimationState(this, clip, newName));
            if (this.clip == null) this.clip = clip;
        }

        public bool Play() { return clip != null && Play(clip.name); }

        /// <summary>Plays the named clip from its start, stopping the others; false when there is no such clip.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            foreach (AnimationState s in states) if (s != state) s.enabled = false;
            if (!state.Running) state.time = 0f;
            state.weight = 1f;
            state.enabled = true;
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        /// <summary>Plays the clip after the ones playing now have ended.</summary>
        public AnimationState PlayQueued(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return null;
            float wait = 0f;
            foreach (AnimationState s in states) if (s != state && s.Running) wait = Mathf.Max(wait, (s.length - s.time) / Mathf.Max(s.speed, 0.0001f));
            if (wait <= 0f) Play(animation);
            else PlayerLoop.After(wait, () => { if (!destroyed) Play(animation); });
            return state;
        }

        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }

        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }

        /// <summary>Applies the states at their times now; the stand-in has no poses to apply.</summary>
        public void Sample() { }

        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

        internal override void CopyTo(Component copy, Dictionary<Object, Object> map)
        {
            base.CopyTo(copy, map);
            Animation a = (Animation)copy;
            foreach (AnimationState s in states) a.AddClip(s.clip, s.name);
        }
    }
}
