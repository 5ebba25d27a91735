// Stand-in for NGUI's UIPanel: the widgets below a panel are drawn by it, with its alpha, in its
// depth order and, when it clips, inside its clip region (baseClipRegion moved by clipOffset, in
// the panel's own space; a region of zero size does not clip). Drawing itself is left out.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] Vector4 mClipRange;
    [SerializeField] Vector2 mClipOffset;

    public override float alpha
    {
        get { return mAlpha; }
        set { value = Mathf.Clamp01(value); if (mAlpha != value) { mAlpha = value; SetDirty(); } }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>The clip region before clipOffset: x, y its centre, z, w its size.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { if (mClipRange != value) { mClipRange = value; SetDirty(); } }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { if (mClipOffset != value) { mClipOffset = value; SetDirty(); } }
    }

    /// <summary>The clip region as it applies: x, y its centre, z, w its size.</summary>
    internal Vector4 finalClipRegion
    {
        get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
    }

    internal bool hasClipping { get { return mClipRange.z > 0f && mClipRange.w > 0f; } }

    /// <summary>Sets the clip region to the given centre and size.</summary>
    public void SetRect(float x, float y, float width, float height)
    {
        baseClipRegion = new Vector4(x, y, width, height);
    }

    /// <summary>Whether the widget shows: it is visible and, when the panel clips, it overlaps the clip region.</summary>
    public bool IsVisible(UIWidget w)
    {
        if (w == null || !w.isVisible) return false;
        if (!hasClipping) return true;
        Vector4 clip = finalClipRegion;
        float cx0 = clip.x - clip.z * 0.5f, cx1 = clip.x + clip.z * 0.5f;
        float cy0 = clip.y - clip.w * 0.5f, cy1 = clip.y + clip.w * 0.5f;
        float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
        foreach (Vector3 corner in w.worldCorners)
        {
            Vector3 p = transform.InverseTransformPoint(corner);
            x0 = Mathf.Min(x0, p.x); x1 = Mathf.Max(x1, p.x);
            y0 = Mathf.Min(y0, p.y); y1 = Mathf.Max(y1, p.y);
        }
        return x1 > cx0 && x0 < cx1 && y1 > cy0 && y0 < cy1;
    }

    /// <summary>Every widget the panel draws fills its geometry again.</summary>
    public void SetDirty()
    {
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) w.MarkAsChanged();
    }
}
