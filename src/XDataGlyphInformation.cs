/*
 * Gathers the widgets of a detail panel set in the inspector: header sprites and labels, attribute
 * groups, suit groups and four action controls. Awake binds the host GameObject to
 * CodeUpdateManager by runtime class name, before any Start runs.
 */
using UnityEngine;

public class XDataGlyphInformation : MonoBehaviour
{
    public UIAtlas iconAtlas;
    public UILabel title;
    public UISprite glyphIcon;
    public UISprite glyphQuality;
    public UILabel glyphName;
    public UISprite specialBoard;
    public UISprite specialIcon;
    public UILabel glyphRangeOfUse;
    public UILabel glyphFightVal;
    public UILabel glyphNeedLevel;
    public GameObject basicRoot;
    /// <summary>
    /// The attribute, other-attribute and suit groups are separate arrays whose lengths come from
    /// the inspector. The class does not tie those lengths together, so code that indexes them in
    /// step depends on how the prefab is set up.
    /// </summary>
    public UISprite[] attIcon;
    public UILabel[] attVal;
    public GameObject otherAttRoot;
    public UILabel[] otherAttTitle;
    public UISprite[] otherAttIcon;
    public UILabel[] otherAttDesc;
    public GameObject suitRoot;
    public UISprite[] suitQuality;
    public UISprite[] suitIcon;
    public UISprite[] suitSpecialBoard;
    public UISprite[] suitSpecialIcon;
    public UILabel[] suitName;
    public GameObject[] suitDisable;
    public UILabel[] suitDescTitle;
    public UILabel[] suitDescVal;
    /// <summary>
    /// btnPolish and btnReCast are UIButton components, while btnUnEquip and btnChange are plain
    /// GameObjects.
    /// </summary>
    public UIButton btnPolish;
    public UIButton btnReCast;
    public GameObject btnUnEquip;
    public GameObject btnChange;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
