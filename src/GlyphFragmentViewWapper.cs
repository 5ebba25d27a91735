/*
 * Builds a scrollable list of the user's glyph fragments, filters it by hero type, groups it two
 * per row and passes it to an InfiniteListPopulator. The inited flag makes InitData run only once.
 * The tab message and the refresh message clear that flag and call InitData again, so the list
 * reloads using curIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using config;
using LittleEmpire2;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using view;
using rpc;

public class GlyphFragmentViewWapper : MonoBehaviour {
    public UIScrollView scroll;
    public GameObject GridGo;
    private DataSysUser userData;
    private List<PBViewGlyphFragment> glyphFragments;
    private InfiniteListPopulator listPopulator;
    /// <summary>
    /// Passed to GetAllGlyphFragment and changed by the tab message.
    /// </summary>
    private int curIndex = 0;

    private List<view.PBViewGlyphFragment> itemsGlyphFragment = new List<PBViewGlyphFragment>();

    private System.Collections.Generic.List<long> initSelectedIDs = new List<Int64>();

    // Use this for initialization
    void Start()
    {
        InitData(0);
    }

    private bool inited;
    /// <summary>
    /// A heroType of 0 accepts every fragment. Any other value accepts a fragment whose glyph has
    /// no heroIds, or has at least one hero whose warrior config type equals heroType. Every call
    /// shown passes 0.
    /// </summary>
    public void InitData(int heroType)
    {
        if (inited) return;

        listPopulator = GridGo.transform.parent.GetComponentInChildren<InfiniteListPopulator>();
        userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        glyphFragments = userData.GetAllGlyphFragment(curIndex);

        scroll.ResetPosition();
        itemsGlyphFragment.Clear();
        var listItem = new ArrayList();
        foreach (PBViewGlyphFragment glyphFragment in glyphFragments)
        {
            PBGlyphPieceConf frag = App.Game.ConfigureMgr.GetGlyphFragmentConf(glyphFragment.gid);
            bool ok = false;
            if (heroType == 0)
            {
                ok = true;
            }
            else
            {
                PBGlyphConf conf = App.Game.ConfigureMgr.GetGlyphConf(frag.glyphId);
                // 通过heroId 获取 职业类型， 然后比较
                if (conf.heroIds.Count == 0)
                {
                    ok = true;
                }
                else
                {
                    foreach (int heroId in conf.heroIds)
                    {
                        PBWarriorItemConf heroConf = App.Game.ConfigureMgr.GetWarriorConf(heroId);
                        if (heroConf != null && heroConf.type == heroType)
                        {
                            ok = true;
                            break;
                        }
                    }
                }
            }

            if (ok)
            {
                itemsGlyphFragment.Add(glyphFragment);
            }
        }

        // Pairs fragments into rows, so five fragments give the rows [0, 1], [2, 3] and [4].
        for (int i = 0; i < itemsGlyphFragment.Count; i += 2)
        {
            GlyphListItemContainerData data = new GlyphListItemContainerData();
            data.glyphsFragments.Add(itemsGlyphFragment[i]);
            if (i + 1 < itemsGlyphFragment.Count)
            {
                data.glyphsFragments.Add(itemsGlyphFragment[i + 1]);
            }
            listItem.Add(data);
        }

        GridGo.SetActive(true);
        GridGo.GetComponent<UIGrid>().Reposition();
        listPopulator.InitTableView(listItem, 0);
        // Scrolling is enabled only when there are more than four fragments.
        this.scroll.enabled = (itemsGlyphFragment.Count > 4);

        inited = true;
    }

    /// <summary>
    /// Clearing inited first is what lets InitData reload for the new index.
    /// </summary>
    private void GlyphViewTabMsg(Int32 idx)
    {
        inited = false;
        curIndex = idx;
        InitData(0);
    }

    public void SetSelected(System.Collections.Generic.List<long> selectedIDs)
    {
        this.initSelectedIDs.Clear();
        this.initSelectedIDs.AddRange(selectedIDs);
    }

    /// <summary>
    /// Its name matches the message each list item sends upward after a combine.
    /// </summary>
    public void RefreshGlyphFragment(GlyphFragmentListItem item)
    {
        inited = false;
        this.InitData(0);
    }

    void Awake()
    {
        var xData = this.GetComponent<XDataGlyphFragmentViewWapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            this.scroll = xData.scroll;
            this.GridGo = xData.GridGo;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
