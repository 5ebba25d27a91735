/*
 * Fills a scrolling grid with attribute rows in one of two modes, chosen by the static
 * HeroInformationFrame.masterDetailUseType: rows per level built from the Item template, or
 * per-attribute glyph totals built from GlyphItem. Awake takes the widget references from an
 * XDataMasterDetailFrameWrapper when one is present, and Start sets the title text for the current
 * mode. AddDetailItem and InitGlyph instantiate rows under Grid and record them in Objs and
 * glyphObjs, so MasterItemClear can destroy them later. RepositionNow lays out the grid after rows
 * change.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using config;
using view;

public class MasterDetailFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Display mode, compared against HeroInformationFrame.masterDetailUseType in Start and
    /// RepositionNow.
    /// </summary>
    public enum UseType
    {
        MaseterDetail = 0,
        Glyph=1
    }
	public UILabel Title;
	public GameObject Grid;
	public GameObject Item;
	public GameObject GlyphItem;
	public GameObject Root;
	/// <summary>
	/// Level rows keyed by level, so each level has at most one row.
	/// </summary>
	public Dictionary<int, GameObject> Objs=new Dictionary<int, GameObject>();
	/// <summary>
	/// Glyph attribute rows; RepositionNow uses their count to decide whether scrolling stays
	/// enabled.
	/// </summary>
	public List<GameObject> glyphObjs = new List<GameObject>();
	void Start()
	{
		// The title is chosen once, in Start; a later change of mode does not update it.
		if (HeroInformationFrame.masterDetailUseType == UseType.MaseterDetail)
		{
			Title.text = MultilanguageMgr.GetMutiText("text_1472");
		}
		else 
		{
			Title.text = MultilanguageMgr.GetMutiText("text_1852");
		}

	}

	void Update()
	{

	}

	/// <summary>
	/// Both collections are emptied after destroying, so later AddDetailItem calls for the same
	/// levels create fresh rows instead of being skipped.
	/// </summary>
	void MasterItemClear()
	{
		foreach (var obj in Objs.Values)
		{
			Destroy(obj);
		}
		Objs.Clear();
		foreach (var obj in glyphObjs)
		{
			Destroy(obj);
		}
		glyphObjs.Clear();
	}

	void AddDetailItem(int Lv)
	{
		// A level that already has a row is ignored.
		if (!Objs.ContainsKey(Lv))
		{
			GameObject Temp = Instantiate(Item);
			Temp.SetActive(true);
			// Parenting under Grid and resetting local position and scale lets the UIGrid place
			// the row when RepositionNow runs.
			Temp.transform.parent = Grid.transform;
			Temp.transform.localPosition = Vector3.zero;
			Temp.transform.localScale = Vector3.one;
			// Unity's SendMessage invokes InitMasterAttrItem on the new row's components, passing
			// the level.
			Temp.SendMessage("InitMasterAttrItem", Lv);
			Objs.Add(Lv, Temp);
		}

	}
    /// <summary>
    /// Totals per attribute type: each glyph's base attributes from its config, then its own affix
    /// values, then set bonuses; one row per type. For example, two glyphs with base Attack 10 each
    /// and one Attack affix of 5 give Attack 25 before set bonuses. Rows are only added here, never
    /// removed.
    /// </summary>
    void InitGlyph(List<PBViewGlyph> equipedGlyphs) 
    {
        Dictionary<PBAbilityType, int> attrValDic = new Dictionary<PBAbilityType, int>();
        List<int> glyphSetIds=new List<int>();
        for (int i = 0; i < equipedGlyphs.Count; i++) 
        {
            PBGlyphConf glyphCfg = App.Game.ConfigureMgr.GetGlyphConf(equipedGlyphs[i].gid);
            // The list receives glyph gids, which is what CalcGlyphSuitFightVal takes.
            glyphSetIds.Add(equipedGlyphs[i].gid);
            // attrTypes and attrBases are read as parallel lists by index.
            for (int j = 0; j < glyphCfg.attrTypes.Count; j++) 
            {
                if (attrValDic.ContainsKey(glyphCfg.attrTypes[j]))
                {
                    attrValDic[glyphCfg.attrTypes[j]] += glyphCfg.attrBases[j];
                }
                else 
                {
                    attrValDic[glyphCfg.attrTypes[j]] = glyphCfg.attrBases[j];
                }
            }
            // affixGids and affixValues are parallel by index; an affix whose config is not found
            // is skipped and its value not counted.
            for (int j = 0; j < equipedGlyphs[i].affixGids.Count; j++) 
            {               
                PBGlyphAffixConf tmpAffixConf = App.Game.ConfigureMgr.GetGlyphAffixConf(equipedGlyphs[i].affixGids[j]);
                if (tmpAffixConf != null)
                {
                    if (attrValDic.ContainsKey(tmpAffixConf.attrType))
                    {
                        attrValDic[tmpAffixConf.attrType] += equipedGlyphs[i].affixValues[j];
                    }
                    else
                    {
                        attrValDic[tmpAffixConf.attrType] = equipedGlyphs[i].affixValues[j];
                    }
                }
            
            }
        }

        Dictionary<PBAbilityType, int> suitRewardAttrDic = CalcGlyphSuitFightVal(glyphSetIds);
        foreach (var key in suitRewardAttrDic.Keys) 
        {
            if (attrValDic.ContainsKey(key))
            {
                attrValDic[key] += suitRewardAttrDic[key];
            }
            else 
            { 
                attrValDic[key] = suitRewardAttrDic[key];
            }
        }

        // The three strings go to InitGlyphAttrItem in this order: icon, localized name, total
        // value.
        foreach (var key in attrValDic.Keys) 
        {
            GameObject Temp = Instantiate(GlyphItem);
            Temp.SetActive(true);
            Temp.transform.parent = Grid.transform;
            Temp.transform.localPosition = Vector3.zero;
            Temp.transform.localScale = Vector3.one;
            List<string> tmpArr = new List<string>();
            tmpArr.Add(App.Game.ConfigureMgr.GetAttributeConf(key).icon);
            tmpArr.Add(MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(key).nameId));
            tmpArr.Add(attrValDic[key].ToString());
            Temp.SendMessage("InitGlyphAttrItem", tmpArr);
            glyphObjs.Add(Temp);

        }
    }

    /// <summary>
    /// For each set, counts the equipped glyphs in it and adds the bonus of every tier reached.
    /// With gids A, B, C where A and C belong to set 5: at A the count is 1 plus 1 for C, giving 2;
    /// at C, set 5 is already recorded and skipped. With tier counts [2, 4], a count of 3 earns
    /// tier 0 only, while 4 earns both, since tiers stack.
    /// </summary>
    Dictionary<PBAbilityType, int> CalcGlyphSuitFightVal(List<int> equipedGlyphGid) 
    {
        Dictionary<PBAbilityType, int> tmpDic = new Dictionary<PBAbilityType, int>();
        List<int> tmpGlyphSetIds = new List<int>();
        for (int i = 0; i < equipedGlyphGid.Count; i++)
        {
            PBGlyphConf tmpConf = App.Game.ConfigureMgr.GetGlyphConf(equipedGlyphGid[i]);
            //统计可以激活的有效套装
            if (tmpConf.setId == 0 || tmpGlyphSetIds.Contains(tmpConf.setId))
            {
                continue;
            }
            tmpGlyphSetIds.Add(tmpConf.setId);
            List<int> tmpSetGlyphGids = App.Game.ConfigureMgr.GetGlyphSetGlyphGids(tmpConf.setId);
            int tmpCount = 1;
            // Only later glyphs are scanned, since the first glyph of a set is the one that
            // reaches this point and counts itself as 1.
            for (int j = i + 1; j < equipedGlyphGid.Count; j++)
            {
                if (tmpSetGlyphGids.Contains(equipedGlyphGid[j]))
                {
                    tmpCount += 1;
                }
            }

            // A single piece of a set earns no bonus.
            if (tmpCount > 1)
            {
                PBGlyphSetConf tmpGlyphSetConf = App.Game.ConfigureMgr.GetGlyphSetConf(tmpConf.setId);
                for (int j = tmpGlyphSetConf.counts.Count - 1; j >= 0; j--)
                {
                    if (tmpCount >= tmpGlyphSetConf.counts[j])
                    {
                        if (tmpDic.ContainsKey(tmpGlyphSetConf.attrTypes[j]))
                        {
                            tmpDic[tmpGlyphSetConf.attrTypes[j]] += tmpGlyphSetConf.attrValues[j];
                        }
                        else
                        {
                            tmpDic[tmpGlyphSetConf.attrTypes[j]] = tmpGlyphSetConf.attrValues[j];
                        }
                    }
                }
            }
        }
        return tmpDic;
    }

	void OnCloseMasterDetail()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MasterDetailFrame);
	}

	/// <summary>
	/// Assumes Grid's parent carries a UIScrollView. In Glyph mode with fewer than 15 rows
	/// scrolling is turned off; nothing here turns it back on.
	/// </summary>
	void RepositionNow()
	{
		UIGrid grid = Grid.GetComponent<UIGrid>();
		grid.repositionNow = true;
        UIScrollView scrollView = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
        if (HeroInformationFrame.masterDetailUseType == UseType.Glyph && glyphObjs.Count < 15) 
        {
            scrollView.enabled = false;
        }
	}

	void OnLeftSideShowPosition()
	{
		Root.transform.localPosition = new Vector3(-180, 30, 0);
	}

	/// <summary>
	/// Objs and glyphObjs are not copied and keep their own collections.
	/// </summary>
	void Awake()
	{
		XDataMasterDetailFrameWrapper NewWrapper = GetComponent<XDataMasterDetailFrameWrapper>();
		if (NewWrapper != null)
		{
			enabled = NewWrapper.enabled;
			Title = NewWrapper.Title;
			Grid = NewWrapper.Grid;
			Item = NewWrapper.Item;
			GlyphItem = NewWrapper.GlyphItem;
			Root = NewWrapper.Root;
		}

	}


}
