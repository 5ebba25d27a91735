// Stand-in for NGUI's UIAtlas and UISpriteData: an atlas is one texture (through its material)
// holding many named sprites, each a rectangle of it with borders for slicing.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    static readonly List<UIAtlas> loaded = new List<UIAtlas>();

    [SerializeField] Material material;
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

    public UIAtlas() { loaded.Add(this); }

    /// <summary>The atlas's texture; an atlas loaded after the start's check gets its blank one here.</summary>
    public Texture texture { get { if (material == null || material.mainTexture == null) CheckTextures(); return material.mainTexture; } }

    public List<UISpriteData> spriteList
    {
        get { return mSprites; }
        set { mSprites = value ?? new List<UISpriteData>(); }
    }

    internal Material spriteMaterial { get { return material; } }

    /// <summary>The sprite of that name, or null.</summary>
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData s in mSprites) if (s != null && s.name == name) return s;
        return null;
    }

    void OnDestroy() { loaded.Remove(this); }

    /// <summary>
    /// Makes sure every loaded atlas has its texture to draw from: an atlas without a material
    /// gets one, and one whose texture is missing gets a blank placeholder of its size.
    /// </summary>
    public static void CheckTextures()
    {
        loaded.RemoveAll(a => a == null);
        foreach (UIAtlas atlas in loaded)
        {
            if (atlas.material == null) atlas.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            if (atlas.material.mainTexture != null) continue;
            Debug.LogWarning("UIAtlas " + atlas.name + " has no texture; a blank one stands in");
            int w = 2, h = 2;
            foreach (UISpriteData s in atlas.mSprites)
            {
                if (s == null) continue;
                w = Mathf.Max(w, s.x + s.width);
                h = Mathf.Max(h, s.y + s.height);
            }
            atlas.material.mainTexture = new Texture2D { name = atlas.name, width = w, height = h };
        }
    }
}

[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x, y, width, height;
    public int borderLeft, borderRight, borderTop, borderBottom;
}
