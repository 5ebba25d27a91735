// Stand-in for UnityEngine.Object: the base of every engine object. A destroyed object
// compares equal to null, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        static readonly List<WeakReference<Object>> all = new List<WeakReference<Object>>();
        readonly int instanceId = nextId++;
        internal bool destroyed;

        public Object() { Track(this); }

        static void Track(Object o)
        {
            if (all.Count % 4096 == 4095) all.RemoveAll(w => !w.TryGetTarget(out Object t) || t.destroyed);
            all.Add(new WeakReference<Object>(o));
        }

        /// <summary>Every object not yet destroyed, assets and inactive ones too.</summary>
        internal static List<Object> Live()
        {
            List<Object> live = new List<Object>();
            all.RemoveAll(w => !w.TryGetTarget(out Object o) || o.destroyed);
            foreach (WeakReference<Object> w in all) if (w.TryGetTarget(out Object o)) live.Add(o);
            return live;
        }

        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return instanceId; }

        /// <summary>
        /// Unity writes the type's full name, as in "Cube (UnityEngine.GameObject)". This stub
        /// writes only the short name, giving "Cube (GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

        public override int GetHashCode() { return instanceId; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) PlayerLoop.After(t, () => DestroyImmediate(obj));
            else PlayerLoop.EndOfFrame(() => DestroyImmediate(obj));
        }

        [Obsolete("use Object.Destroy instead.")] public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // allowDestroyingAssets is ignored here. Unity refuses, with an error, to destroy an
            // asset unless the flag is true, while this stub destroys any object it is given.
            if (IsNull(obj)) return;
            obj.OnDestroyObject();
        }

        internal virtual void OnDestroyObject() { destroyed = true; }

        /// <summary>Keeps the object's root, with all below it, when a level is loaded.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null) return original.CloneAsset();
            GameObject copy = go.Clone(null);
            if (original is GameObject) return copy;
            return copy.GetComponent(original.GetType());
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }

        /// <summary>A copy of an asset that is no GameObject (material, mesh...).</summary>
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            typeof(Object).GetField("instanceId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(copy, nextId++);
            Track(copy);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindObjectsOfType(type)) return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in FindObjectsOfType(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
}
