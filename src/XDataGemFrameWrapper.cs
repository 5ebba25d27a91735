using UnityEngine;

/// <summary>
/// Holds a gem panel with four categories (all, attack, defence, other), each with a toggle and a
/// grid. It also has a notice label, an item template, a gem factory object, first-tab and
/// selected-item objects, a particle object, model and UI cameras, a synthesis controller and an
/// effect. Awake binds the GameObject by class name.
/// </summary>
public class XDataGemFrameWrapper : MonoBehaviour 
{
    public UIToggle All;
    public UIToggle Attack;
    public UIToggle Defence;
    public UIToggle Other;

    public GameObject NoticeLabel;

    public GameObject AllGrid;
    public GameObject AttackGrid;
    public GameObject DefenceGrid;
    public GameObject OtherGrid;
    
    public GameObject TemplateItem;
    public GameObject gemFactoryClone;

    public GameObject firstTab;
    public GameObject selectItem;
    public GameObject particle;

    /// <summary>
    /// These are two separate Camera references, one named for models and one for the UI.
    /// </summary>
    public Camera modelCamera;
    public Camera uiCamera;

    public XDataGemSynthesisController synthesisController;

    public GameObject effect;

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
