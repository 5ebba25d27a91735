// Stand-in for NGUI's UILabel: a widget that prints text with its size, colour, gradient,
// effect and overflow. The text's encoding ([rrggbb] colours, [b], [-]...) is taken out for
// printing; a glyph is fontSize high and half as wide (a wide script's glyph as wide as high),
// and lines wrap at the width unless the label resizes freely. Each glyph is one quad.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    static readonly Regex encoding = new Regex(@"\[(?:[0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?|-|/?[bius]|/?su[bp]|/?c|url=[^\]]*|/url)\]");

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Font mTrueTypeFont;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] bool mEncoding = true;
    [SerializeField] NGUIText.SymbolStyle mSymbols = NGUIText.SymbolStyle.Normal;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] bool mApplyGradient;
    [SerializeField] Color mGradientTop = Color.white;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

    bool mShouldProcess = true;
    readonly List<string> mLines = new List<string>();
    Vector2 mPrintedSize;

    public string text
    {
        get { return mText; }
        set
        {
            if (value == null) value = "";
            if (mText == value) return;
            mText = value;
            MarkAsChanged();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            value = Mathf.Clamp(value, 0, 256);
            if (mFontSize == value) return;
            mFontSize = value;
            DynamicFontChanged();
        }
    }

    /// <summary>The dynamic font the label prints with.</summary>
    public Font trueTypeFont
    {
        get { return mTrueTypeFont; }
        set
        {
            if (mTrueTypeFont == value) return;
            mTrueTypeFont = value;
            DynamicFontChanged();
        }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set { if (mOverflow != value) { mOverflow = value; MarkAsChanged(); } }
    }

    /// <summary>Whether the text's colour and style codes are read (and not printed).</summary>
    public bool supportEncoding
    {
        get { return mEncoding; }
        set { if (mEncoding != value) { mEncoding = value; MarkAsChanged(); } }
    }

    public NGUIText.SymbolStyle symbolStyle
    {
        get { return mSymbols; }
        set { if (mSymbols != value) { mSymbols = value; MarkAsChanged(); } }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        // Unlike NGUI, setting the effect colour here marks nothing as changed, and OnFill draws
        // no shadow or outline effect.
        set { mEffectColor = value; }
    }

    public bool applyGradient
    {
        get { return mApplyGradient; }
        set { if (mApplyGradient != value) { mApplyGradient = value; MarkAsChanged(); } }
    }

    public Color gradientTop
    {
        get { return mGradientTop; }
        set { if (mGradientTop != value) { mGradientTop = value; if (mApplyGradient) MarkAsChanged(); } }
    }

    public Color gradientBottom
    {
        get { return mGradientBottom; }
        set { if (mGradientBottom != value) { mGradientBottom = value; if (mApplyGradient) MarkAsChanged(); } }
    }

    public override int width
    {
        get { ProcessText(); return base.width; }
        set { base.width = value; }
    }

    public override int height
    {
        get { ProcessText(); return base.height; }
        set { base.height = value; }
    }

    /// <summary>The size of the text as printed.</summary>
    public Vector2 printedSize { get { ProcessText(); return mPrintedSize; } }

    public override void MarkAsChanged()
    {
        mShouldProcess = true;
        base.MarkAsChanged();
    }

    /// <summary>The font's glyphs changed: the text is printed again.</summary>
    protected virtual void DynamicFontChanged() { MarkAsChanged(); }

    float GlyphWidth(char c) { return c < '\u2e80' ? mFontSize * 0.5f : mFontSize; }

    /// <summary>Lays the text out into lines and, where the overflow says so, resizes the label to it.</summary>
    void ProcessText()
    {
        if (!mShouldProcess) return;
        mShouldProcess = false;
        mLines.Clear();
        string printed = mEncoding ? encoding.Replace(mText, "") : mText;
        bool wrap = mOverflow != Overflow.ResizeFreely;
        float limit = mWidth;
        foreach (string source in printed.Replace("\r", "").Split('\n'))
        {
            StringBuilder line = new StringBuilder();
            float x = 0f;
            foreach (char c in source)
            {
                float w = GlyphWidth(c);
                // This stub breaks a line before any character that would pass the width, where
                // NGUI's wrapping breaks at word boundaries where it can.
                if (wrap && x + w > limit && line.Length > 0)
                {
                    mLines.Add(line.ToString());
                    line.Clear();
                    x = 0f;
                }
                line.Append(c);
                x += w;
            }
            mLines.Add(line.ToString());
        }
        // ShrinkContent, the default, shrinks nothing here, unlike NGUI, which lowers the printed
        // font size until the text fits the label.
        if (mOverflow == Overflow.ClampContent && mFontSize > 0)
        {
            int fit = Mathf.Max(1, mHeight / mFontSize);
            if (mLines.Count > fit) mLines.RemoveRange(fit, mLines.Count - fit);
        }

        float widest = 0f;
        foreach (string l in mLines)
        {
            float w = 0f;
            foreach (char c in l) w += GlyphWidth(c);
            widest = Mathf.Max(widest, w);
        }
        mPrintedSize = new Vector2(widest, mLines.Count * mFontSize);
        if (mOverflow == Overflow.ResizeFreely) mWidth = Mathf.Max(2, Mathf.CeilToInt(mPrintedSize.x));
        if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) mHeight = Mathf.Max(2, Mathf.CeilToInt(mPrintedSize.y));
    }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        ProcessText();
        Vector4 d = drawingDimensions;
        Color c = mColor;
        c.a = finalAlpha;
        Color32 top = mApplyGradient ? (Color32)(c * mGradientTop) : (Color32)c;
        Color32 bottom = mApplyGradient ? (Color32)(c * mGradientBottom) : (Color32)c;
        float y = d.w;
        foreach (string line in mLines)
        {
            float x = d.x;
            foreach (char ch in line)
            {
                float w = GlyphWidth(ch);
                // Each glyph is drawn here as a plain quad with zero UVs, not as its glyph from
                // the font's texture as in NGUI.
                if (!char.IsWhiteSpace(ch)) AddQuad(verts, uvs, cols, x, y - mFontSize, x + w, y, Vector4.zero, bottom, top);
                x += w;
            }
            y -= mFontSize;
        }
    }

    /// <summary>Whole pixels, and the label takes the size of its text.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Overflow o = mOverflow;
        mOverflow = Overflow.ResizeFreely;
        mShouldProcess = true;
        ProcessText();
        mOverflow = o;
        base.MarkAsChanged();
    }
}
