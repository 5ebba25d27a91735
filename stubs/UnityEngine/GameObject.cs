// Stand-in for UnityEngine.GameObject: an object of the scene, holding its Transform and components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> roots = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        /// <summary>A prefab asset's object (Resources.Load): in no scene, never woken, found by no Find, kept across loads.</summary>
        internal bool dormant;
        bool activeSelfValue = true;
        bool lastActiveInHierarchy = true;

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is taken as a tag, and CompareTag and FindGameObjectsWithTag just compare
        /// strings. Unity reports an error for a tag that is not defined in its tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is taken as a layer, while Unity reports an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public GameObject gameObject { get { return this; } }
        public bool isStatic { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            transform.owner = this;
            this.components.Add(transform);
            roots.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        /// <summary>An object of a prefab asset: dormant, outside the scene.</summary>
        internal static GameObject NewDormant(string name)
        {
            GameObject go = new GameObject(name) { dormant = true, lastActiveInHierarchy = false };
            roots.Remove(go);
            return go;
        }

        /// <summary>A new level: every root object not kept by DontDestroyOnLoad is destroyed (all of them when all is set).</summary>
        internal static void UnloadScene(bool all = false)
        {
            foreach (GameObject root in roots.ToArray()) if (all || !root.keptOnLoad) root.OnDestroyObject();
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in root.SelfAndDescendants()) yield return go;
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.SelfAndDescendants()) yield return go;
        }

        internal void ParentChanged()
        {
            roots.Remove(this);
            if (transform.parent == null && !destroyed && !dormant) roots.Add(this);
            RefreshActive();
        }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && !dormant && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            RefreshActive();
        }

        [Obsolete] public void SetActiveRecursively(bool state)
        {
            foreach (GameObject go in SelfAndDescendants()) go.activeSelfValue = state;
            RefreshActive();
        }

        /// <summary>Tells this object's components, and those below it, that activeInHierarchy changed.</summary>
        internal void RefreshActive()
        {
            bool now = activeInHierarchy;
            if (now != lastActiveInHierarchy)
            {
                lastActiveInHierarchy = now;
                foreach (Component c in components.ToArray()) c.ActiveChanged(now);
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.RefreshActive();
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (!dormant) c.Attach();
            return c;
        }

        public Component AddComponent(string className)
        {
            Type t = PlayerLoop.FindType(className);
            return t == null ? null : AddComponent(t);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if ((t.Name == type || t.FullName == type) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        IEnumerable<Component> InChildren(bool includeInactive)
        {
            foreach (GameObject go in SelfAndDescendantsActive(includeInactive))
                foreach (Component c in go.components.ToArray()) if (!c.destroyed) yield return c;
        }

        IEnumerable<GameObject> SelfAndDescendantsActive(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.SelfAndDescendantsActive(includeInactive)) yield return go;
        }

        IEnumerable<Component> InParents(bool includeInactive)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components.ToArray()) if (!c.destroyed) yield return c;
            }
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return InChildren(includeInactive).OfType<T>().FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return InChildren(false).FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return InChildren(includeInactive).OfType<T>().ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(InChildren(includeInactive).OfType<T>()); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return InChildren(includeInactive).Where(type.IsInstanceOfType).ToArray(); }
        public T GetComponentInParent<T>() { return InParents(false).OfType<T>().FirstOrDefault(); }
        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return InParents(includeInactive).OfType<T>().ToArray(); }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in roots.ToArray())
                {
                    if (root.name != rootName || !root.activeInHierarchy) continue;
                    if (slash < 0) return root;
                    Transform t = root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return AllObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return AllObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray(); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        /// <summary>
        /// Components here are called even when the object is inactive, and SendMessageUpwards does
        /// the same. Unity sends no messages to inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed) received |= PlayerLoop.Call(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && !c.destroyed) received |= PlayerLoop.Call(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in InChildren(false).ToArray())
                if (c is MonoBehaviour mb) received |= PlayerLoop.Call(mb, methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        internal override void OnDestroyObject()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.OnDestroyObject();
            foreach (Component c in components.ToArray()) if (!(c is Transform)) c.OnDestroyObject();
            destroyed = true;
            transform.destroyed = true;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            roots.Remove(this);
        }

        /// <summary>Instantiate: a copy of this object with its components and children, references inside it pointed at the copies.</summary>
        internal GameObject Clone(Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(parent, map);
            foreach (GameObject src in SelfAndDescendants())
                for (int i = 0; i < src.components.Count; i++)
                    src.components[i].CopyTo((Component)map[src.components[i]], map);
            foreach (GameObject go in copy.SelfAndDescendants())
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) c.Attach();
            return copy;
        }

        GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            // For the root copy, the suffix is skipped when the name already ends with (Clone) or
            // when a parent is given. Unity adds (Clone) to the root copy in both cases, so a
            // clone of a clone there ends in (Clone)(Clone).
            GameObject copy = new GameObject(name.EndsWith("(Clone)") || parent != null ? name : name + "(Clone)");
            copy.tag = tag; copy.layer = layer; copy.activeSelfValue = activeSelfValue;
            map[this] = copy; map[transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.CopyLocal(transform);
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.owner = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children) child.gameObject.CloneTree(copy.transform, map);
            copy.lastActiveInHierarchy = copy.activeInHierarchy;
            return copy;
        }
    }
}
