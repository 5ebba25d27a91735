/*
 * Holds an equipment inlay panel. It has icon sprites, description, name and level labels, and
 * four categories (all, weapon, armor, decoration), each with an infinite-list populator, a toggle
 * and a grid, sharing one item template. It also keeps the star display, gem slot arrays and an
 * effect object. Awake binds the GameObject to CodeUpdateManager by class name.
 */
using UnityEngine;

public class XDataEquipInlayFrameWapper : MonoBehaviour 
{
    public UISprite Icon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;
    public UILabel Desc;
    public GameObject MainDesc;
    public UILabel EquipName;
    public UILabel Level;

    /// <summary>
    /// There is one populator for each category, matching the toggles and grids below; the All set
    /// counts as a category.
    /// </summary>
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator AllListPopulator;
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator WeaponListPopulator;
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator ArmorListPopulator;
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator DecorationListPopulator;

    public UIToggle AllToggle;
    public UIToggle WeaponToggle;
    public UIToggle ArmorToggle;
    public UIToggle DecorationToggle;
    public GameObject TemplateItem;

    /// <summary>
    /// The grid fields are declared in the order All, Armor, Weapon, Decoration, unlike the
    /// Weapon-before-Armor order of the populators and toggles.
    /// </summary>
    public GameObject AllGrid;
    public GameObject ArmorGrid;
    public GameObject WeaponGrid;
    public GameObject DecorationGrid;

    public GameObject Star;
    public GameObject StarParent;

    /// <summary>
    /// The four gem arrays are serialized separately, so their lengths match only if they were set
    /// up that way.
    /// </summary>
    public GameObject[] GemSlots;
    public GameObject[] GemIcons;
    public UILabel[] GemAtts;
    public UILabel[] GemUnloadLabel;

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
