// Stand-in for the engine's renderers: Renderer, MeshRenderer, SkinnedMeshRenderer and
// LineRenderer keep their materials and settings; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        [System.NonSerialized] bool ownMaterial;

        public bool enabled { get; set; } = true;
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
        /// <summary>
        /// Always false in this stub, unlike Unity, where it is true while any camera sees the
        /// renderer.
        /// </summary>
        public bool isVisible { get { return false; } }

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; ownMaterial = false; }
        }

        public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = value == null ? new Material[0] : (Material[])value.Clone(); ownMaterial = false; } }

        /// <summary>This renderer's own copy of its first material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null)
                {
                    Material copy = new Material(sharedMaterial);
                    copy.name = sharedMaterial.name + " (Instance)";
                    shared[0] = copy;
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = true; }
        }

        /// <summary>The world box of what is drawn: the mesh's box for a mesh, else the object's position.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal static Bounds WorldBounds(Transform t, Bounds local)
        {
            Vector3 c = local.center, e = local.extents;
            Bounds b = new Bounds(t.TransformPoint(c), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
            return b;
        }
    }

    public class MeshRenderer : Renderer
    {
        public override Bounds bounds
        {
            get
            {
                MeshFilter f = GetComponent<MeshFilter>();
                return f == null || f.sharedMesh == null ? base.bounds : WorldBounds(transform, f.sharedMesh.bounds);
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        public override Bounds bounds { get { return sharedMesh == null ? base.bounds : WorldBounds(transform, sharedMesh.bounds); } }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        /// <summary>
        /// Widths and colors are dropped in this stub; Unity's LineRenderer keeps and draws them.
        /// </summary>
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }
}
