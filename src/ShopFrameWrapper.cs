/*
 * Fills an infinite scrolling list with the shop's displayable items and holds widget references
 * copied from a sibling data component in Awake. The populator is looked up in OnEnable, so
 * RefreshCategory works only after the object has been enabled.
 */
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.UI.Utils;

public class ShopFrameWrapper : MonoBehaviour
{
    public GameObject Grid;
    public GameObject ShopItemObj;

    public GameObject Name;
    public GameObject UseTime;
    public GameObject Desc;
    public GameObject Icon;
    public GameObject Cost;
    public GameObject BuyNum;

    private ShopItemInfo Info;

    private InfiniteListPopulator listPopulator;

    private void OnEnable()
    {
        listPopulator = gameObject.GetComponentInChildren<InfiniteListPopulator>();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Keeps only items whose config sets display and renumbers their Index consecutively among the
    /// kept ones, writing into the shared ShopItemInfo objects. For example, display flags true,
    /// false, true give Index 0 and 1. The Index argument is passed on to InitTableView.
    /// </summary>
    public void RefreshCategory(int category, int Index = 0)
    {
        System.Collections.ArrayList list = new System.Collections.ArrayList();

        DataSysShop dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
        System.Collections.Generic.List<ShopItemInfo> infos = dataSys.ShopItemInfos;
        int i = 0;
        foreach (ShopItemInfo info in infos)
        {
            if (info.Conf.display)
            {
                info.Index = i;
                list.Add(info);
                i++;
            }
        }

        listPopulator.InitTableView(list, Index);
    }

    /// <summary>
    /// Returns the count of the first non-zero buy cost after conversion to view rewards, or 0 when
    /// all counts are zero or the list is empty.
    /// </summary>
    private int GetCost()
    {
        System.Collections.Generic.List<view.PBViewReward> pv = App.Game.ConfigureMgr.ConvertToViewReward(Info.Conf.buyCosts);
        foreach (view.PBViewReward prr in pv)
        {
            if (prr.count != 0)
            {
                return prr.count;
            }
        }

        return 0;
    }

    private void Awake()
    {
        XDataShopFrameWrapper data = GetComponent<XDataShopFrameWrapper>();
        if (data != null)
        {
            enabled = data.enabled;

            Grid = data.Grid;
            ShopItemObj = data.ShopItemObj;
            Name = data.Name;
            UseTime = data.UseTime;
            Desc = data.Desc;
            Icon = data.Icon;
            Cost = data.Cost;
            BuyNum = data.BuyNum;
        }
    }
}
