/*
 * Holds icon, name, attribute and selection widgets for one list entry plus a mode value, and
 * binds its GameObject to CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataGlyphListItem : MonoBehaviour
{
    public UIAtlas iconAtlas;
    public UISprite glyphIcon;
    public UISprite glyphQuality;
    public UILabel glyphName;
    public UISprite[] attIcon;
    public UILabel[] attVal;
    public UILabel[] otherAttTitle;
    public UISprite[] otherAttIcon;
    public UILabel[] otherAttDesc;
    public UISprite specialBoard;
    public UISprite specialIcon;
    public GameObject selected;
    public UseType useType;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }

    /// <summary>
    /// Unity stores enum fields by integer value, GlyphList 0 through Preview 4, so inserting or
    /// reordering members changes what saved prefabs mean; XDataGlyphFragmentListItem also uses
    /// this enum.
    /// </summary>
    public enum UseType
    {
        GlyphList,
        GlyphDecompose,
        AllView,
        None,
        Preview
    }
}
