/*
 * Builds a two-column list of the player's equipment of one EquipType for the
 * InfiniteListPopulator, and flags which items count as selected. RefreshUI filters, sorts and
 * packs the items into rows, then hands them to the populator. While the object is inactive,
 * SetSelected keeps the IDs in initSelectedIDs. hasStarted and pendingRefresh then choose whether
 * Start or OnEnable applies them, so the refresh runs only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2;
using config;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;

using UnityEngine;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.UI.Utils;

[RequireComponent(typeof(InfiniteListPopulator))]
public class EquipListController : MonoBehaviour
{
    private const int ColumnCount = 2;
	
	public PBEquipConf.PBConfEquipType EquipType = PBEquipConf.PBConfEquipType.PBCONF_EQUIP_TYPE_ARMOR;
	public bool RefreshOnStart = true;
	private List<long> initSelectedIDs = new List<long>();
	private bool hasStarted = false;
	private bool pendingRefresh = false;
	
	private InfiniteListPopulator populator;

    private void Awake()
    {
        XDataEquipListController xData = GetComponent<XDataEquipListController>();
        if (xData != null)
        {
            enabled = xData.enabled;
            RefreshOnStart = xData.RefreshOnStart;
        }
        populator = GetComponent<InfiniteListPopulator>();
    }

    void Start()
    {
		hasStarted = true;
		// Start's own refresh covers any IDs stored while inactive, so clearing pendingRefresh
		// keeps a later OnEnable from repeating it.
		pendingRefresh = false;
		if (RefreshOnStart)
		{
	 		RefreshUI(initSelectedIDs);
		}
    }

    void OnEnable()
    {
		// OnEnable runs before Start on the first activation. hasStarted leaves that case to
		// Start.
		if (hasStarted && pendingRefresh)
		{
			pendingRefresh = false;
			RefreshUI(initSelectedIDs);
		}
    }

    /// <summary>
    /// An inactive object cannot refresh now, so the IDs are kept and applied on the first
    /// Start, or on the next enable if Start has already run.
    /// </summary>
    public void SetSelected(List<long> selectedIDs)
    {
		if (!this.gameObject.activeInHierarchy)
		{
			initSelectedIDs.Clear();
			initSelectedIDs.AddRange(selectedIDs);
			RefreshOnStart = true;
			pendingRefresh = true;
		}
		else
    		RefreshUI(selectedIDs);
    }

    public void RefreshUI(List<long> selectedIDs)
    {
        Logger.LogYellow("Refresh Equip List Controlller w/ Type: " + EquipType + ", selected IDs: " + string.Join(" ", selectedIDs.Select(e => e.ToString()).ToArray()));
		DataSysItem dataSysItem = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem);
		List<UIGameItem> equipList = new List<UIGameItem>();
		// Keeps only items whose equipment config type equals EquipType.
		equipList.AddRange(dataSysItem.GetEquipList().FindAll(e => App.Game.ConfigureMgr.GetEquipConf(e.ViewEquip.gid).type == (int)EquipType));
		// Orders by Quality, and by equipment level when Quality ties.
		equipList.Sort(new CompareChain<UIGameItem>(false).Add(item => item.Quality, false).Add(item => item.ViewEquip.level, false));

        ArrayList dataList = new ArrayList();
		// Each row holds up to ColumnCount items. With 5 items the rows are [0,1], [2,3] and [4],
		// so the last row may hold only one.
		for(int i=0;i<equipList.Count;i+=ColumnCount)
		{
            List<UIGameItem> itemItem = new List<UIGameItem>(ColumnCount);
			for(int j=0;j<ColumnCount && i + j < equipList.Count; j++)
			{
				// Every listed item gets the flag reset. It is true only when the item's id
				// appears in selectedIDs.
				equipList[i+j].ItemSelectedOnUI = selectedIDs.Contains(equipList[i + j].ViewEquip.id);
	            itemItem.Add(equipList[i + j]);
			}
            dataList.Add(itemItem);
		}

        populator.InitTableView(dataList);
    }
}
