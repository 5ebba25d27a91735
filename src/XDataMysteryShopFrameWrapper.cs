/*
 * Collects Inspector-assigned atlases, refresh and cost widgets, shop item objects, a grid and an
 * infinite list populator for a mystery shop view, and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataMysteryShopFrameWrapper : MonoBehaviour
{
	public UIAtlas CommonAtlas;
	public UIAtlas GlyphAtlas;

    public UILabel LabelNumValue;
    public UILabel LabelRefreshTime;
    public GameObject BtnRefresh;

	public GameObject MysteryShopItem;
	public GameObject GlyphShopItem;
	public UILabel Title;
	public UIGrid GridMysteryShop;
	public XDataInfiniteListPopulator listPopulator;
    public UISprite CostIcon;

	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
