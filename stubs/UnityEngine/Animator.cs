// Stand-in for UnityEngine.Animator. There is no controller asset: each layer is in the state
// last played, cross-faded to or triggered (a trigger leads to the state of its name), and a
// state's clip lasts one second of game time at the animator's speed.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string name;

        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool loop { get { return false; } }

        public bool IsName(string name) { return this.name == name; }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
    }

    public class Animator : Behaviour
    {
        /// <summary>How long the stand-in's clips last, in seconds.</summary>
        const float ClipLength = 1f;

        sealed class Layer { internal string state = ""; internal float elapsed, since; }

        readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        float speedValue = 1f;

        /// <summary>Only the base layer: there is no controller to add others.</summary>
        public int layerCount { get { return 1; } }

        public float speed
        {
            get { return speedValue; }
            set { foreach (Layer l in layers.Values) Sync(l); speedValue = value; }
        }

        Layer GetLayer(int index)
        {
            if (!layers.TryGetValue(index, out Layer l)) layers[index] = l = new Layer { since = Time.time };
            return l;
        }

        void Sync(Layer l)
        {
            if (enabled) l.elapsed += (Time.time - l.since) * speedValue;
            l.since = Time.time;
        }

        void Enter(string stateName, int layer, float normalizedTime)
        {
            Layer l = GetLayer(layer < 0 ? 0 : layer);
            l.state = stateName;
            l.elapsed = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * ClipLength;
            l.since = Time.time;
        }

        public void Play(string stateName) { Enter(stateName, 0, float.NegativeInfinity); }

        public void CrossFade(string stateName, float transitionDuration) { Enter(stateName, 0, float.NegativeInfinity); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Enter(stateName, layer, normalizedTime); }

        public void SetTrigger(string name) { Enter(name, 0, float.NegativeInfinity); }
        public void ResetTrigger(string name) { }

        /// <summary>None: there is no controller to declare them.</summary>
        public AnimatorControllerParameter[] parameters { get { return new AnimatorControllerParameter[0]; } }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = GetLayer(layerIndex);
            Sync(l);
            return new AnimatorStateInfo { name = l.state, length = ClipLength, normalizedTime = l.elapsed / ClipLength };
        }
    }
}
