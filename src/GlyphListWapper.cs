/*
 * Builds the scrollable glyph picker once. Start chooses the mode, gathers the user's idle glyphs,
 * removes those matching the target hero's current glyphs and those the hero cannot use, sorts by
 * quality and packs them two per row into an InfiniteListPopulator. The inited flag stops later
 * Start calls from rebuilding the list.
 */
using LBE;
using config;
using rpc;
using view;
using LittleEmpire2;
using LittleEmpire2.Base;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GlyphListWapper : MonoBehaviour
{
    public GameObject GridGo;

    public XDataGlyphListWapper.UseType useType;

    private DataSysUser userData;
    private List<PBViewGlyph> idleGlyphs;

    private List<PBViewGlyph> itemsGlyph = new List<PBViewGlyph>();
    private InfiniteListPopulator listPopulator;

    /// <summary>
    /// Set at the end of Start so the list is built at most once per component.
    /// </summary>
    private bool inited = false;

    private List<long> initSelectedIDs = new List<long>();

    // Use this for initialization
    void Start()
    {
        if (inited)
        {
            return;
        }
        if (GlyphSelectFrame.isDecompose)
        {
            useType = XDataGlyphListWapper.UseType.Decompose;
        }

        listPopulator = GridGo.transform.parent.GetComponentInChildren<InfiniteListPopulator>();
        userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        idleGlyphs = userData.GetAllIdleGlyph();

        List<long> filterGlyph = new List<long>();
        // Decompose filters by instance id, Choose filters by config id, so in Choose mode any
        // idle glyph of the same kind the hero already wears is hidden. Other modes filter
        // nothing.
        if (HeroInformationFrame.operGlyphHeroId != 0)
        {
            List<PBViewGlyph> glyphListOnHero = userData.GetGlyphsWithHeroId(HeroInformationFrame.operGlyphHeroId);
            foreach (PBViewGlyph g in glyphListOnHero)
            {
                if (useType == XDataGlyphListWapper.UseType.Decompose)
                {
                    filterGlyph.Add(g.id);
                }
                else if (useType == XDataGlyphListWapper.UseType.Choose) { filterGlyph.Add(g.gid); }
            }
        }

        ArrayList listdata = new ArrayList();

        foreach (PBViewGlyph g in idleGlyphs)
        {
            if (useType == XDataGlyphListWapper.UseType.Decompose)
            {
                if (filterGlyph.Contains(g.id))
                {
                    continue;
                }
            }else if (useType == XDataGlyphListWapper.UseType.Choose)
            {
                if (filterGlyph.Contains(g.gid))
                {
                    continue;
                }
            }
            PBGlyphConf conf = App.Game.ConfigureMgr.GetGlyphConf(g.gid);
			bool canEquip = false;
			bool levelEnough = false;
            // With a target hero, the hero's config id must appear in heroIds and its level must
            // reach heroLevel; with no hero both checks pass.
            if (HeroInformationFrame.operGlyphHeroId != 0)
            {
                PBViewHero hero = userData.ViewUser.heroes.Find(e => e.id == HeroInformationFrame.operGlyphHeroId);
				canEquip = conf.heroIds.Contains(hero.gid);
				levelEnough = hero.level >= conf.heroLevel;
            }
            else
            {
				canEquip = true;
				levelEnough = true;
            }

			// An empty heroIds list counts as usable by every hero, but the level check still
			// applies.
			if (conf.heroIds.Count == 0 || canEquip)
			{
				if (levelEnough)
				{
					itemsGlyph.Add(g);
				}
			}
        }
        itemsGlyph.Sort(
            delegate (PBViewGlyph a, PBViewGlyph b)
            {
                // Subtracting a's quality from b's sorts highest quality first; List.Sort is
                // unstable, so glyphs of equal quality may come out in any order.
                return App.Game.ConfigureMgr.GetGlyphConf(b.gid).quality - App.Game.ConfigureMgr.GetGlyphConf(a.gid).quality;
            }
        );

        // Pairs glyphs into rows, so five glyphs give rows [0,1], [2,3] and [4].
        for (int i = 0; i < itemsGlyph.Count; i += 2)
        {
            GlyphListItemContainerData data = new GlyphListItemContainerData();
            data.glyphs.Add(itemsGlyph[i]);
            if (i + 1 < itemsGlyph.Count)
            {
                data.glyphs.Add(itemsGlyph[i + 1]);
            }
            listdata.Add(data);
        }
        GridGo.SetActive(true);
        GridGo.GetComponent<UIGrid>().Reposition();
        listPopulator.InitTableView(listdata);
        // Scrolling is enabled only for more than four glyphs.
        GridGo.transform.parent.GetComponent<UIScrollView>().enabled = itemsGlyph.Count > 4;
        inited = true;
    }

    public void SetSelected(List<long> selectedIDs)
    {
        initSelectedIDs.Clear();
        initSelectedIDs.AddRange(selectedIDs);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs before Start, so a useType copied from XDataGlyphListWapper can still be replaced by
    /// Decompose in Start.
    /// </summary>
    void Awake()
    {
        XDataGlyphListWapper data = GetComponent<XDataGlyphListWapper>();
        if (data != null)
        {
            enabled = data.enabled;
            GridGo = data.GridGo;
            useType = data.useType;
        }
    }
}
