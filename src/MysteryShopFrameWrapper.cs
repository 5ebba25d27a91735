/*
 * Builds the item list for one of four shop screens (mystery, crusade, glyph and black shop)
 * inside a shared frame. The shop is chosen from flags on MysteryShopFrame.Instance, and every
 * branching method checks them in the same order: glyph, black, crusade, then mystery.
 * InitMysteryShop is the entry point: it picks a Refresh method, sets the cost icon, then sets the
 * refresh-hour label and the title. Three of the shops copy one prefab per item into
 * GridMysteryShop and track the copies in a per-shop list, so that the next refresh can destroy
 * them. The black shop instead hands rows of three items to an InfiniteListPopulator, and it opens
 * that list at the row of the last exchanged item.
 */
using System.Linq;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.InfiniteList;

public class MysteryShopFrameWrapper : MonoBehaviour
{
	public UIAtlas CommonAtlas;
	public UIAtlas GlyphAtlas; //海市蜃楼的图集
	public UILabel LabelNumValue;
	public UILabel LabelItemValue;
	public UILabel LabelRefreshTime;
	public UILabel LabelRefreshCount;
	public GameObject BtnRefresh;
	public GameObject MysteryShopItem;
	public GameObject GlyphShopItem; //海市蜃楼
	public UILabel Title;
	public UIGrid GridMysteryShop;
	
	/// <summary>
	/// Cells created for each shop; each Clear method destroys the objects in its own list and then
	/// empties it.
	/// </summary>
	public List<GameObject> MysteryItemObjs = new List<GameObject>();
	public List<GameObject> CrusadeItemObjs = new List<GameObject>();
	public List<GameObject> GlyphItemObjs = new List<GameObject>(); //海市蜃楼
	public List<GameObject> BlackItemObjs = new List<GameObject>(); //黑市商人
	
	private float mysteryShopRefreshRemains = 0f;
	
	public InfiniteListPopulator listPopulator;
	/// <summary>
	/// Index of the last item sent in an exchange request within its shop's item list, or -1 when
	/// the id wasn't found. The refresh methods turn -1 into 0, and RefreshTotalBlack divides the
	/// value by 3 to get a row.
	/// </summary>
	private int rememberPos;
	public UISprite CostIcon;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Shows when the current shop next refreshes as a clock hour. The remaining seconds, clamped
	/// at 0, are added to the local time and only the hour is printed with a localized suffix. For
	/// example, 5400 seconds left at 14:20 gives 15:50, shown as "15" plus the suffix.
	/// </summary>
	public void SetRefreshTime()
	{
		DataSysShop dataSysShop = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop); 
		
		float leftTime = 0;
		
