using UnityEngine;

/// <summary>
/// Holds four gem filter categories (all, attack, defence, other), each with a toggle and a grid,
/// plus an item template and an unload item. Awake binds the GameObject to CodeUpdateManager by
/// class name.
/// </summary>
public class XDataGemChooseFrameWrapper : MonoBehaviour 
{
    public UIToggle All;
    public UIToggle Attack;
    public UIToggle Defence;
    public UIToggle Other;

    public GameObject AllGrid;
    public GameObject AttackGrid;
    public GameObject DefenceGrid;
    public GameObject OtherGrid;
    
    public GameObject TemplateItem;
    public GameObject UnloadItem;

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
