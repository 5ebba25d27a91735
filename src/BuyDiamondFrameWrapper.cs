/*
 * Builds the diamond shop panel and its VIP progress header. Awake takes scene references from a
 * sibling XData component when one is present. InitBuyDiamondItemList clears the old rows, spawns
 * one row per price entry of the user's first Mojo config, keys each row by its gid in Objs, then
 * defers a panel relayout. SetBaseInfo reads the user's VIP state to fill the level labels and the
 * progress bar, and hides the progress parts at the top level. ClearItemList and EnableAllItems
 * both walk the shared Objs registry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

using view;
using config;
using userconfigs;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;

using LittleEmpire2.GameLogic.HttpMsgSender;


public class BuyDiamondFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Highest zero-based VIP level. At this level the progress parts are hidden because there is
    /// no next level to measure against.
    /// </summary>
    const int MaxVipLevel = 15;


	public GameObject Grid;
	public GameObject ItemObj;
    /// <summary>
    /// Spawned price rows keyed by price gid. A duplicate gid makes Objs.Add in AddItem throw after
    /// the row is already created.
    /// </summary>
    public Dictionary<int,GameObject> Objs = new Dictionary<int, GameObject>();
	public UILabel CurVip;
	public UISprite Vip;
	public UILabel NextVip;
	public UILabel DiamondToNextVip;
	public UILabel Progress;
	
	public GameObject VipBar;
    public GameObject NeedHideVip1;
    public GameObject NeedHideVip2;
	
	public GameObject Indicator;
	public UILabel IndicatorCount;
		
	void Awake()
	{
		// When the XData component exists, every reference it holds replaces the field here,
		// including the enabled flag and the Objs dictionary. Without it the fields keep their
		// inspector values.
		XDataBuyDiamondFrameWrapper XData = GetComponent<XDataBuyDiamondFrameWrapper>();
		if(XData != null)
		{
			enabled = XData.enabled;
			Grid = XData.Grid;
			ItemObj = XData.ItemObj;
			Objs = XData.Objs;
			CurVip = XData.CurVip;
			Vip = XData.Vip;
			NextVip = XData.NextVip;
			DiamondToNextVip = XData.DiamondToNextVip;
			Progress = XData.Progress;
			VipBar = XData.VipBar;
			NeedHideVip1 = XData.NeedHideVip1;
			NeedHideVip2 = XData.NeedHideVip2;
			Indicator = XData.Indicator;
			IndicatorCount = XData.IndicatorCount;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void ClearItemList()
	{
		if( Objs.Count == 0 )
			return;
		
		foreach(GameObject Elem in Objs.Values)
		{
			// Unity's Destroy takes effect at the end of the frame, so the rows remain in the grid
			// for the rest of this frame even though Objs is emptied right after.
			Destroy(Elem);
		}
		
		Objs.Clear();
	}	
	
	private void SetBaseInfo()
	{
		DataSysUser DataUser =  App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		
        //Add 1 because vip level is start from 0
        CurVip.text = (DataUser.ViewUser.vip.vipLevel+1).ToString();
        
		// At the top level no next-level config is read. The bar and both extra objects are
		// hidden, and the method returns before the gift indicator is touched.
		if( DataUser.ViewUser.vip.vipLevel == MaxVipLevel)
		{
			VipBar.SetActive(false);          
			NeedHideVip1.SetActive(false);
            NeedHideVip2.SetActive(false);
            return;
		}
		VipBar.SetActive(true);
        NeedHideVip1.SetActive(true);
        NeedHideVip2.SetActive(true);
		//Add current level on 1 to compare with next n vipconf
        NextVip.text = (DataUser.ViewUser.vip.vipLevel+2).ToString();
        
		config.PBVipConf NextVipConfig = App.Game.ConfigureMgr.GetVipConf(DataUser.ViewUser.vip.vipLevel+1);
		// Example: at vipLevel 2, if the next config's diamondCount is 500 and chargeCount is 320,
		// then 180 is substituted for {0} in the localized text.
		int DiamondsToNextVIP = NextVipConfig.diamondCount - DataUser.ViewUser.vip.chargeCount;
		DiamondToNextVip.text = MultilanguageMgr.GetMutiText("text_579").Replace("{0}", DiamondsToNextVIP.ToString());
		
		
		config.PBVipConf CurVipConfig = App.Game.ConfigureMgr.GetVipConf(DataUser.ViewUser.vip.vipLevel);
		// Progress is measured against the next level's total threshold counted from zero, so the
		// label reads 320/500 in the example.
		int CurMaxLimit  = NextVipConfig.diamondCount ;
		Progress.text = DataUser.ViewUser.vip.chargeCount.ToString()+"/"+ CurMaxLimit.ToString();
		
		// The float cast avoids integer division. 320/500 gives 0.64, which becomes the X scale of
		// the Vip sprite so the bar fills along its width.
		float PregressPercent = DataUser.ViewUser.vip.chargeCount / (float)CurMaxLimit;
        Vip.gameObject.transform.localScale = new Vector3(PregressPercent, 1f, 1f);
		
		int count = GetVipGiftCount();
		if(count > 0)
		{
			Indicator.SetActive(false);
			IndicatorCount.text = count.ToString();
		}
		else
			Indicator.SetActive(false);
		
	}
	
	private int GetVipGiftCount()
	{
		DataSysUser DataUser =  App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // Levels reached minus the entries in buyRewardLevel. For example, vipLevel 5 with 3
        // entries gives 2.
        int countReward = DataUser.ViewUser.vip.vipLevel- DataUser.ViewUser.vip.buyRewardLevel.Count;
		return countReward;
	}
	
	private void InitBuyDiamondItemList()
	{
		ClearItemList();
		
		DataSysUser DataUser =  App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// Only the first MojoConfs entry supplies prices. An empty MojoConfs list makes the [0]
		// index throw.
		foreach(PBMojoPriceConf  ShopConf in DataUser.MojoConfs[0].prices)
		{
			AddItem(  ShopConf );
		}
        
		InvalidatePanel();	
	}
	
	void InvalidatePanel()
	{
		// The small Invoke delay pushes the relayout to a later frame, after the newly added rows
		// exist under the grid.
		Invoke("InvalidatePanelImpl", 0.001f);
	}
	
	void InvalidatePanelImpl() 
	{
		// Marks the panel for redraw and asks the grid to reposition on its next update. It then
		// resets the scroll view, which must be a component of Grid's parent.
		gameObject.GetComponent<UIPanel>().SetDirty();
		Grid.GetComponent<UIGrid>().repositionNow = true;
		GameObject GridParent = Grid.transform.parent.gameObject;
		UIScrollView GridParentScroll   = GridParent.GetComponent<UIScrollView>();
		GridParentScroll.ResetPosition();
	}

	public void EnableAllItems(bool enable)
	{
		Debug.Log ("EnableAllItems(bool enable)");
		foreach(GameObject Elem in Objs.Values)
		{
			// Toggling each row's BoxCollider turns its input on or off without hiding the row. A
			// row without a collider throws here.
			BoxCollider G = Elem.GetComponent<BoxCollider>();
			G.enabled = enable;
			Debug.Log ("EnableAllItems:" + enable);
		}
	}
	
	private void AddItem( PBMojoPriceConf Conf)
	{
		GameObject NewItem = Instantiate(ItemObj);
		NewItem.SetActive(true);		
		
		// The row is parented first and then its local transform is reset, so the grid's layout
		// decides where it sits rather than the template's saved transform.
		NewItem.transform.parent = Grid.transform;
		NewItem.transform.localPosition = Vector3.zero;
        NewItem.transform.localScale = Vector3.one;
				
		NewItem.GetComponent<BuyDiamondItem>().InitBuyDiamondItem(Conf);
		Objs.Add(Conf.gid, NewItem);
	}


}
