/*
 * Holds four equipment categories, weapon, helmet, armor and decoration, each with a toggle, a
 * grid and a scroll view, plus a shared item template and an infinite-list populator. Awake binds
 * the GameObject to CodeUpdateManager by class name.
 */
using UnityEngine;

public class XDataEquipFrameWrapper : MonoBehaviour 
{
    public UIToggle Weapon;
    public UIToggle Helmet;
    public UIToggle Armor;
    public UIToggle Decoration;

    public GameObject WeaponGrid;
    public GameObject HelmetGrid;
    public GameObject ArmorGrid;
    public GameObject DecorationGrid;

    public UIScrollView WeaponDrag;
    public UIScrollView HelmetDrag;
    public UIScrollView ArmorDrag;
    public UIScrollView DecorationDrag;
    
    public GameObject TemplateItem;

    /// <summary>
    /// The fully qualified type name is needed because the file imports only UnityEngine.
    /// </summary>
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulator;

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
