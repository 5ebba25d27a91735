/*
 * Draws many Rects items as one mesh on its own GameObject, using a copy of a material from
 * Resources. Items sit back to back in shared vertex and uv arrays as strips of segments; each
 * segment is two vertex pairs drawn as two triangles, with two extra segments between neighbouring
 * items. Add, Fill and Remove keep each item's startIndex and the segment count in step with the
 * arrays, and they set redraw. Update then uploads the arrays once and hands the mesh the triangle
 * list, cut to the current segment count by the shared FastTriangles pool.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;

public class RectsGroup : MonoBehaviour
{
    internal MeshRenderer meshRenderer;

    private Material material;

    private int maxSegments;



    private float width;

    private MeshFilter meshFilter;
    private Mesh mesh;

    /// <summary>
    /// Counts segments in use, including two bridge segments for every item after the first; the
    /// vertices in use number (segments+1)*2.
    /// </summary>
    private int segments;
    private Vector3[] vertices;
    private Vector2[] uv;

    private bool redraw;

    List<int> triangleList = new List<int>();

    private bool hasUv;

    public bool active
    {
        get
        { return gameObject.activeSelf; }
        set
        {
            gameObject.SetActive(value);
        }
    }

    public Material Material
    {
        get
        {
            return material;
        }
    }

    private List<Rects> items = new List<Rects>();
    static FastTriangles<int> fastTriangles = new FastTriangles<int>(1024);
    public static RectsGroup Create(string matRes, bool hasUv)
    {
        GameObject go = new GameObject();
        go.name = "rects_" + matRes;
        RectsGroup group = go.AddComponent<RectsGroup>();
        // AddComponent has already run Awake, so meshRenderer exists when Initiate runs.
        group.Initiate(matRes, hasUv);
        return group;
    }

    public void Destroy()
    {
        Object.Destroy(gameObject);
    }

    void Awake()
    {
        meshFilter = gameObject.AddComponent<MeshFilter>();
        meshRenderer = gameObject.AddComponent<MeshRenderer>();

        mesh = new Mesh();
        meshFilter.sharedMesh = mesh;
    }

    void OnDestroy()
    {
        if (mesh != null)
        {
            Destroy(mesh);
            mesh = null;
        }

        if (material != null)
        {
            Destroy(material);
            material = null;
        }
    }

    private void Initiate(string matRes, bool hasUv)
    {
        Material m = Resources.Load(matRes, typeof(Material)) as Material;
        // Each group gets its own copy of the material, destroyed in OnDestroy.
        material = new Material(m);
        meshRenderer.sharedMaterial = material;
        this.hasUv = hasUv;
        Resize(maxSegments: 1024);
    }

    private void Resize(int maxSegments)
    {
        if (this.maxSegments < maxSegments)
        {
            Vector3[] vertices = this.vertices;
            Vector2[] uv = this.uv;

            // Old contents are copied into the larger arrays so active items keep their data.
            this.vertices = new Vector3[(maxSegments + 1) * 2];
            if (hasUv)
                this.uv = new Vector2[(maxSegments + 1) * 2];

            if (vertices != null)
            {
                System.Array.Copy(vertices, this.vertices, vertices.Length);
            }

            if (uv != null)
                System.Array.Copy(uv, this.uv, uv.Length);


            // Segment i uses vertices 2i to 2i+3; for i = 0 its triangles are (0,2,1) and (1,2,3).
            for (int i = this.maxSegments; i < maxSegments; i++)
            {
                int n = (i << 1);
                //Add left triangle
                triangleList.Add(n + 0);
                triangleList.Add(n + 2);
                triangleList.Add(n + 1);
                //Add right triangle
                triangleList.Add(n + 1);
                triangleList.Add(n + 2);
                triangleList.Add(n + 3);
            }
            this.maxSegments = maxSegments;
        }
    }

    void Update()
    {

        if (redraw)
        {
            mesh.vertices = vertices;
            if (uv != null)
                mesh.uv = uv;
            // Uploads the full arrays but only the triangles of the first segments segments; the
            // rest of the pooled array repeats the last index.
            mesh.SetTriangles(fastTriangles.ToArray(triangleList, segments),0);
            mesh.RecalculateBounds();

            redraw = false;
        }
    }
    internal int Add(Rects item)
    {
        items.Add(item);
        return Fill(item);
    }
    internal int Fill(Rects item)
    {
        redraw = true;

        bool connection = false;
        if (segments > 0)
        {
            segments += 2; //In order to draw the line without gap, use 2 other vertices to fill the gap between two lines.
            connection = true;
        }
        // Example: a first item of 3 segments uses vertices 0-7. Adding a second item raises
        // segments to 5 and gives startIndex 10, which leaves vertices 8 and 9 for the bridge.
        int startIndex = (segments + 1) * 2 - 2; 
        segments += item.Segments;
        int length = maxSegments;
        // Grows capacity by doubling until all segments fit.
        for (; segments > length; length <<= 1) ;
        if (length > maxSegments)
            Resize(length);
        item.FillVertices(vertices, startIndex);
        if (uv != null)
            item.FillUVs(uv, startIndex);

        // The bridge copies the previous item's last vertex and the new item's first vertex, so
        // each triangle of the two bridge segments has two equal corners and zero area.
        if (connection)
        {
            //Filled a line with 2 vertices, means draw a line with 2 triangles.
            vertices[startIndex - 2] = vertices[startIndex - 3];
            vertices[startIndex - 1] = vertices[startIndex];

            if (uv != null)
            {
                uv[startIndex - 2] = uv[startIndex - 3];
                uv[startIndex - 1] = uv[startIndex];
            }
        }

        return startIndex;
    }
    internal void Remove(Rects item)
    {
        redraw = true;

        // With one item left, that item is cleared and the count reset, while the vertex data
        // stays in the arrays.
        if (items.Count == 1)
        {
            items.Clear();
            segments = 0;
        }
        else
        {
            int index = items.IndexOf(item);
            items.RemoveAt(index);

            // Counts the vertices to drop: the item's own (Segments+1)*2 plus its two bridge
            // vertices.
            int offset = (item.Segments + 2) << 1; 
            if (index < items.Count)
            {
                for (int i = index; i < items.Count; i++)
                    items[i].startIndex -= offset;

                // For an item after the first, the copy starts one vertex earlier, at the bridge
                // vertex that holds the next item's first vertex, so the new bridge still joins
                // the previous item to the next. Example: removing a 2-segment item at startIndex
                // 10 gives offset 8, source 17 and destination 9.
                int source = item.startIndex + offset;
                if (index > 0)
                    --source;
                int destination = source - offset;
                int length = (segments + 1) * 2 - source;
                System.Array.Copy(vertices, source, vertices, destination, length);
                if (uv != null)
                    System.Array.Copy(uv, source, uv, destination, length);
            }

            // offset >> 1 turns the vertex count back into segments: Segments + 2.
            segments -= (offset >> 1); 
        }
    }
}
