// Stand-in for NGUI's UIBasicSprite and UISprite: a sprite draws one named rectangle of an atlas,
// simple, sliced, tiled or filled (fillAmount along a direction). The geometry is one quad over
// the part that shows.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
    [SerializeField] protected float mFillAmount = 1f;

    public virtual Type type
    {
        get { return mType; }
        set { if (mType != value) { mType = value; MarkAsChanged(); } }
    }

    public FillDirection fillDirection
    {
        get { return mFillDirection; }
        set { if (mFillDirection != value) { mFillDirection = value; MarkAsChanged(); } }
    }

    /// <summary>How much of a filled sprite shows, 0 to 1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { value = Mathf.Clamp01(value); if (mFillAmount != value) { mFillAmount = value; MarkAsChanged(); } }
    }

    /// <summary>The texture rectangle (x0, y0, x1, y1, 0 to 1) the sprite draws.</summary>
    protected abstract Vector4 drawingUVs { get; }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        Vector4 v = drawingDimensions;
        Vector4 u = drawingUVs;
        if (mType == Type.Filled && mFillAmount < 1f)
        {
            if (mFillAmount <= 0f) return;
            if (mFillDirection == FillDirection.Vertical)
            {
                float cut = (v.w - v.y) * (1f - mFillAmount), ucut = (u.w - u.y) * (1f - mFillAmount);
                v.w -= cut; u.w -= ucut;
            }
            else if (mFillDirection == FillDirection.Horizontal)
            {
                float cut = (v.z - v.x) * (1f - mFillAmount), ucut = (u.z - u.x) * (1f - mFillAmount);
                v.z -= cut; u.z -= ucut;
            }
        }
        Color32 c = drawingColor;
        AddQuad(verts, uvs, cols, v.x, v.y, v.z, v.w, u, c, c);
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    /// <summary>Pixels cut off each side of the sprite's rectangle: x left, y top, z right, w bottom.</summary>
    Vector4 mUVRectOffset;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { if (mAtlas != value) { mAtlas = value; MarkAsChanged(); } }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } }
    }

    /// <summary>The atlas's data for the sprite, or null when the atlas lacks it.</summary>
    UISpriteData GetAtlasSprite() { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }

    public override Material material
    {
        get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
        set { base.material = value; }
    }

    public override Vector4 border
    {
        get
        {
            UISpriteData sd = GetAtlasSprite();
            return sd == null ? Vector4.zero : new Vector4(sd.borderLeft, sd.borderBottom, sd.borderRight, sd.borderTop);
        }
    }

    /// <summary>
    /// Draws only the inner part of the sprite's rectangle, cutting the given pixels off its left,
    /// top, right and bottom sides (all zero draws the whole sprite): one cell of an atlas sprite
    /// that holds a grid of icons.
    /// </summary>
    public void ChangeUVRectOffset(int left, int top, int right, int bottom)
    {
        Vector4 offset = new Vector4(left, top, right, bottom);
        if (mUVRectOffset == offset) return;
        mUVRectOffset = offset;
        MarkAsChanged();
    }

    protected override Vector4 drawingUVs
    {
        get
        {
            UISpriteData sd = GetAtlasSprite();
            Texture tex = mainTexture;
            if (sd == null || tex == null || tex.width <= 0 || tex.height <= 0) return new Vector4(0f, 0f, 1f, 1f);
            float x0 = sd.x + mUVRectOffset.x, x1 = sd.x + sd.width - mUVRectOffset.z;
            float top = sd.y + mUVRectOffset.y, bottom = sd.y + sd.height - mUVRectOffset.w;
            // atlas rows count from the top of the texture, texture coordinates from its bottom
            return new Vector4(x0 / tex.width, 1f - bottom / tex.height, x1 / tex.width, 1f - top / tex.height);
        }
    }

    /// <summary>Whole pixels, and a simple or filled sprite takes the size of its part of the atlas.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData sd = GetAtlasSprite();
        if (sd == null || mType == Type.Sliced || mType == Type.Tiled) return;
        width = Mathf.RoundToInt(sd.width - mUVRectOffset.x - mUVRectOffset.z);
        height = Mathf.RoundToInt(sd.height - mUVRectOffset.y - mUVRectOffset.w);
    }
}
