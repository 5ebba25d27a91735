/*
 * Builds the first-purchase diamond panel: one item for each price tier that has a first-time
 * bonus, plus a reward row taken from an activity's package. Each list is cleared by destroying
 * its tracked objects before it is filled again. The claim button shows only after the user has
 * charged at least once. Awake may replace the grids, the templates and both dictionaries with
 * those of a sibling data component.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using userconfigs;

public class FirstBuyDiamondFrameWrapper : MonoBehaviour
{
	public 	GameObject Grid;
	public 	GameObject ItemObj;
	public 	GameObject RewardGrid;
	public	GameObject RewardItem;
	public  GameObject GetRewardBtn;
	
	public 	Dictionary<int, GameObject> Objs = new Dictionary<int, GameObject>();
	public Dictionary<int, GameObject> RewardObjs = new Dictionary<int, GameObject>();
	
	void Start () 
	{
	}
	
	void Update () 
	{	
	}

	void ClearItemList()
	{
		if(Objs.Count == 0)
		{
			return;
		}

		foreach(GameObject tObj in Objs.Values)
		{
			Destroy(tObj);           
		}

		Objs.Clear();    
	}
	
	void ClearRewardItemList()
	{
		if(RewardObjs.Count == 0)
		{
			return;
		}
		
		foreach(GameObject tObj in RewardObjs.Values)
		{
			Destroy(tObj);           
		}
				
		RewardObjs.Clear();    
	}

  	void SetFirstBuyBaseInfo()
  	{
  	}
 
  	void InitFirstBuyDiamondItemList()
  	{
  		ClearItemList();
  		DataSysUser tSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)) as DataSysUser;
  		// Only the first price configuration is read. Tiers whose firstTimeMojo is zero are
  		// skipped, so three tiers with bonuses of 0, x and y give two items.
  		foreach( PBMojoPriceConf tConf in tSysUser.MojoConfs[0].prices)
  		{
  			if(tConf.firstTimeMojo == 0) continue;
  			AddItem(tConf);
  		}
  	}
  	
	void AddItem(PBMojoPriceConf Conf)
	{
		GameObject tAddItem = Instantiate(ItemObj) ;
		tAddItem.SetActive(true);
		tAddItem.transform.parent = Grid.transform;
		tAddItem.transform.localPosition = Vector3.zero;
		tAddItem.transform.localScale = Vector3.one;
		// Keys come from the current count, so after ClearItemList they run 0, 1, 2. No key
		// repeats while items are only added here.
		Objs.Add(Objs.Count, tAddItem);
		tAddItem.GetComponent<FirstBuyDiamondItem>().InitFirstBuyDiamondItem(Conf);
		
	}
	
  	void InitRewardsList()
  	{
  		DataSysUser tSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)) as DataSysUser;
  		userconfigs.PBActivityConf tConf = tSysUser.GetActivityConf(1009);
  		// With no activity configuration the method returns before clearing, so the earlier reward
  		// items and the button state stay as they were.
  		if(tConf == null)
  		{
  			return ;
  		}
  		ClearRewardItemList();
  		int tIndex = 0;
  		// Only the rewards in the first rule's package are shown.
  		foreach(view.PBViewReward tReward in tConf.rules[0].packageMessage.rewards)
  		{
			GameObject tObj = Instantiate(RewardItem) ;
			tObj.SetActive(true);
			tObj.transform.parent = RewardGrid.transform;
			tObj.transform.localPosition = Vector3.zero;
			tObj.transform.localScale = Vector3.one;
			// Reward items are stored in RewardObjs, keyed 0, 1, 2 and so on; the list is cleared
			// before it is filled again.
			RewardObjs.Add(tIndex, tObj);
			tIndex++;
			tObj.GetComponent<VipRewardItem>().InitVipRewardInfo(tReward.type, tReward.count, tReward.level, string.Empty);
  		}
		RewardGrid.GetComponent<UIGrid>().repositionNow = true;
		
		tSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)) as DataSysUser;
		if (tSysUser.ViewUser.vip.chargeCount > 0)
		{
			GetRewardBtn.SetActive(true);
		}
		else
		{
			GetRewardBtn.SetActive(false);
		}
  	}
	
	void Awake() 
	{
		XDataFirstBuyDiamondFrameWrapper tXData = GetComponent<XDataFirstBuyDiamondFrameWrapper>();
		if (tXData != null)
		{
			this.enabled = tXData.enabled;
			Grid = tXData.Grid;
			ItemObj = tXData.ItemObj;
			Objs = tXData.Objs;
			RewardObjs = tXData.RewardObjs;
			RewardGrid = tXData.RewardGrid;
			RewardItem = tXData.RewardItem;
			GetRewardBtn = tXData.GetRewardBtn;
		}
	}	
}
