using UnityEngine;

/// <summary>
/// Holds a gem inlay view: equipment icon sprites, name, level, user and attribute labels, a star
/// display, and arrays of gem slots, gem attribute labels, inlay buttons and unload buttons. Awake
/// binds the GameObject to CodeUpdateManager by class name.
/// </summary>
public class XDataGemInlayFrameWrapper : MonoBehaviour 
{
    public UISprite Icon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;
    public UILabel EquipName;
    public UILabel Level;
    public UILabel User;
    public UILabel[] Atts;
    public GameObject Star;
    public GameObject StarParent;
    /// <summary>
    /// These four arrays are serialized independently, so code that pairs them by index depends on
    /// their lengths matching.
    /// </summary>
    public GameObject[] GemSlots;
    public UILabel[] GemAtts;
    public GameObject[] InlayButtons;
    public GameObject[] UnloadButtons;

	// Use this for initialization
    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}
}
