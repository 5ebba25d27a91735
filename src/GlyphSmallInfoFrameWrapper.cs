/*
 * Shows the current hero's glyphs from HeroToBattleFrame in five slots, together with a combined
 * power value. Start first resolves the HeroGlyphItem components through CopyField, then fills one
 * slot per glyph and hides the others. It then copies the glyph list into
 * MasterDetailFrame.Instance.OtherGlyph and finally computes the power text.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using LittleEmpire2;
using config;
using rpc;

public class GlyphSmallInfoFrameWrapper : MonoBehaviour
{
	public UILabel FightVal;

	/// <summary>
	/// Filled by CopyField; the loop in Start covers only these five slots, so glyphs after the
	/// fifth are not shown.
	/// </summary>
	private HeroGlyphItem[] glyphItems = new HeroGlyphItem[5];

	void Awake ()
	{
		XDataGlyphSmallInfoFrameWrapper data = GetComponent<XDataGlyphSmallInfoFrameWrapper>();
		if (data != null)
		{
			enabled = data.enabled;
			FightVal = data.FightVal;
		}
	}

	// Use this for initialization
	void Start ()
	{
	    CopyField();
        for (int i = 0; i < glyphItems.Length; i++ )
	    {
	        var hasGlyph = i < HeroToBattleFrame.Instance.GetCurHeroGlyph().Count;
            glyphItems[i].glyphGo.SetActive(hasGlyph);
	        if (hasGlyph)
	        {
                PBGlyphConf conf = App.Game.ConfigureMgr.GetGlyphConf(HeroToBattleFrame.Instance.GetCurHeroGlyph()[i].gid);
                glyphItems[i].glyphQuality.atlas = glyphItems[i].IconAtlas;
                glyphItems[i].glyphQuality.spriteName = UIUtils.GetGlyphQualitySpriteName(conf.quality);
                UIUtils.SetGlyphIconInfo(conf, glyphItems[i].glyphIcon, glyphItems[i].glyphSpecialBoard, glyphItems[i].glyphSpecialIcon);
	        }
	    }

	    // An existing OtherGlyph is cleared and refilled in place, so any other holder of that
	    // list sees the new contents.
	    if (MasterDetailFrame.Instance.OtherGlyph != null)
	    {
            MasterDetailFrame.Instance.OtherGlyph.Clear();
	    }
	    else
	    {
            MasterDetailFrame.Instance.OtherGlyph = new List<PBViewGlyph>();
	    }
        MasterDetailFrame.Instance.OtherGlyph.AddRange(HeroToBattleFrame.Instance.GetCurHeroGlyph());
        
	    CalcFightVal();
	}

    /// <summary>
    /// Each glyph becomes an int row of its gid followed by affix id and value pairs. For example,
    /// gid 7 with affixes (101, 20) and (102, 35) gives {7, 101, 20, 102, 35}. All rows are passed
    /// together to PowerRankManager.ComputeGlyph.
    /// </summary>
    private void CalcFightVal()
    {
        int[][] glyphsArr = new int[HeroToBattleFrame.Instance.GetCurHeroGlyph().Count][];
        for (int i = 0; i < HeroToBattleFrame.Instance.GetCurHeroGlyph().Count; i++)
        {
            PBViewGlyph curGlyph = HeroToBattleFrame.Instance.GetCurHeroGlyph()[i];
            List<int> affixValues = new List<int>();
            affixValues.Add(curGlyph.gid);
            for (int j = 0; j < curGlyph.affixGids.Count; j++)
            {
                affixValues.Add(curGlyph.affixGids[j]);
                affixValues.Add(curGlyph.affixValues[j]);
            }
            glyphsArr[i] = affixValues.ToArray();
        }
        FightVal.text = LBE.Ralrorex.PowerRankManager.Instance.ComputeGlyph(glyphsArr).ToString();
    }

    /// <summary>
    /// Needs an XDataGlyphSmallInfoFrameWrapper on this object with no more than five glyphItems
    /// entries, each carrying a HeroGlyphItem.
    /// </summary>
    private void CopyField()
    {
        XDataGlyphSmallInfoFrameWrapper framew = GetComponent<XDataGlyphSmallInfoFrameWrapper>();
        for (int i = 0; i < framew.glyphItems.Length; i++)
        {
            glyphItems[i] = framew.glyphItems[i].gameObject.GetComponent<HeroGlyphItem>();
        }
    }
}
