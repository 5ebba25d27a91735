// Stand-in for UnityEngine.Mesh and MeshFilter: a mesh keeps its vertices, uvs and triangles and
// knows its bounds; nothing draws it.
namespace UnityEngine
{
    /// <summary>
    /// A mesh keeps vertices, uvs and per-submesh triangles; MeshFilter.mesh copies the shared mesh
    /// once, then points sharedMesh at that copy.
    /// </summary>
    public sealed class Mesh : Object
    {
        int[][] submeshes = { new int[0] };

        public Mesh() { name = ""; }

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Bounds bounds { get; set; }

        public void SetTriangles(int[] triangles, int submesh)
        {
            if (submesh >= submeshes.Length) System.Array.Resize(ref submeshes, submesh + 1);
            submeshes[submesh] = triangles ?? new int[0];
        }

        public void RecalculateBounds()
        {
            Vector3[] v = vertices;
            if (v == null || v.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Bounds b = new Bounds(v[0], Vector3.zero);
            foreach (Vector3 p in v) b.Encapsulate(p);
            bounds = b;
        }

        internal override Object CloneAsset()
        {
            Mesh copy = (Mesh)base.CloneAsset();
            copy.submeshes = (int[][])submeshes.Clone();
            return copy;
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh instance;

        public Mesh sharedMesh { get; set; }

        /// <summary>This filter's own copy of the shared mesh, made on first use.</summary>
        public Mesh mesh
        {
            get
            {
                if (instance == null && sharedMesh != null) { instance = (Mesh)Instantiate(sharedMesh); sharedMesh = instance; }
                return instance ?? sharedMesh;
            }
            set { instance = value; sharedMesh = value; }
        }
    }
}
