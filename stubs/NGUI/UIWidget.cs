// Stand-in for NGUI's UIWidget: the base of everything the UI draws. A widget holds its colour,
// alpha, size, pivot and depth; its alpha is multiplied with the widgets and panels above it.
// When it changes it fills its geometry again (OnFill) at the end of the frame; drawing that
// geometry is left out.
using System;
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    protected bool mChanged = true;

    /// <summary>The geometry the widget filled last (local positions, texture coordinates, colours).</summary>
    internal readonly BetterList<Vector3> verts = new BetterList<Vector3>();
    internal readonly BetterList<Vector2> uvs = new BetterList<Vector2>();
    internal readonly BetterList<Color32> cols = new BetterList<Color32>();

    public Color color
    {
        get { return mColor; }
        set { if (mColor != value) { mColor = value; MarkAsChanged(); } }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; color = c; }
    }

    public virtual int width
    {
        get { return mWidth; }
        set { value = Mathf.Max(value, 2); if (mWidth != value) { mWidth = value; MarkAsChanged(); } }
    }

    public virtual int height
    {
        get { return mHeight; }
        set { value = Mathf.Max(value, 2); if (mHeight != value) { mHeight = value; MarkAsChanged(); } }
    }

    public int depth
    {
        get { return mDepth; }
        set { if (mDepth != value) { mDepth = value; MarkAsChanged(); } }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { if (mPivot != value) { mPivot = value; MarkAsChanged(); } }
    }

    /// <summary>Where the pivot sits in the widget: (0,0) bottom left to (1,1) top right.</summary>
    protected Vector2 pivotOffset
    {
        get
        {
            int i = (int)mPivot;
            return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
        }
    }

    /// <summary>The widget's rectangle in its own space: x, y of the bottom left corner, z, w of the top right.</summary>
    protected Vector4 drawingDimensions
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
            return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
        }
    }

    /// <summary>The four corners in world space: bottom left, top left, top right, bottom right.</summary>
    internal Vector3[] worldCorners
    {
        get
        {
            Vector4 d = drawingDimensions;
            Transform t = transform;
            return new[]
            {
                t.TransformPoint(d.x, d.y, 0f), t.TransformPoint(d.x, d.w, 0f),
                t.TransformPoint(d.z, d.w, 0f), t.TransformPoint(d.z, d.y, 0f),
            };
        }
    }

    /// <summary>Border sizes of a sliced image: x left, y bottom, z right, w top.</summary>
    public virtual Vector4 border { get { return Vector4.zero; } }

    public virtual Material material
    {
        get { return null; }
        set { throw new NotSupportedException(GetType().Name + " takes its material from elsewhere"); }
    }

    public virtual Texture mainTexture
    {
        get { Material m = material; return m != null ? m.mainTexture : null; }
        set { throw new NotSupportedException(GetType().Name + " takes its texture from elsewhere"); }
    }

    /// <summary>The panel the widget is drawn by.</summary>
    public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }

    public bool isVisible { get { return finalAlpha > 0.001f && NGUITools.GetActive(this); } }

    /// <summary>The widget fills its geometry again at the end of the frame.</summary>
    public virtual void MarkAsChanged() { mChanged = true; }

    /// <summary>Adds the widget's vertices, texture coordinates and colours to the lists.</summary>
    public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }

    /// <summary>Fills the geometry again if the widget changed; true when it did.</summary>
    internal bool UpdateGeometry()
    {
        if (!mChanged) return false;
        mChanged = false;
        verts.Clear(); uvs.Clear(); cols.Clear();
        if (isVisible) OnFill(verts, uvs, cols);
        return true;
    }

    /// <summary>Puts the widget on whole pixels; images also take their natural size.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        p.x = Mathf.Round(p.x);
        p.y = Mathf.Round(p.y);
        transform.localPosition = p;
    }

    /// <summary>Adds a quad over the rectangle (x0, y0)-(x1, y1) with the texture rectangle uv (x0, y0, x1, y1).</summary>
    protected static void AddQuad(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols,
        float x0, float y0, float x1, float y1, Vector4 uv, Color32 c0, Color32 c1)
    {
        verts.Add(new Vector3(x0, y0)); uvs.Add(new Vector2(uv.x, uv.y)); cols.Add(c0);
        verts.Add(new Vector3(x0, y1)); uvs.Add(new Vector2(uv.x, uv.w)); cols.Add(c1);
        verts.Add(new Vector3(x1, y1)); uvs.Add(new Vector2(uv.z, uv.w)); cols.Add(c1);
        verts.Add(new Vector3(x1, y0)); uvs.Add(new Vector2(uv.z, uv.y)); cols.Add(c0);
    }

    /// <summary>The colour as drawn, with the final alpha.</summary>
    protected Color32 drawingColor
    {
        get { Color c = mColor; c.a = finalAlpha; return c; }
    }

    protected virtual void OnEnable() { mChanged = true; }

    void Start() { OnStart(); }

    /// <summary>Runs once, before the widget's first frame.</summary>
    protected virtual void OnStart() { }

    void LateUpdate() { UpdateGeometry(); }
}
