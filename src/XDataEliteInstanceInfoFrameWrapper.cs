using UnityEngine;

/// <summary>
/// Holds the fight and description panels, a show/hide button with its text and mask, and grids
/// with item templates for two monster previews. Awake binds the GameObject to CodeUpdateManager
/// under its class name.
/// </summary>
public class XDataEliteInstanceInfoFrameWrapper : MonoBehaviour 
{
    public GameObject FightPanel;
    public GameObject DescPanel;
    public GameObject ShowHideDescButton;
    public UILabel ButtonText;
    public GameObject ButtonMask;
    // 怪物预览
    public UIGrid GridInBattle;
    public GameObject ConstainItem;
    // 怪物描述预览
    public GameObject GridDesc;
    public GameObject DescItem;

	// Use this for initialization
    void Awake()
    {
        // GetType().Name returns the runtime class name, here
        // "XDataEliteInstanceInfoFrameWrapper"; a subclass would register under its own name
        // instead.
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}
}
