using UnityEngine;

/// <summary>
/// Holds an equipment upgrade panel with four categories (all, weapon, armor, decoration), each
/// with a grid, an infinite-list populator and a toggle. It also has a notice label, a model camera
/// and a UI camera, an item template, a smithy object, an upgrade controller, an effect and an
/// attribute display root with its label. Awake binds the GameObject to CodeUpdateManager by class
/// name.
/// </summary>
public class XDataEquipUpgradeFrameWrapper : MonoBehaviour 
{
    public GameObject AllGrid;
    public GameObject WeaponGrid;
    public GameObject ArmorGrid;
    public GameObject DecorationGrid;

    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator AllListPopulator;
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator WeaponListPopulator;
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator ArmorListPopulator;
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator DecorationListPopulator;

    public UIToggle AllToggle;
    public UIToggle WeaponToggle;
    public UIToggle ArmorToggle;
    public UIToggle DecorationToggle;
    public GameObject NoticeLabel;

    /// <summary>
    /// There are two separate Camera references, one named for the model and one for the UI.
    /// </summary>
    public Camera modelCamera;
    public Camera uiCamera;

    public GameObject TemplateItem;
    public GameObject smithyClone;

    /// <summary>
    /// This references another component; a scene or prefab reference is kept only if that
    /// component is serializable by Unity.
    /// </summary>
    public XDataEquipUpgradeController upgradeController;

    public GameObject effect;

    public GameObject AttShowRoot;
    public UILabel AttShowLabel;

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
