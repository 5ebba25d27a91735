/*
 * Holds a slot index, an atlas, glyph and lock objects, and sprites for one slot, and registers
 * with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataHeroGlyphItem : MonoBehaviour
{
    /// <summary>
    /// Defaults to 0 unless the inspector sets it, so every slot left unset reports the same index.
    /// </summary>
    public int glyphSlot;
    public UIAtlas IconAtlas;
    public UnityEngine.GameObject glyphGo;
    public UnityEngine.GameObject lockGo;
    public UISprite addIcon;
    public UISprite lockIcon;
    public UILabel lockLabel;
    public UISprite glyphQuality;
    public UISprite glyphIcon;
    public UISprite glyphSpecialBoard;
    public UISprite glyphSpecialIcon;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
