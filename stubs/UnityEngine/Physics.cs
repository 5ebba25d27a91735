// Stand-in for the engine's physics: Physics, LayerMask, colliders and Rigidbody. There is no
// physics world: Physics.Raycast hits nothing; a collider's own Raycast tests the ray against its
// box. Layers are the engine's built-in ones and the project's
// own, by the names the code asks for.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public const int IgnoreRaycastLayer = 4;
        public const int AllLayers = -1;

        public static bool Raycast(Ray ray) { return false; }
        public static bool Raycast(Ray ray, float maxDistance) { return false; }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
    }

    public struct LayerMask
    {
        /// <summary>The layers by name: the engine's built-in ones and the project's (its tag manager is not shipped with the scripts).</summary>
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "GUI", 8 }, { "HeroInfo", 9 }, { "HeroInfoChar", 10 }, { "BuildingMenu", 11 }, { "Collision", 12 }, { "Freezing", 13 },
            { "HighLight", 14 }, { "Newbieguide", 15 }, { "SceneSwitching", 16 }, { "Selection", 17 }, { "Toast", 18 },
        };

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        /// <summary>The layer's index, or -1 for a name that is no layer.</summary>
        public static int NameToLayer(string layerName)
        {
            return layerName != null && layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }

        public static string LayerToName(int layer)
        {
            foreach (var kv in layers) if (kv.Value == layer) return kv.Key;
            return "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames) { int l = NameToLayer(name); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>The world box around the collider: the object's position for a shape the stand-in does not know.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>A ray against the collider's box (bounds), as a tap on a field's object hit-tests it.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Bounds b = bounds;
            float near = 0f, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float d = ray.direction[i];
                if (d == 0f) { if (ray.origin[i] < b.min[i] || ray.origin[i] > b.max[i]) return false; continue; }
                float t1 = (b.min[i] - ray.origin[i]) / d, t2 = (b.max[i] - ray.origin[i]) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            if (!enabled || near > far) return false;
            hitInfo = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = this };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get { return Renderer.WorldBounds(transform, new Bounds(center, size)); }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }
}
