/*
 * Drives the equipment list panel, which has weapon, helmet, armor and decoration tabs. Each tab's
 * check handler records the chosen tab and calls RefreshTable, which pulls that category from
 * DataSysItem. BuildTable sorts the items, packs them two per row and hands the rows to the shared
 * InfiniteListPopulator. ChooseEquip opens the detail frame for an item, and CloseUI closes the
 * panel and advances a newbie guide waiting on Close.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using config;

using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.InfiniteList;

using Random = UnityEngine.Random;


/// <summary>
/// 装备界面的脚本
/// </summary>
public class EquipFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// 武器的Toggle
    /// </summary>
    public UIToggle Weapon;
    /// <summary>
    /// 头盔的Toggle
    /// </summary>
    public UIToggle Helmet;
    /// <summary>
    /// 盔甲的Toggle
    /// </summary>
    public UIToggle Armor;
    /// <summary>
    /// 饰品的Toggle
    /// </summary>
    public UIToggle Decoration;

    /// <summary>
    /// 武器的装备的Grid
    /// </summary>
    public GameObject WeaponGrid;
    /// <summary>
    /// 头盔装备的Grid
    /// </summary>
    public GameObject HelmetGrid;
    /// <summary>
    /// 盔甲装备的Grid
    /// </summary>
    public GameObject ArmorGrid;
    /// <summary>
    /// 饰品装备的Grid
    /// </summary>
    public GameObject DecorationGrid;

    /// <summary>
    /// 武器的滚动条
    /// </summary>
    public UIScrollView WeaponDrag;
    /// <summary>
    /// 头盔的滚动条
    /// </summary>
    public UIScrollView HelmetDrag;
    /// <summary>
    /// 盔甲的滚动条
    /// </summary>
    public UIScrollView ArmorDrag;
    /// <summary>
    /// 饰品的滚动条
    /// </summary>
    public UIScrollView DecorationDrag;

    // item template to new item instance
    /// <summary>
    /// 所有的装备条目模板
    /// </summary>
    public GameObject TemplateItem;

    /// <summary>
    /// 不同类型的装备
    /// </summary>
    private enum ETable
    {
        weapon, helmet, armor, decoration
    }

    /// <summary>
    /// 当前的类型
    /// </summary>
    private ETable currentTable = ETable.weapon;

    /// <summary>
    /// One populator serves all four tabs, and every BuildTable call reinitializes it with new
    /// rows.
    /// </summary>
    public InfiniteListPopulator listPopulator;

    public void UpdateItem(view.PBViewEquip viewEquip){
        // BroadcastMessage calls UpdateItem on every MonoBehaviour under ArmorGrid that defines
        // it, whichever tab is shown. The equip is wrapped with a second argument of 0.
        this.ArmorGrid.BroadcastMessage("UpdateItem",new UIGameItem(viewEquip, 0));
    }

    public void WeaponCheck()
    {
        // Acts only while the toggle reads on; a call while it is off leaves currentTable and the
        // list unchanged.
        if (this.Weapon.value)
        {
            this.currentTable = EquipFrameWrapper.ETable.weapon;
            this.RefreshTable();
        }
    }

    public void HelmetCheck()
    {
        if (this.Helmet.value)
        {
            this.currentTable = EquipFrameWrapper.ETable.helmet;
            this.RefreshTable();
        }
    }

    public void ArmorCheck()
    {
        if (this.Armor.value)
        {
            this.currentTable = EquipFrameWrapper.ETable.armor;
            this.RefreshTable();
        }
    }

    public void DecorationCheck()
    {
        if (this.Decoration.value)
        {
            this.currentTable = EquipFrameWrapper.ETable.decoration;
            this.RefreshTable();
        }
    }

    /// <summary>
    /// 刷新装备列表
    /// </summary>
    public void RefreshTable()
    {
       
        // Each case rebuilds only when that tab's scroll view is enabled; if it is disabled, the
        // populator keeps showing its previous rows.
        switch (currentTable)
        {
            case ETable.weapon:
                {
                    if (WeaponDrag.enabled)
                    {
                        DataSysItem dataSysItem = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                        this.BuildTable(dataSysItem.GetWeaponList());
                    }
                }
                break;
            case ETable.helmet:
                {
                    if (HelmetDrag.enabled)
                    {
                        DataSysItem dataSysItem = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                        this.BuildTable(dataSysItem.GetHelmetList());
                    }
                }
                break;
            case ETable.armor:
                {
                    if (ArmorDrag.enabled)
                    {
                        DataSysItem dataSysItem = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                        this.BuildTable(dataSysItem.GetArmorList());
                    }
                }
                break;
            case ETable.decoration:
                {
                    if (DecorationDrag.enabled)
                    {
                        DataSysItem dataSysItem = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                        this.BuildTable(dataSysItem.GetDecorationList());
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 初始化所有装备表
    /// </summary>
    public void InitAllTables()
    {
        DataSysItem dataSysItem = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
        // Only asks DataSysItem to rebuild its bag lists; nothing is displayed until RefreshTable
        // runs.
        dataSysItem.ReBuildBagList();
    }

    /// <summary>
    /// 建立装备列表
    /// </summary>
    /// <param name="dataList">装备列表</param>
    private void BuildTable(List<UIGameItem> dataList)
    {
        List<UIGameItem> list = new List<UIGameItem>();

		var dataSysHero = (DataSysWarrior) App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
		// The guide branch runs only when the arrow target matches this path exactly. Any other
		// target, or no active guide, takes the plain sort below.
		if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Contents/All/Grid/item0/EquipItem")
		{
			List<UIGameItem> sortList = new List<UIGameItem>();

			//引导阶段把指定的装备排在最前面
			foreach (UIGameItem item in dataList)
			{
				// Every item with this Gid goes to the front in its original order, and the
				// remaining items are sorted after it.
				if (item.Gid == 30000021)
				{
					list.Add(item);
				}
				else
				{
					sortList.Add(item);
				}
			}

			// Both branches rank items by Quality and then by ViewEquip.level, with each criterion
			// added using false.
			sortList.Sort(new CompareChain<UIGameItem>(true)
			              .Add(item => item.Quality, false)
			              .Add(item => item.ViewEquip.level, false)
			);
			list.AddRange(sortList);

		}
		else
		{
			list.AddRange(dataList);
			list.Sort(new CompareChain<UIGameItem>(true)   // 只排序一次，所以把第一个标准设为总是升序
			          .Add(item => item.Quality, false)
			          .Add(item => item.ViewEquip.level, false)
			);
		}

        ArrayList tableList = new ArrayList();
        // Packs the sorted items two per row; for example, 5 items give rows [0,1], [2,3] and [4],
        // and an empty list gives no rows.
        for (int i = 0; i < list.Count; i += 2)
        {
            List<UIGameItem> equipItem = new List<UIGameItem>();
            for (int j = i; j < list.Count && j < i + 2; ++j)
            {
                equipItem.Add(list[j]);
            }
            if(equipItem.Count > 0){
                tableList.Add(equipItem);
            }
        }

        listPopulator.InitTableView(tableList, 0);

        return;
    }

    /// <summary>
    /// 清除表格装备条目等内容
    /// </summary>
    /// <param name="Grid">装备条目</param>
    private void ClearTableContent(GameObject Grid)
    {
        // GetComponentsInChildren includes the Grid's own Transform, which is skipped so the Grid
        // itself survives. Its children are destroyed at the end of the frame.
        Transform[] transes = Grid.GetComponentsInChildren<Transform>();
        foreach (Transform t in transes)
        {
            if (t.gameObject == Grid)
            {
                continue;
            }

            UnityEngine.Object.Destroy(t.gameObject);
        }

        // The Grid's parent must carry a UIScrollView, or this line throws.
        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EquipFrame, false);
        //判断是不是在引导进行中
        var newbieGuide = App.Game.NewbieGuideMgr.ActiveNewbieGuide;
        // The frame is deactivated first, and the guide advances only when its arrow points at
        // Close.
        if (newbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Close")
        {
            App.Game.NewbieGuideMgr.NextStep();
        }
    }

    /// <summary>
    /// 装备选择
    /// </summary>
    /// <param name="equipItem">需要选择的</param>
    public void ChooseEquip(EquipItem equipItem)
    {
        // The static fields are set before Active so the detail frame opens on this equip in
        // strength-only mode.
        EquipInformationFrame.viewEquip = equipItem.gameItem.ViewEquip;
        EquipInformationFrame.OpenModel = EquipInformationFrame.OpenModeOnlyStrength;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipInformationFrame);
    }

    #region unity override functions 
    void Awake() 
    {
		var oldCom = this.GetComponent<XDataEquipFrameWrapper>();
		if(oldCom != null)
		{
			this.enabled = oldCom.enabled;
			this.Weapon = oldCom.Weapon;
			this.Helmet = oldCom.Helmet;
			this.Armor = oldCom.Armor;
			this.Decoration = oldCom.Decoration;
			this.WeaponGrid = oldCom.WeaponGrid;
			this.HelmetGrid = oldCom.HelmetGrid;
			this.ArmorGrid = oldCom.ArmorGrid;
			this.DecorationGrid = oldCom.DecorationGrid;
			this.WeaponDrag = oldCom.WeaponDrag;
			this.HelmetDrag = oldCom.HelmetDrag;
			this.ArmorDrag = oldCom.ArmorDrag;
			this.DecorationDrag = oldCom.DecorationDrag;
			this.TemplateItem = oldCom.TemplateItem;
			if(oldCom.listPopulator != null)
			{
				// Uses the InfiniteListPopulator on the same GameObject as the old populator,
				// adding one there if it is missing.
				this.listPopulator = oldCom.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
				if(this.listPopulator == null)
				{
					this.listPopulator = oldCom.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
				}
			}
		}
    }
    #endregion
}
