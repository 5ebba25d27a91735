/*
 * Holds icon, quality, name, description, progress and state widgets for one entry, and registers
 * the GameObject with CodeUpdateManager by class name in Awake.
 */
using UnityEngine;

public class XDataGlyphFragmentListItem : MonoBehaviour
{
    public UISprite glyphIcon;
    public UISprite glyphQuality;
    public UILabel glyphName;
    public UILabel glyphDesc;
    public UISprite specialBoard;
    public UISprite specialIcon;
    public UISprite glyphFragmentProgress;
    public UILabel glyphFragmentCount;
    public GameObject selected;
    public GameObject canCombin;
    /// <summary>
    /// This field is typed with XDataGlyphListItem's nested enum, so both item kinds share one set
    /// of modes; an unassigned field reads as GlyphList, the enum's zero value.
    /// </summary>
    public XDataGlyphListItem.UseType useType;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
