// Stand-in for the iTween tweening library: each tween is an iTween component on its target that
// the engine stand-in's player loop updates every frame. It moves, scales, rotates or shakes the
// target, or runs a value, over "time" seconds after "delay", eased by "easetype", and calls the
// "onupdate" and "oncomplete" methods that the hash names by SendMessage (the complete one on
// "oncompletetarget" when given). Paths are smooth curves through their points.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInBack,
        easeOutBack,
        easeOutBounce,
        easeInOutExpo,
    }

    public enum LoopType
    {
        none,
        loop,
    }

    enum Kind { Move, Value, Scale, Rotate, Shake }

    /// <summary>The hash of every running tween, with its GameObject under "target".</summary>
    public static List<Hashtable> tweens = new List<Hashtable>();

    Kind kind;
    Hashtable args;
    float time, delay, elapsed;
    EaseType easeType;
    LoopType loopType;
    bool isLocal, running, stopped;
    float fromValue, toValue;
    Vector3 fromVector, toVector;
    Quaternion fromRotation, toRotation;

    /// <summary>A hash from alternating keys and values.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves the target to "position" (its local position with "islocal").</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

    /// <summary>Runs a number from "from" to "to", handing each value to "onupdate".</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

    /// <summary>Sets the scale given by "x", "y" and "z" at once and tweens back to the present scale.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

    /// <summary>Turns the target to the given Euler angles over time seconds.</summary>
    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        Launch(target, Kind.Rotate, Hash("rotation", rotation, "time", time));
    }

    /// <summary>Shakes the target's position by up to "amount", fading out, and puts it back.</summary>
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }

    /// <summary>Stops every tween.</summary>
    public static void Stop()
    {
        foreach (Hashtable hash in tweens.ToArray()) ((iTween)hash["tween"]).Halt();
    }

    /// <summary>Stops the tweens of one object.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (iTween tween in target.GetComponents<iTween>()) tween.Halt();
    }

    public static void PutOnPath(GameObject target, Vector3[] path, float percent) { target.transform.position = PointOnPath(path, percent); }

    public static void PutOnPath(GameObject target, Transform[] path, float percent) { target.transform.position = PointOnPath(path, percent); }

    public static void PutOnPath(Transform target, Vector3[] path, float percent) { target.position = PointOnPath(path, percent); }

    public static void PutOnPath(Transform target, Transform[] path, float percent) { target.position = PointOnPath(path, percent); }

    public static Vector3 PointOnPath(Transform[] path, float percent) { return PointOnPath(Positions(path), percent); }

    /// <summary>
    /// The point at percent (0 to 1) along a Catmull-Rom curve through the points; the curve
    /// passes through every point, each segment taking an equal share of the percent.
    /// </summary>
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path.Length == 1) return path[0];
        int segments = path.Length - 1;
        float t = Mathf.Clamp01(percent) * segments;
        int i = Mathf.Min((int)t, segments - 1);
        float u = t - i;
        Vector3 p0 = path[Mathf.Max(i - 1, 0)];
        Vector3 p1 = path[i];
        Vector3 p2 = path[i + 1];
        Vector3 p3 = path[Mathf.Min(i + 2, segments)];
        return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }

    /// <summary>Draws the path in the editor's scene view; there is none here, so it draws nothing.</summary>
    public static void DrawPath(Transform[] path, Color color) { }

    static Vector3[] Positions(Transform[] path)
    {
        Vector3[] points = new Vector3[path.Length];
        for (int i = 0; i < path.Length; i++) points[i] = path[i].position;
        return points;
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = new Hashtable(args);
        tween.args["target"] = target;
        tween.args["tween"] = tween;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tweens.Add(tween.args);
        if (kind == Kind.Scale)
        {
            // The object jumps to the starting scale at once, not only when a delay is over.
            tween.toVector = target.transform.localScale;
            tween.fromVector = new Vector3(Component(args, "x", tween.toVector.x), Component(args, "y", tween.toVector.y), Component(args, "z", tween.toVector.z));
            target.transform.localScale = tween.fromVector;
        }
    }

    static float Component(Hashtable args, string key, float present) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : present; }

    void Update()
    {
        if (stopped) return;
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            Begin();
        }
        elapsed += Time.deltaTime;
        float percent = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(Ease(easeType, percent), percent);
        if (percent < 1f) return;
        if (loopType == LoopType.loop)
        {
            elapsed = 0f;
            return;
        }
        Halt();
        if (args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            if (receiver != null) receiver.SendMessage((string)args["oncomplete"]);
        }
    }

    void Begin()
    {
        running = true;
        switch (kind)
        {
            case Kind.Move:
                fromVector = isLocal ? transform.localPosition : transform.position;
                toVector = (Vector3)args["position"];
                break;
            case Kind.Value:
                fromValue = Convert.ToSingle(args["from"]);
                toValue = Convert.ToSingle(args["to"]);
                break;
            case Kind.Rotate:
                fromRotation = transform.rotation;
                toRotation = Quaternion.Euler((Vector3)args["rotation"]);
                break;
            case Kind.Shake:
                fromVector = transform.position;
                toVector = (Vector3)args["amount"];
                break;
        }
    }

    void Apply(float eased, float percent)
    {
        switch (kind)
        {
            case Kind.Move:
                Vector3 position = fromVector + (toVector - fromVector) * eased;
                if (isLocal) transform.localPosition = position; else transform.position = position;
                break;
            case Kind.Value:
                if (args.ContainsKey("onupdate")) SendMessage((string)args["onupdate"], fromValue + (toValue - fromValue) * eased);
                break;
            case Kind.Scale:
                transform.localScale = fromVector + (toVector - fromVector) * eased;
                break;
            case Kind.Rotate:
                transform.rotation = Quaternion.SlerpUnclamped(fromRotation, toRotation, eased);
                break;
            case Kind.Shake:
                // The shake fades out over the time and ends where it began.
                float strength = 1f - percent;
                transform.position = fromVector + new Vector3(
                    UnityEngine.Random.Range(-toVector.x, toVector.x) * strength,
                    UnityEngine.Random.Range(-toVector.y, toVector.y) * strength,
                    UnityEngine.Random.Range(-toVector.z, toVector.z) * strength);
                break;
        }
    }

    /// <summary>Ends the tween where it stands and removes its component.</summary>
    void Halt()
    {
        if (stopped) return;
        stopped = true;
        tweens.Remove(args);
        Destroy(this);
    }

    void OnDestroy()
    {
        stopped = true;
        tweens.Remove(args);
    }

    static float Ease(EaseType type, float t)
    {
        const float back = 1.70158f;
        switch (type)
        {
            case EaseType.easeInBack:
                return t * t * ((back + 1f) * t - back);
            case EaseType.easeOutBack:
                t -= 1f;
                return t * t * ((back + 1f) * t + back) + 1f;
            case EaseType.easeOutBounce:
                if (t < 1f / 2.75f) return 7.5625f * t * t;
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
            case EaseType.easeInOutExpo:
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                return t < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, 10f - 20f * t);
            default:
                return t;
        }
    }
}
