/*
 * Holds the icon, quality, name, count and flag widgets of one slot. Awake hands the GameObject to
 * CodeUpdateManager under the runtime type name, which GetType().Name gives without a namespace.
 */
using UnityEngine;

public class XDataGlyphDecomposeItem : MonoBehaviour
{
    public UISprite GlyphIcon;
    public UISprite GlyphpQuality;
    public UILabel GlyphNameLabel;
    public UISprite GlyphSpecialBoarder;
    public UISprite GlyphSpecialIcon;
    public GameObject EmptyIndicatorObj;
    public UILabel Count;
    public GameObject RemoveGo;
    public GameObject FragmentFlag;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
