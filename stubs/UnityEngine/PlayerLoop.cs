// The player loop of the engine stand-in: what the Unity player does each frame. The host
// (stubs/UnityPlayer) calls RunFrame; scripts get Start before their first Update, then Update,
// coroutines and Invoke timers, LateUpdate, OnGUI, and Destroy takes effect at the end of the
// frame. Application.Quit sends OnApplicationQuit at the end of the frame (at once between frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal sealed class Timer
        {
            internal MonoBehaviour target;
            internal string method;
            internal float due, repeat;
            internal bool cancelled;
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<KeyValuePair<float, Action>> delayed = new List<KeyValuePair<float, Action>>();
        static List<Action> endOfFrame = new List<Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Runs one frame of deltaTime seconds (game time, before Time.timeScale).</summary>
        public static void RunFrame(float deltaTime)
        {
            inFrame = true;
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!Live(mb) || mb.started) continue;
                mb.started = true;
                Call(mb, "Start", null);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (Live(mb) && mb.started) Call(mb, "Update", null);
            foreach (Timer t in timers.ToArray()) RunTimer(t);
            foreach (var d in delayed.ToArray())
            {
                if (d.Key > Time.time) continue;
                delayed.Remove(d);
                d.Value();
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                foreach (Coroutine c in mb.coroutines.ToArray()) if (!mb.destroyed) c.Step();
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (Live(mb) && mb.started) Call(mb, "LateUpdate", null);
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (Live(mb) && mb.started) Call(mb, "OnGUI", null);
            while (endOfFrame.Count > 0)
            {
                List<Action> actions = endOfFrame;
                endOfFrame = new List<Action>();
                foreach (Action a in actions) a();
            }
            behaviours.RemoveAll(mb => mb.destroyed);
            inFrame = false;
        }

        static bool inFrame;

        /// <summary>What quitting the player and starting it again does: the quit (OnApplicationQuit), then every
        /// object goes, those kept by DontDestroyOnLoad too (OnDisable, OnDestroy), with the timers, coroutines and
        /// destroys still due; Time starts again from zero, and the prefabs and text assets are loaded anew.</summary>
        public static void Reset()
        {
            inFrame = false;
            Application.Quit();
            GameObject.UnloadScene(true);
            behaviours.Clear();
            timers.Clear();
            delayed.Clear();
            endOfFrame.Clear();
            Time.Reset();
            Resources.Clear();
            Application.isQuitting = false;
        }

        /// <summary>Runs the action at the end of this frame, or now between frames.</summary>
        internal static void AtFrameEnd(Action action)
        {
            if (inFrame) EndOfFrame(action); else action();
        }

        /// <summary>Sends OnApplicationQuit to every live script.</summary>
        internal static void SendQuit()
        {
            AtFrameEnd(() => { foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.destroyed && mb.awoken) Call(mb, "OnApplicationQuit", null); });
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabledValue && mb.gameObject.activeInHierarchy; }

        static void RunTimer(Timer t)
        {
            if (t.cancelled || t.target.destroyed) { timers.Remove(t); return; }
            if (t.due > Time.time) return;
            if (t.repeat < 0f) { timers.Remove(t); t.cancelled = true; t.target.invokes.Remove(t); }
            else t.due += Mathf.Max(t.repeat, 0.0001f);
            if (t.target.isActiveAndEnabled || t.repeat < 0f) Call(t.target, t.method, null);
        }

        internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }

        internal static Timer AddTimer(MonoBehaviour target, string method, float delay, float repeat)
        {
            Timer t = new Timer { target = target, method = method, due = Time.time + delay, repeat = repeat };
            timers.Add(t);
            return t;
        }

        internal static void After(float seconds, Action action) { delayed.Add(new KeyValuePair<float, Action>(Time.time + seconds, action)); }

        internal static void EndOfFrame(Action action) { endOfFrame.Add(action); }

        /// <summary>Calls a script's message method by name, private ones and those of base classes too; a message sent without a value gives a value-type parameter its default.</summary>
        internal static bool Call(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, arg);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && target.gameObject.activeInHierarchy) target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        internal static object Invoke(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, arg);
            if (m == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
            return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        static MethodInfo Find(Type type, string name, object arg)
        {
            string key = type.FullName + ":" + name + ":" + (arg == null ? "" : arg.GetType().FullName);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))))
                    {
                        found = m;
                        if (ps.Length == 1 || arg == null) break;
                    }
                }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        /// <summary>A type of the loaded scripts by name, as AddComponent(string) and the player find them.</summary>
        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            // The player has all the game's assemblies loaded; here one is loaded at its first use,
            // so those the loaded ones reference are looked in too.
            for (int pass = 0; pass < 2 && found == null; pass++)
            {
                if (pass == 1)
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                        foreach (AssemblyName r in a.GetReferencedAssemblies()) try { Assembly.Load(r); } catch (Exception) { }
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    if ((found = a.GetType(name, false)) != null) break;
            }
            return types[name] = found;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
    }
}
