// The engine stand-in's prefabs: what the editor saves of a prefab, as the project ships it under
// Resources/<Name>.prefab, in JSON. An object is
//   {"name": "Desc", "active": false, "position": [0, 40, 0], "components": [...], "children": [...]}
// ("active" true and "position" zero when left out; the root takes the file's name). A component is
//   {"type": "UILabel", "mText": "", "width": 300}
// its type by name (as AddComponent(string) finds it, UnityEngine's own without the namespace), then
// its serialized fields, or properties, by name: strings, numbers, booleans, enums by name,
// Vector3, Color and other structs as arrays of their numbers, arrays and lists as arrays,
// [Serializable] classes as objects, and references: {"path": "Progress/Bar"} an object of this
// prefab by its path below the root ("" the root), with "type": "UISprite" to name a component of
// it (else the field's type picks it), {"prefab": "Name"} another prefab, and {"asset": "Name"}
// a blank asset (art: a font, a texture) of the field's type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Prefab
    {
        /// <summary>The prefab in the file as a dormant object: its scripts wake only in the copies Instantiate makes.</summary>
        internal static GameObject Load(string file, string name)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
                GameObject root = Build(doc.RootElement, null, fields);
                root.name = name;
                // Fields are set once the whole tree is there, so a reference may point at any object of it.
                foreach (var f in fields)
                    foreach (JsonProperty p in f.Value.EnumerateObject())
                        if (p.Name != "type") Set(f.Key, p.Name, p.Value, root);
                return root;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> fields)
        {
            GameObject go = GameObject.NewDormant(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "");
            go.transform.SetParent(parent, false);
            if (e.TryGetProperty("position", out JsonElement p)) go.transform.localPosition = (Vector3)Value(p, typeof(Vector3), null);
            if (e.TryGetProperty("active", out JsonElement a)) go.SetActive(a.GetBoolean());
            if (e.TryGetProperty("components", out JsonElement cs))
                foreach (JsonElement c in cs.EnumerateArray())
                {
                    string type = c.GetProperty("type").GetString();
                    Type t = PlayerLoop.FindType(type) ?? PlayerLoop.FindType("UnityEngine." + type);
                    if (t == null) { Debug.LogError("Prefab: no component type " + type); continue; }
                    fields.Add(new KeyValuePair<Component, JsonElement>(go.AddComponent(t), c));
                }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, fields);
            return go;
        }

        /// <summary>Sets the field (of the type or a base type), or else the writable property, of that name.</summary>
        static void Set(object target, string name, JsonElement v, GameObject root)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null) { f.SetValue(target, Value(v, f.FieldType, root)); return; }
                PropertyInfo p = t.GetProperty(name, flags & ~BindingFlags.NonPublic);
                if (p != null && p.CanWrite) { p.SetValue(target, Value(v, p.PropertyType, root)); return; }
            }
            Debug.LogError("Prefab: " + target.GetType().Name + " has no field " + name);
        }

        static object Value(JsonElement v, Type t, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (typeof(Object).IsAssignableFrom(t))
            {
                // Art the project does not hold: a blank asset of the field's type.
                if (v.TryGetProperty("asset", out JsonElement asset)) { Object blank = (Object)Activator.CreateInstance(t, true); blank.name = asset.GetString(); return blank; }
                GameObject go = v.TryGetProperty("prefab", out JsonElement prefab)
                    ? Resources.Load(prefab.GetString(), typeof(GameObject)) as GameObject
                    : root.transform.Find(v.GetProperty("path").GetString())?.gameObject;
                if (go == null) { Debug.LogError("Prefab " + root.name + ": nothing at " + v); return null; }
                if (v.TryGetProperty("type", out JsonElement type)) return go.GetComponent(type.GetString());
                return t.IsAssignableFrom(typeof(GameObject)) ? go : go.GetComponent(t);
            }
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (JsonElement e in v.EnumerateArray()) list.Add(Value(e, item, root));
                if (!t.IsArray) return list;
                Array array = Array.CreateInstance(item, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (t.IsEnum) return Enum.Parse(t, v.GetString());
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (v.ValueKind == JsonValueKind.Number) return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            if (v.ValueKind == JsonValueKind.Array)
            {
                List<object> numbers = new List<object>();
                foreach (JsonElement e in v.EnumerateArray()) numbers.Add(e.GetSingle());
                return Activator.CreateInstance(t, numbers.ToArray());
            }
            object o = Activator.CreateInstance(t, true);
            foreach (JsonProperty p in v.EnumerateObject()) Set(o, p.Name, p.Value, root);
            return o;
        }
    }
}
