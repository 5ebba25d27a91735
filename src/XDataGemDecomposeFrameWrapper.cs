using UnityEngine;

/// <summary>
/// Holds the gem decompose slots and exposes the most recently awakened live instance through a
/// static property.
/// </summary>
public class XDataGemDecomposeFrameWrapper : MonoBehaviour 
{
    /// <summary>
    /// Only this class can set the property; it does so in Awake and clears it in OnDestroy.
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
        // This runs at construction, before Awake. The active instance is set in Awake.
    }
	void Awake()
    {
        XDataActiveInstance = this;
        // Binding by type name, separate from the static instance above.
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}

    void OnDestroy()
    {
        if (XDataActiveInstance == this)
        {
            XDataActiveInstance = null;
        }
    }
}
