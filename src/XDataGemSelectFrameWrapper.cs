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
        // This runs at construction, before Awake. The active instance is set in Awake and
        // cleared in OnDestroy.
    }
	void Awake()
    {
        XDataActiveInstance = this;
        // Binding by type name, separate from the static field.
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
