// Stand-in for NGUI's UITexture: a widget that draws a whole texture (or the uvRect part of it)
// with its own material. Drawing itself is left out.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public override Texture mainTexture
    {
        get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); }
        set { if (mTexture != value) { mTexture = value; MarkAsChanged(); } }
    }

    public override Material material
    {
        get { return mMat; }
        set { if (mMat != value) { mMat = value; MarkAsChanged(); } }
    }

    /// <summary>The part of the texture drawn, 0 to 1.</summary>
    public Rect uvRect
    {
        get { return mRect; }
        set { if (mRect != value) { mRect = value; MarkAsChanged(); } }
    }

    protected override Vector4 drawingUVs { get { return new Vector4(mRect.xMin, mRect.yMin, mRect.xMax, mRect.yMax); } }

    /// <summary>Whole pixels, and the widget takes the size of the texture's part it draws.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture tex = mainTexture;
        if (tex == null || mType == Type.Sliced || mType == Type.Tiled) return;
        width = Mathf.RoundToInt(tex.width * mRect.width);
        height = Mathf.RoundToInt(tex.height * mRect.height);
    }
}
