/*
 * Fills the bag screen's scrolling list for the current tab and keeps the tab buttons in step with
 * that choice. A filter click stores the tab in BagFrame.currentFilter, resets the start index and
 * calls RefreshBag. RefreshBag redraws the buttons and reads the user's records for that tab. It
 * sorts them, keeps the ones that belong on the tab and wraps each in a BagSortItem, then groups
 * them into rows of four for the populator. Use, sell, close and resort actions are passed on to
 * BagFrame, the frame manager, the newbie guide or a GUI message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using view;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;

public class BagFrameWrapper : MonoBehaviour
{
    #region 数据

    public GameObject Grid;
    public GameObject TemplateItem;
    public GameObject NoItemIndicator;
    public InfiniteListPopulator listPopulator;
    public GameObject[] UpButtons;
    public GameObject[] DownButtons;

    private bool isItemShow = true;

    #endregion

    #region 私有方法

    /// <summary>
    /// Start index given to InitTableView on each refresh. It is static, so it is shared by every
    /// instance and survives between openings of the frame; a tab change sets it back to 0.
    /// </summary>
    public static int NextRefreshStartIndex = 0;

    #endregion

    #region 政策

    int DefaultComparator(UIGameItem lhs, UIGameItem rhs)
    {
        if (lhs.ViewItem.GetCanUseIndex() == rhs.ViewItem.GetCanUseIndex() &&
            lhs.ViewItem.gid == rhs.ViewItem.gid &&
            lhs.ViewItem.GetShowIndex() == rhs.ViewItem.GetShowIndex())
        {
            return 0;
        }
        else
        {
            return (lhs.ViewItem.GetCanUseIndex() < rhs.ViewItem.GetCanUseIndex() ||
                    lhs.ViewItem.GetCanUseIndex() == rhs.ViewItem.GetCanUseIndex() && lhs.ViewItem.gid < rhs.ViewItem.gid ||
                    lhs.ViewItem.GetCanUseIndex() == rhs.ViewItem.GetCanUseIndex() && lhs.ViewItem.gid == rhs.ViewItem.gid && lhs.ViewItem.GetShowIndex() < rhs.ViewItem.GetShowIndex())
                    ?
                    1 : -1;
        }
    }

    /// <summary>
    /// Reads the tab from BagFrame.currentFilter, so that value must be set before this is called.
    /// </summary>
    void RefreshBag()
    {
        RefreshButtonState();

        List<BagSortItem> list = new List<BagSortItem>();
        var dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        switch (BagFrame.currentFilter)
        {
            case BagFrame.EBagFilterType.eItem:
                // Items without an item config are dropped before sorting, because every sort key
                // below reads GetItemConf(gid) directly. FindAll returns a new list, so this tab
                // does not reorder the user's own item list.
                var tmpItems = dataUser.ViewUser.items.FindAll(e => App.Game.ConfigureMgr.GetItemConf(e.gid) != null);
                tmpItems.Sort(new CompareChain<PBViewItem>(false)
                    .Add(item => App.Game.ConfigureMgr.GetItemConf(item.gid).canUse ? 0 : 1, false)
                    .Add(item => App.Game.ConfigureMgr.GetItemConf(item.gid).quality, true)
                    .Add(item => item.gid, true));
                foreach (var item in tmpItems)
                {
                    // Only records whose active field is 0 are shown on this tab.
                    if (item.active == 0)
                        list.Add(new BagSortItem(item.gid, item.count, item));
                }
                break;
            case BagFrame.EBagFilterType.eSoul:
                // Unlike the item tab, this and the following tabs sort the user's own lists in
                // place, so the order of ViewUser's lists changes with each refresh.
                dataUser.ViewUser.soulFragments.Sort(
                    new CompareChain<PBViewSoulFragment>(false)
                    .Add(item => item.count, true)                    
                    .Add(item => item.gid, true));
                foreach (var item in dataUser.ViewUser.soulFragments)
                {
                    list.Add(new BagSortItem(item.gid, item.count, item));
                }
                break;
            case BagFrame.EBagFilterType.eGem:
                dataUser.ViewUser.gem.Sort(
                    new CompareChain<PBViewGem>(false)
                    .Add(item => App.Game.ConfigureMgr.GetGemConf(item.gid).quality, true)
                    .Add(item => App.Game.ConfigureMgr.GetGemConf(item.gid).type, false)
                    .Add(item => item.gid, true));
                foreach (var item in dataUser.ViewUser.gem)
                {
                    list.Add(new BagSortItem(item.gid, item.count, item));
                }
                break;
            case BagFrame.EBagFilterType.eGemFragment:
                dataUser.ViewUser.gemFragment.Sort(
                    new CompareChain<PBViewGemFragment>(false)
                    .Add(item => item.count >= App.Game.ConfigureMgr.GetGemFragmentConf(item.gid).needCount ? 0 : 1, false)
                    .Add(item => App.Game.ConfigureMgr.GetGemConf(App.Game.ConfigureMgr.GetGemFragmentConf(item.gid).gemGid).quality, true)
                    .Add(item => item.gid, true));
                foreach (var item in dataUser.ViewUser.gemFragment)
                {
                    list.Add(new BagSortItem(item.gid, item.count, item));
                }
                break;
            case BagFrame.EBagFilterType.eArtifact:
                dataUser.ViewUser.artifacts.Sort(
                    new CompareChain<PBViewHeroArtifact>(false)
                    .Add(item => App.Game.ConfigureMgr.GetArtifactConf(item.gid).quality, true)
                    .Add(item => App.Game.ConfigureMgr.GetArtifactConf(item.gid).showLevel, true)
                    .Add(item => item.gid, true)
                    );
                foreach (var item in dataUser.ViewUser.artifacts)
                {
                    // Only artifacts whose config type is ARTIFACT appear here. They are added
                    // with no view record, so anything reading BagSortItem.view on this tab gets
                    // null.
                    if (item.GetConfType() != (int)global::config.PBArtifactConf.PBArtifactType.ARTIFACT)
                        continue;
                    list.Add(new BagSortItem(item.gid, item.count, null));
                }
                break;
            case BagFrame.EBagFilterType.eArtifactMaterial:
                dataUser.ViewUser.artifacts.Sort(
                    new CompareChain<PBViewHeroArtifact>(false)
                    .Add(item => App.Game.ConfigureMgr.GetArtifactConf(item.gid).type, true)
                    .Add(item => App.Game.ConfigureMgr.GetArtifactConf(item.gid).quality, true)
                    .Add(item => App.Game.ConfigureMgr.GetArtifactConf(item.gid).showLevel, true)
                    .Add(item => item.gid, true)
                    );
                List<int> ids = new List<int>();
                foreach (var item in dataUser.ViewUser.artifacts)
                {
                    // The list is sorted first, so when several records share a gid only the first
                    // one in sorted order is shown, with its own count. For example, two gid 7
                    // entries with counts 3 and 5 yield one tile.
                    if (ids.Contains(item.gid))
                        continue;
                    ids.Add(item.gid);
                    var config = App.Game.ConfigureMgr.GetArtifactConf(item.gid);
                    // Artifact souls and the heroes' artifacts (their own tab) are left out of the
                    // material tab.
                    if (config.type == (int)global::config.PBArtifactConf.PBArtifactType.ARTIFACT_SOUL || config.type == (int)global::config.PBArtifactConf.PBArtifactType.ARTIFACT)
                        continue;
                    list.Add(new BagSortItem(item.gid, item.count, item));
                }
                break;
            case BagFrame.EBagFilterType.eArtifactFragment:
                dataUser.ViewUser.heroArtFragments.Sort(
                    new CompareChain<PBViewArtifactFragment>(false)
                    .Add(item => ((GlobalType)App.Game.ConfigureMgr.GetArtifactFragmentConf(item.gid).synthesisArtifactGid).IsScroll() ? -1 : (item.count >= App.Game.ConfigureMgr.GetArtifactConf(App.Game.ConfigureMgr.GetArtifactFragmentConf(item.gid).synthesisArtifactGid).synConf[0].count ? 0 : 1), false)
                    .Add(item => App.Game.ConfigureMgr.GetArtifactFragmentConf(item.gid).gid, true)
                    .Add(item => item.count, true)
                    .Add(item => item.gid, true)
                    );
                foreach (var item in dataUser.ViewUser.heroArtFragments)
                {
                    var conf = App.Game.ConfigureMgr.GetArtifactFragmentConf(item.gid);
                    // Fragments of type ARTIFACT_SOUL and scroll fragments are left out here even
                    // though the sort above ranked them.
                    if (conf.type == (int)global::config.PBArtifactConf.PBArtifactType.ARTIFACT_SOUL || ((GlobalType)conf.synthesisArtifactGid).IsScroll())
                        continue;
                    list.Add(new BagSortItem(item.gid, item.count, item));
                }
                break;
        }

        // Each entry of items is a List<BagSortItem> of up to four elements, one per row. With 10
        // entries, i takes 0, 4 and 8, which gives rows of 4, 4 and 2. An empty tab gives an empty
        // items list.
        ArrayList items = new ArrayList();
        for (int i = 0; i < list.Count; i += 4)
        {

            List<BagSortItem> eachRow = new List<BagSortItem>();
            for (int j = i; j < list.Count && j < i + 4; j++)
            {
                eachRow.Add(list[j]);
            }
            if (eachRow.Count > 0)
            {
                items.Add(eachRow);
            }
        }

        listPopulator.InitTableView(items, NextRefreshStartIndex);
    }

    /// <summary>
    /// Button indexes 0 to 6 map to the tabs in the same order RefreshButtonState uses for
    /// highlighting. Any other index leaves the filter unchanged but still resets the start index
    /// and refreshes.
    /// </summary>
    public void OnClickFilterButton(int index)
    {
        NextRefreshStartIndex = 0;
        switch (index)
        {
            case 0:
                BagFrame.currentFilter = BagFrame.EBagFilterType.eItem;
                break;
            case 1:
                BagFrame.currentFilter = BagFrame.EBagFilterType.eSoul;
                break;
            case 2:
                BagFrame.currentFilter = BagFrame.EBagFilterType.eGem;
                break;
            case 3:
                BagFrame.currentFilter = BagFrame.EBagFilterType.eArtifact;
                break;
            case 4:
                BagFrame.currentFilter = BagFrame.EBagFilterType.eArtifactMaterial;
                break;
            case 5:
                BagFrame.currentFilter = BagFrame.EBagFilterType.eArtifactFragment;
                break;
            case 6:
                BagFrame.currentFilter = BagFrame.EBagFilterType.eGemFragment;
                break;
            default:
                break;
        }
        RefreshBag();
    }
    
    /// <summary>
    /// Maps the current filter back to its button index and highlights that button. A filter value
    /// outside the listed cases leaves the buttons as they are.
    /// </summary>
    public void RefreshButtonState()
    {
        switch (BagFrame.currentFilter)
        {
            case BagFrame.EBagFilterType.eItem:
                RefreshButton(0);
                break;
            case BagFrame.EBagFilterType.eSoul:
                RefreshButton(1);
                break;
            case BagFrame.EBagFilterType.eGem:
                RefreshButton(2);
                break;
            case BagFrame.EBagFilterType.eArtifact:
                RefreshButton(3);
                break;
            case BagFrame.EBagFilterType.eArtifactMaterial:
                RefreshButton(4);
                break;
            case BagFrame.EBagFilterType.eArtifactFragment:
                RefreshButton(5);
                break;
            case BagFrame.EBagFilterType.eGemFragment:
                RefreshButton(6);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only the button at index is shown in its Up state, and every other button shows its Down
    /// state. DownButtons must be at least as long as UpButtons, because both arrays are indexed up
    /// to UpButtons.Length.
    /// </summary>
    private void RefreshButton(int index)
    {
        for (int i = 0; i < UpButtons.Length; i++)
        {
            UpButtons[i].SetActive(i == index);
            DownButtons[i].SetActive(!(i == index));
        }
    }

    #endregion

    public void UseItem(view.PBViewItem item)
    {
        BagFrame.BagUseItem(item);
    }

    public void SellItem(view.PBViewItem item)
    {
        BagFrame.BagSellItem(item);
    }
    
    public void CloseUI()
    {
        // The frame is deactivated first. Then the active newbie guide step is moved on only when
        // its arrow targets "Close", so closing at any other point leaves the guide where it is.
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BagFrame, false);
        // guide
        if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Close")
        {
            App.Game.NewbieGuideMgr.NextStep();
        }
    }

    public void ResortBag()
    {
        QuickParamMsg msg = new QuickParamMsg("SortBag");
        // The message carries 1 when isItemShow is true and 0 when it is false. The receiver of
        // the "SortBag" message does the sorting, not this method.
        msg._int = isItemShow ? 1 : 0;
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }

    private void Awake()
    {
        XDataBagFrameWrapper ngui = GetComponent<XDataBagFrameWrapper>();
        if (ngui != null)
        {
            // Copies the enabled flag and each reference from the XData counterpart. If that
            // component is missing, the values serialized on this component stay as they are.
            this.enabled = ngui.enabled;
            Grid = ngui.Grid;
            TemplateItem = ngui.TemplateItem;
            NoItemIndicator = ngui.NoItemIndicator;
            if (ngui.listPopulator != null)
            {
                // The existing populator is reused if present, and one is added only when it is
                // missing.
                listPopulator = ngui.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulator == null)
                {
                    listPopulator = ngui.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }
            UpButtons = ngui.UpButtons;
            DownButtons = ngui.DownButtons;
        }
    }
}
/// <summary>
/// One tile of the bag list, holding its gid, count and source record. The record is the item,
/// soul, gem, artifact or fragment view, or null on the artifact tab.
/// </summary>
public class BagSortItem
{
    public int gid;
    public int count;
    public ProtoBuf.IExtensible view;
    public BagSortItem(int gid, int count, ProtoBuf.IExtensible view)
    {
        this.gid = gid;
        this.count = count;
        this.view = view;
    }
}
