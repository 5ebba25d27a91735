using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using config;
using LittleEmpire2;
using view;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.InfiniteList;


public class GlyphAllViewhWapper : MonoBehaviour
{
    public UIScrollView scroll;
    public GameObject GridGo;

    private InfiniteListPopulator listPopulator;
    private DataSysUser userData;
    private List<PBViewGlyph> allGlyphs;
    List<long> initSelectedIDs = new List<long>(); 
    void Start()
    {
        // The view opens filtered by quality 2.
        InitData(2);
    }

    #region Init Data
    void InitData(int filterQuality)
    {
        userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        allGlyphs = userData.GetAllGlyph(filterQuality);

        listPopulator = scroll.GetComponentInChildren<InfiniteListPopulator>();
		
		ArrayList contents = new ArrayList();
		// Glyphs are packed two per row. An odd count leaves the last row with a single glyph.
		for (int i = 0; i < allGlyphs.Count; i += 2)
		{
		    GlyphListItemContainerData data = new GlyphListItemContainerData();

		    data.glyphs.Add(allGlyphs[i]);

		    if ( (i + 1) < allGlyphs.Count)
		    {
		        data.glyphs.Add(allGlyphs[i + 1]);
		    }

		    contents.Add(data);
		}
		GridGo.SetActive(true);
		// The grid is activated and repositioned before InitTableView, so the populator lays out
		// against the current grid.
		GridGo.GetComponent<UIGrid>().Reposition();
        listPopulator.InitTableView(contents);

        // Scrolling is only enabled above four glyphs, meaning more than two rows.
        scroll.enabled = allGlyphs.Count > 4;
    }
    #endregion 

    void GlyphViewTabMsg(int idx)
    {
        // The tab index is passed straight through as the quality filter for InitData.
        InitData(idx);
    }

    void SetData(GameObject obj, PBViewGlyph glyph)
    {
        GlyphListItem Controller = obj.GetComponent<GlyphListItem>();
        Controller.Init(glyph);
    }

    #region unity
    /// <summary>
    /// Awake is used to initialize any variables or game state before the game starts. 
    /// Awake is only called once during the lifetime of the script instance.
    /// Awake is called after all objects are initialized so you can safely speak to other objects or query them using eg. GameObject.FindWithTag. 
    /// Each GameObject's Awake is called in a random order between objects. 
    /// Because of this, you should use Awake to set up references between scripts, and use Start to pass any information back and forth. 
    /// Awake is always called before any Start functions. 
    /// This allows you to order initialization of scripts.
    /// </summary>
    void Awake()
    {
        XDataGlyphAllViewhWapper wrap = GetComponent<XDataGlyphAllViewhWapper>();
        if (null != wrap)
        {
            enabled = wrap.enabled;
            scroll = wrap.scroll;
            GridGo = wrap.GridGo;
        }
    }
	
	void Update()
	{
	}
    #endregion
}
