using UnityEngine;

/// <summary>
/// Holds the gem decompose slots and exposes the most recently constructed instance through a
/// static property.
/// </summary>
public class XDataGemDecomposeFrameWrapper : MonoBehaviour 
{
    /// <summary>
    /// Only this class can set the property, and it does so in the constructor; the shown code
    /// never clears it.
    /// </summary>
    public static XDataGemDecomposeFrameWrapper XDataActiveInstance { get; private set; }

    public UIButton[] SlotButtons;
    public UISprite[] GemIcons;
    public UISprite[] EmptyIcons;
    public XDataGemIconCountItem[] GemSlots;
    public UILabel[] GemNameLabels;
	// Use this for initialization
    public XDataGemDecomposeFrameWrapper()
    {
        // This runs at construction, before Awake. Whenever Unity builds another instance of this
        // component, this value points to that newer instance.
        XDataActiveInstance = this;
    }
	void Awake()
    {
        // Binding by type name, separate from the static instance above.
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}
}
