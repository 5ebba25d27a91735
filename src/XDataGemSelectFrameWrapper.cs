using UnityEngine;

/// <summary>
/// Holds the gem selection widgets. The static field is public and writable, so any code can
/// replace it.
/// </summary>
public class XDataGemSelectFrameWrapper : MonoBehaviour 
{
    public static XDataGemSelectFrameWrapper XDataActiveInstance;

    public UILabel SelectionLabel;
    public UIGrid SelectionGrid;
    public GameObject GemSelectItemObj;

	// Use this for initialization
    public XDataGemSelectFrameWrapper()
    {
        // Set at construction, before Awake, so the last instance constructed wins; nothing shown
        // resets it.
        XDataActiveInstance = this;
    }
	void Awake()
    {
        // Binding by type name, separate from the static field.
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}
}
