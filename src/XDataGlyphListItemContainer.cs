/*
 * Holds item objects, a list root and a mode, and registers itself with CodeUpdateManager on
 * Awake.
 */
using UnityEngine;

public class XDataGlyphListItemContainer : MonoBehaviour
{
    public UseType useType;
    public GameObject[] GlyphItems;
    public GameObject ListRoot;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }

    /// <summary>
    /// This enum is separate from XDataGlyphListItem.UseType: Glyph is 0 and is the default, and
    /// GlyphFragment is 1.
    /// </summary>
    public enum UseType
    {
        Glyph,
        GlyphFragment
    }
}
