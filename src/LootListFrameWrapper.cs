/*
 * Fills the loot opponent list. RefreshLootListUsers stores the opponents, and 0.02 seconds later
 * RealRefreshLootListUsers destroys the previous rows and shows the grab cost and protection
 * hours. It then clones SubItem once per opponent under Grid, hands each clone its opponent
 * through InitItem and resets the scroll view. Awake copies the scene references from
 * XDataLootListFrameWrapper when that component exists.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using System.Collections.Generic;
using System;
using String=System.String;
using LittleEmpire2.GameLogic.UI;

public class LootListFrameWrapper : MonoBehaviour
{
	public GameObject SubItem;
	public UILabel LabelCost;
	public UILabel LabelGrabProtect;
	public UIGrid Grid;

	private PBViewPVPOpponent tempSave = null;
	private List<GameObject> subGoList = new List<GameObject>();
	private List<PBViewPVPOpponent> tempCachedList;
	private void TempTestCode(List<PBViewPVPOpponent> list)
	{
		int timeStart = LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.grabProtectStartTime;
		Logger.Log("XXXXX aa = " + timeStart);
		int timeEnd = LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.grabProtectEndTime;
		Logger.Log("XXXXX bb = " + timeEnd);

		if (list.Count > 0)
		{	
			tempSave = list[0];
		}

		if (tempSave != null)
		{
			int copies = new System.Random().Next(1,5);
			Logger.Log("Random Value : " + copies);
			for (int i = 0 ; i < copies; i ++)
			{
				list.Add(tempSave);
			}
		}
	}

	public void RefreshLootListUsers(List<PBViewPVPOpponent> list)
	{
		// Only the latest list is kept. Two calls within the delay make both pending refreshes
		// render that last list.
		tempCachedList = list;

		Invoke("RealRefreshLootListUsers", 0.02f);
	}

	public void RealRefreshLootListUsers()
	{

		ClearSubItems();
		LabelCost.text = LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.grabCostPower.ToString();
		// The hours come straight from the config seconds with no offset; for example, 28800 shows
		// 08:00.
		int hourStart = LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.grabProtectStartTime/3600;
		int hourEnd = LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.grabProtectEndTime/3600;
		string hourStartString = hourStart < 10? "0"+hourStart + ":00" : hourStart + ":00";
		string hourEndString = hourEnd < 10? "0"+hourEnd + ":00" : hourEnd + ":00";
		LabelGrabProtect.text  = string.Format( LittleEmpire2.MultilanguageMgr.GetMutiText("text_633"), hourStartString,hourEndString );


		foreach (PBViewPVPOpponent opponent in tempCachedList)
		{
			// Each clone is placed under Grid at zero position and unit scale. repositionNow then
			// lets the UIGrid lay the rows out.
			GameObject item = Instantiate(SubItem);
			item.SetActive(true);
			item.transform.parent = Grid.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			subGoList.Add(item);
			item.SendMessage("InitItem", opponent);
		}

		ResetPosition();
		Grid.repositionNow = true;
	}

	private void ResetPosition()
	{
		UIScrollView scrollView = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
	}
	private void ClearSubItems()
	{
		if (subGoList.Count > 0)
		{
			foreach (GameObject go in subGoList)
			{
				// Destroy takes effect at the end of the frame, so deactivating first hides the
				// old rows at once.
				go.SetActive(false);
				Destroy(go);
			}
		}
		
		subGoList.Clear();
	}
	// Use this for initialization
	void Start()
	{
	
	}

	// Update is called once per frame
	void Update()
	{

	}

	void Awake()
	{
		var xdata = GetComponent<XDataLootListFrameWrapper>();
		if (xdata != null)
		{
			enabled = xdata.enabled;
			SubItem = xdata.SubItem;
			LabelCost = xdata.LabelCost;
			LabelGrabProtect = xdata.LabelGrabProtect;
			Grid = xdata.Grid;
		}
	}

}
