/*
 * Holds one label and an array of glyph items. It defines only Awake, which passes the type name
 * and GameObject to CodeUpdateManager.
 */
using UnityEngine;

public class XDataGlyphSmallInfoFrameWrapper : MonoBehaviour
{
    public UILabel FightVal;
    public XDataHeroGlyphItem[] glyphItems;
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
}