		if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsGlyphShop) //海市蜃楼
		    leftTime = dataSysShop.GlyphShopRefreshTime > 0 ? dataSysShop.GlyphShopRefreshTime : 0;
		else if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsBlackShop) //黑市商人
		{
			leftTime = dataSysShop.BlackShopRefreshTime > 0 ? dataSysShop.BlackShopRefreshTime : 0;
			// For the black shop the parent of the refresh-time label is hidden, so the hour is
			// still computed but not shown.
			LabelRefreshTime.transform.parent.gameObject.SetActive(false);
		}
		else if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsCrusadeShop)
			leftTime = dataSysShop.GemShopRefreshTime > 0 ? dataSysShop.GemShopRefreshTime : 0;
		else
			leftTime = dataSysShop.MysteryShopRefreshTime > 0 ? dataSysShop.MysteryShopRefreshTime : 0;
		
		DateTime refreshTime = DateTime.Now.AddSeconds(leftTime);
		LabelRefreshTime.text = refreshTime.Hour.ToString() + MultilanguageMgr.GetMutiText("text_1129");
	}

	/// <summary>
	/// Stores the item's index in the current shop's item list; List.IndexOf returns the first
	/// match, or -1 if the id is absent.
	/// </summary>
	private void RememberPosition(int ItemId)
    {
        DataSysUser dataSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser);

		if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsGlyphShop)  { //海市蜃楼
			List<int> list = 	dataSysUser.ViewUser.glyphShop.shopItem;
			rememberPos = list.IndexOf(ItemId);
		}
		else if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsBlackShop) //黑市商人 
		{
			List<int> list = 	dataSysUser.ViewUser.userBlackMarker.items;
			rememberPos = list.IndexOf(ItemId);
		}
		else if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsCrusadeShop)
        {
            List<int> list = dataSysUser.ViewUser.crusadeShop.shopItem;
			rememberPos = list.IndexOf(ItemId);
        }	
		else
        {
            List<int> list = 	dataSysUser.ViewUser.mysteryItem.mysteryShopItem;
			rememberPos = list.IndexOf(ItemId);
        }
    }	
	
	/// <summary>
	/// Each exchange method records the item's position before it sends the shop's exchange
	/// request, so the position is taken from the item list as it stands at that moment.
	/// </summary>
	private void MysteryShopExchangeRequest(int mysteryItemId)
	{
	    RememberPosition(mysteryItemId);
		LittleEmpire2.GameLogic.HttpMsgSender.HttpShopSender.MysteryShopExchangeRequest(mysteryItemId);
	}
	
	private void GemShopExchangeRequest(int gemItemId)
    {
        RememberPosition(gemItemId);

		LittleEmpire2.GameLogic.HttpMsgSender.HttpShopSender.CrusadeShopExchangeRequest(gemItemId);
    }

	private void GlyphShopExchangeRequest(int glyphItemGid) //海市蜃楼
    {
        RememberPosition(glyphItemGid);

        LittleEmpire2.GameLogic.HttpMsgSender.HttpShopSender.GlyphShopExchangeRequest(glyphItemGid);
    }
	
	private void BlackShopExchangeRequest(int glyphItemGid)
    {
        RememberPosition(glyphItemGid);

        LittleEmpire2.GameLogic.HttpMsgSender.HttpShopSender.BlackShopExchangeRequest(glyphItemGid);
    }
	/// <summary>
	/// The four Clear methods work the same way. Unity's Destroy takes effect at the end of the
	/// frame, so the destroyed cells stay under the grid until then.
	/// </summary>
	private void ClearMysteryItemObjs()
	{
		if(MysteryItemObjs.Count == 0)
		{
			return;
		}
		
		foreach (GameObject obj in MysteryItemObjs)
		{
			GameObject.Destroy(obj);
		}
		MysteryItemObjs.Clear();
	}
	
	private void ClearCrusadeItemObjs()
	{
		if(CrusadeItemObjs.Count == 0)
		{
			return;
		}
		
		foreach (GameObject obj in CrusadeItemObjs)
		{
			GameObject.Destroy(obj);
		}
		CrusadeItemObjs.Clear();
	}
	//海市蜃楼
	private void ClearGlyphItemObjs()
	{
		if(GlyphItemObjs.Count == 0)
		{
			return;
		}
		
		foreach (GameObject obj in GlyphItemObjs)
		{
			GameObject.Destroy(obj);
		}
		GlyphItemObjs.Clear();
	}
	
	private void ClearBlackItemObjs()
	{
		if (BlackItemObjs.Count == 0)
		{
			return;
		}
		
		foreach (GameObject obj in BlackItemObjs)
		{
			GameObject.Destroy(obj);
		}
		BlackItemObjs.Clear();
	}
	
	/// <summary>
	/// Rebuilds the mystery shop grid with three 280-wide cells per row. The shown balance is the
	/// altar sacrifice points. Each shop item that has a config entry gets one cell, marked as
	/// bought when its gid is in the bought list.
	/// </summary>
	public void RefreshTotal()
	{
		GridMysteryShop.cellWidth = 280;
		GridMysteryShop.maxPerLine = 3;
		ClearMysteryItemObjs();
		ShowRefreshTips();
		var mysteryShopConfigs = App.Game.ConfigureMgr.Cfg.mysteryShopConfs;
		// ToDictionary throws if two configs share a gid, so gids must be unique in each shop
		// config; the same holds in every Refresh method.
		var mysteryshopConfMap = mysteryShopConfigs.ToDictionary(conf => conf.gid);
		
		DataSysUser dataSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser);
			
		LabelNumValue.text = dataSysUser.ViewUser.altar.sacrificePoint.ToString();
		List<int> totalItems	= 	dataSysUser.ViewUser.mysteryItem.mysteryShopItem;
		List<int> buyItems			= 	dataSysUser.ViewUser.mysteryItem.mysteryBuyItem;
		
		System.Collections.ArrayList ItemStates = new System.Collections.ArrayList();
		
		for (int i = 0; i < totalItems.Count; ++i)
		{
			int itemGid	= 	totalItems[i];
				
			// Gids missing from the config are skipped here, so there can be fewer cells than
			// items.
			if (!mysteryshopConfMap.ContainsKey(itemGid))
				continue;
			
			var shopConf 		= mysteryshopConfMap[itemGid];
			bool alreadyBuy	= buyItems.Contains(itemGid);
			
			// Copies of the template are activated and parented under the grid, which is the
			// container that UIGrid lays out.
			GameObject obj	= Instantiate(MysteryShopItem);
			obj.SetActive(true);
			obj.transform.parent = this.GridMysteryShop.transform;
			
			obj.transform.ResetLocalTRS();
			
			MysteryItemObjs.Add(obj);
					
			MysteryShopItem item	= obj.GetComponent<MysteryShopItem>();
			
			item.InitItem(shopConf, alreadyBuy);
			
			object[] itemState = {shopConf, alreadyBuy};

			ItemStates.Add(itemState);
		}
		
		rememberPos = (rememberPos != -1) ? rememberPos : 0;

		// Asks the NGUI grid to lay out its children again on its next update, after the new cells
		// are in place.
		GridMysteryShop.repositionNow = true;
	}
	
	/// <summary>
	/// Rebuilds the same grid for the crusade shop, showing the crusade coin balance and using the
	/// mystery shop template set up through InitGemItem.
	/// </summary>
	public void RefreshTotalGem()
	{
		GridMysteryShop.cellWidth = 280;
		GridMysteryShop.maxPerLine = 3;
		// This shop's cells and those left in the same grid by the mystery and glyph shops are
		// cleared.
		ClearCrusadeItemObjs();
		ClearMysteryItemObjs();
		ClearGlyphItemObjs();
		ShowRefreshTips();
		var shopConfigs = App.Game.ConfigureMgr.Cfg.crusadeShopConf;
		var shopConfMap = shopConfigs.ToDictionary(conf => conf.gid);
		
		DataSysUser dataSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser);
			
		LabelNumValue.text 		= dataSysUser.ViewUser.crusadeCoin.ToString();
		List<int> totalItems		= dataSysUser.ViewUser.crusadeShop.shopItem;
		List<int> buyItems			= dataSysUser.ViewUser.crusadeShop.buyItem;
		
		System.Collections.ArrayList ItemStates = new System.Collections.ArrayList();
		
		for (int i = 0; i < totalItems.Count; ++i)
		{
			int itemGid	= 	totalItems[i];
				
			// Unlike RefreshTotal, this loop makes no config check, so a shop gid missing from the
			// crusade config makes the dictionary indexer throw and stops the rebuild.
			var shopConf 		= shopConfMap[itemGid];
			bool alreadyBuy	= buyItems.Contains(itemGid);
			
			GameObject obj	= Instantiate(MysteryShopItem);
			obj.SetActive(true);
			obj.transform.parent = this.GridMysteryShop.transform;
			
			obj.transform.ResetLocalTRS();
			
			MysteryShopItem item	= obj.GetComponent<MysteryShopItem>();
			
			item.InitGemItem(shopConf, alreadyBuy);
			
			CrusadeItemObjs.Add(obj);
			
			object[] itemState = {shopConf, alreadyBuy};

			ItemStates.Add(itemState);
		}
		
		GridMysteryShop.repositionNow = true;
	}

	//海市蜃楼
	public void RefreshTotalGlyph()
	{
		// The glyph shop shows the glyph stone balance and builds cells from GlyphShopItem set up
		// with InitGlyphItem. As in the crusade shop, every gid must exist in the glyph config.
		GridMysteryShop.cellWidth = 280;
		GridMysteryShop.maxPerLine = 3;
		ClearGlyphItemObjs();
		ShowRefreshTips();
		var glyphConfigs = App.Game.ConfigureMgr.Cfg.glyphShop;
		var glyphConfMap = glyphConfigs.ToDictionary(conf => conf.gid);
		
		
		DataSysUser dataSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser);
		
		LabelNumValue.text 		= dataSysUser.ViewUser.glyphStone.ToString();
		
		List<int> totalItems		= dataSysUser.ViewUser.glyphShop.shopItem; 
		List<int> buyItems		= dataSysUser.ViewUser.glyphShop.buyItem; 
		
		System.Collections.ArrayList ItemStates = new System.Collections.ArrayList();
		
		for (int i = 0; i < totalItems.Count; ++i)
		{
			int itemGid	= 	totalItems[i];
				
			var shopConf 		= glyphConfMap[itemGid];
			bool alreadyBuy	= buyItems.Contains(itemGid);
			
			GameObject obj	= Instantiate(GlyphShopItem);

			obj.SetActive(true);
			obj.transform.parent = this.GridMysteryShop.transform;
			
			obj.transform.ResetLocalTRS();
			
			MysteryShopItem item	= obj.GetComponent<MysteryShopItem>();
			
			item.InitGlyphItem(shopConf, alreadyBuy);
			
			GlyphItemObjs.Add(obj);
		}
		
		rememberPos = (rememberPos != -1) ? rememberPos : 0;
		
		GridMysteryShop.repositionNow = true;
	}
	
	/// <summary>
	/// Builds the black shop as a single-column list of 840-wide rows. Each row is a list of up to
	/// three ShopItemData, and the rows are passed to the InfiniteListPopulator rather than
	/// instantiated here.
	/// </summary>
	public void RefreshTotalBlack()
	{
		GridMysteryShop.cellWidth = 840;
		GridMysteryShop.maxPerLine = 1;
		ClearBlackItemObjs();
		ShowRefreshTips();
		var blackShopConfigs = App.Game.ConfigureMgr.Cfg.blackMarkerShop;
		var blackShopConfMap = blackShopConfigs.ToDictionary(conf => conf.gid);
		
		DataSysUser dataSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser);
		
		LabelNumValue.text 		= dataSysUser.ViewUser.mojo.ToString();
		
		List<int> totalItems		= dataSysUser.ViewUser.userBlackMarker.items; 
		List<int> buyItems		= dataSysUser.ViewUser.userBlackMarker.buyItems; 
		
		System.Collections.ArrayList ItemStatesArray  = new System.Collections.ArrayList();
		
		// Items are grouped in threes: 7 items give three rows holding indexes 0-2, 3-5 and 6.
		for (int i = 0; i < totalItems.Count; i += 3)
		{
			List<ShopItemData> dataList  = new List<ShopItemData>();
			for (int j = i; j < i + 3 && j < totalItems.Count; j++)
			{
				int itemGid	= 	totalItems[j];
				var shopConf 		= blackShopConfMap[itemGid];
				
				bool alreadyBuy  = buyItems.Contains(itemGid);
				
				ShopItemData data   = new ShopItemData();
				data.AlreadyBuy 	= alreadyBuy;
				data.Value			= shopConf;
				
				dataList.Add(data);
			}
			
			ItemStatesArray.Add(dataList);
			
		}
		
		rememberPos = (rememberPos != -1) ? rememberPos : 0;
		// Converts the item index into its row index, so that index 7 lands in row 2 and the list
		// opens at the row of the last exchanged item.
		rememberPos = rememberPos / 3;
		listPopulator.InitTableView(ItemStatesArray, rememberPos);
	}

	/// <summary>
	/// BuildNeedItemLists runs before the shop's list is built. After that the cost icon's atlas
	/// and sprite are set, and the icon is visible only for the glyph and crusade shops.
	/// </summary>
	public void InitMysteryShop()
	{
		LittleEmpire2.GameLogic.GameLogicUtil.BuildNeedItemLists();
		if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsGlyphShop) 
		{ 
			RefreshTotalGlyph();
			CostIcon.atlas = GlyphAtlas;
			CostIcon.spriteName = "icon_item_83";
			CostIcon.gameObject.SetActive(true);
		} 
		else if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsBlackShop)  
		{
			RefreshTotalBlack();
			CostIcon.atlas = CommonAtlas;
			CostIcon.spriteName = "icon_mojo";
			CostIcon.gameObject.SetActive(false);
		}
		else if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsCrusadeShop)
		{
			RefreshTotalGem();
			CostIcon.atlas = GlyphAtlas;
			CostIcon.gameObject.SetActive(true);
			CostIcon.spriteName = "icon_feitingbi";
		}
		else if(LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsMysteryShop)
		{
			RefreshTotal();
			CostIcon.atlas = CommonAtlas;
			CostIcon.spriteName = "icon_mysteriousshop";
			CostIcon.gameObject.SetActive(false);
		}
		
		// If none of the four flags is set, no list is built, but the refresh hour and the title
		// still fall back to the mystery shop.
		SetRefreshTime();
		
		ShowRefreshTips();
	}
	
	/// <summary>
	/// Despite its name, this only sets the title, picking a localized text in the same flag order
	/// as SetRefreshTime.
	/// </summary>
	private void ShowRefreshTips()
	{
		if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsGlyphShop)  //海市蜃楼										   
		{
			Title.text	= MultilanguageMgr.GetMutiText("text_1823");
		}
		else if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsBlackShop)  //黑市商人
		{
			Title.text	= MultilanguageMgr.GetMutiText("text_1807");
		}
		else if (LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsCrusadeShop)
		{
			Title.text	= MultilanguageMgr.GetMutiText("text_1413");
		}
		else 
		{
			Title.text	= MultilanguageMgr.GetMutiText("text_400");
		}
	}	
	
	public void RefreshMystershopFreeCount( DataSysUser user)
	{
		ShowRefreshTips();
	}
	
	/// <summary>
	/// Defers SetDirty on this object's UIPanel through a short Invoke. Invoke finds the method by
	/// its name string, so renaming InvalidatePanelImpl breaks the call without a compile error.
	/// </summary>
	private void InvalidatePanel()
	{
		this.Invoke("InvalidatePanelImpl", 0.001f);
	}
	
	private void InvalidatePanelImpl()
	{
		this.GetComponent<UIPanel>().SetDirty();
	}
	
	/// <summary>
	/// Awake runs before Start, so an XDataMysteryShopFrameWrapper on the same object supplies its
	/// references in place of the inspector fields. LabelItemValue and LabelRefreshCount are not
	/// copied and keep their own values.
	/// </summary>
	private void Awake()
	{
		XDataMysteryShopFrameWrapper xData	= this.GetComponent<XDataMysteryShopFrameWrapper>();
		if(xData != null)
		{
			enabled 				= xData.enabled;
			CommonAtlas				= xData.CommonAtlas;
			GlyphAtlas				= xData.GlyphAtlas;
			LabelNumValue			= xData.LabelNumValue;
			LabelRefreshTime		= xData.LabelRefreshTime;
			BtnRefresh 				= xData.BtnRefresh;
			MysteryShopItem			= xData.MysteryShopItem;
			GlyphShopItem			= xData.GlyphShopItem;
			Title					= xData.Title;
			GridMysteryShop			= xData.GridMysteryShop;
			// The populator is taken from the GameObject that holds xData's listPopulator, and one
			// is added there if that object lacks it.
			if(xData.listPopulator != null) {
				listPopulator = xData.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
				if(listPopulator == null) {
					listPopulator = xData.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
				}
			}
			CostIcon                = xData.CostIcon;
		}
	}
}
