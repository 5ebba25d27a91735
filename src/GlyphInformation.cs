/*
 * Fills a glyph detail panel with the glyph's quality, name, icon, allowed heroes, fight value,
 * base stats, affixes and set bonuses. Start caches the glyph and hero ids from static
 * HeroInformationFrame fields, and Refresh resolves the glyph instance and its config before
 * running four fill steps in a fixed order. InitOtherAttribute must run before InitSuit, because
 * it computes suitLayoutY, which InitSuit uses to place the set section below the affix rows.
 * Awake runs first and swaps in the UI references from an XDataGlyphInformation component when
 * there is one.
 */
using LBE;
using LBE.Ralrorex;
using config;
using rpc;
using view;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlyphInformation : MonoBehaviour
{
    /// <summary>
    /// Vertical space given to each affix row when the set section is pushed down; one extra row is
    /// added for the affix header.
    /// </summary>
    private const float OtherAttItemHeight = 55f;

    public UIAtlas iconAtlas;
    public UILabel title;
    public UISprite glyphIcon;
    public UISprite glyphQuality;
    public UILabel glyphName;
    public UISprite specialBoard;
    public UISprite specialIcon;

    public UILabel glyphRangeOfUse;
    public UILabel glyphFightVal;
    public UILabel glyphNeedLevel;

    public GameObject basicRoot;

    public UISprite[] attIcon;
    public UILabel[] attVal;


    public GameObject otherAttRoot;
    public UILabel[] otherAttTitle;
    public UISprite[] otherAttIcon;
    public UILabel[] otherAttDesc;

    public GameObject suitRoot;
    public UISprite[] suitQuality;
    public UISprite[] suitIcon;
    public UISprite[] suitSpecialBoard;
    public UISprite[] suitSpecialIcon;
    public UILabel[] suitName;
    public GameObject[] suitDisable;

    public UILabel[] suitDescTitle;
    public UILabel[] suitDescVal;

    public UIButton btnPolish;
    public UIButton btnReCast;
    public GameObject btnUnEquip;
    public GameObject btnChange;

    /// <summary>
    /// An owned glyph instance id, except in ListView mode with heroId 0, where Refresh casts it to
    /// int and uses it as a config id.
    /// </summary>
    private long glyphId;
    private long heroId;
    /// <summary>
    /// Stays null when there is no owned instance; the later steps then skip affixes, compute the
    /// fight value from the config id alone and hide the action buttons.
    /// </summary>
    private PBViewGlyph glyph;
    private PBGlyphConf glyphConf;

    private DataSysUser UserData;

    /// <summary>
    /// Written by InitOtherAttribute and read by InitSuit in the same Refresh.
    /// </summary>
    private float suitLayoutY;

    // Use this for initialization
    void Start()
    {
        // Read only here, so Refresh keeps using these cached ids even if the static fields change
        // later.
        glyphId = HeroInformationFrame.operGlyphId;
        heroId = HeroInformationFrame.HeroID;

        Refresh();
    }

    public void Refresh()
    {
        UserData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        // For any other detail type, glyph and glyphConf keep the values from the previous call.
        if (HeroInformationFrame.GlyphDetailType == HeroInformationFrame.GlyphDetailInformationType.ListView)
        {
            // A non-zero hero id means glyphId names an instance in the user's data; with hero id
            // 0 it is looked up as a config id and there is no instance.
            if (heroId != 0)
            {
                glyph = UserData.GetGlyph(glyphId);
                glyphConf = App.Game.ConfigureMgr.GetGlyphConf(glyph.gid);
            }
            else
            {
                glyph = null;
                glyphConf = App.Game.ConfigureMgr.GetGlyphConf((int)glyphId);
            }
        }
        else if (HeroInformationFrame.GlyphDetailType == HeroInformationFrame.GlyphDetailInformationType.Preview)
        {
            // Preview always looks up an instance, whatever heroId is, and hides the unequip and
            // change buttons.
            glyph = UserData.GetGlyph(glyphId);
            glyphConf = App.Game.ConfigureMgr.GetGlyphConf(glyph.gid);
            btnUnEquip.gameObject.SetActive(false);
            btnChange.gameObject.SetActive(false);
        }
        InitLeftInfo();
        InitBasicValue();
        InitOtherAttribute();
        InitSuit();
    }

    private void InitLeftInfo()
    {
        glyphQuality.spriteName = UIUtils.GetGlyphQualitySpriteName(glyphConf.quality);
        glyphName.text = MultilanguageMgr.GetMutiText(glyphConf.nameId);
        UIUtils.SetGlyphIconInfo(glyphConf, glyphIcon, specialBoard, specialIcon);
        // An empty heroIds list shows the fixed text "text_1824"; GlyphListWapper lets any hero
        // take such a glyph.
        if (glyphConf.heroIds.Count == 0)
        {
            glyphRangeOfUse.text = MultilanguageMgr.GetMutiText("text_1824");
        }
        else
        {
            string nameStr = string.Empty;
            foreach (int id in glyphConf.heroIds)
            {
                PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(id);
                if (conf != null)
                {
                    nameStr += MultilanguageMgr.GetMutiText(conf.nameId) + ", ";
                }
            }
            // Removes the trailing ", ". For example, two warriors A and B give "A, B, ", which
            // becomes "A, B". Warriors without a config are skipped, and if none are left the
            // string stays empty.
            nameStr = nameStr.Length >= 2 ? nameStr.Substring(0, nameStr.Length - 2) : nameStr;
            glyphRangeOfUse.text = string.Format(MultilanguageMgr.GetMutiText("text_1825"), nameStr);
        }
        // ComputeGlyph receives a single row laid out as [gid, affixGid0, affixValue0, affixGid1,
        // affixValue1, ...]. Two affixes give five ints; without an instance the row holds only
        // the config id.
        int[][] attributes = new int[1][];
        List<int> attributesList = new List<int>();
        if (glyph != null)
        {
            attributesList.Add(glyph.gid);
            for (int i = 0; i < glyph.affixGids.Count; i++)
            {
                attributesList.Add(glyph.affixGids[i]);
                attributesList.Add(glyph.affixValues[i]);
            }
        }
        else
        {
            attributesList.Add((int)glyphId);
        }
        attributes[0] = attributesList.ToArray();
        glyphFightVal.text = PowerRankManager.Instance.ComputeGlyph(attributes).ToString(); ;
        // Shows heroLevel plus one, so a config heroLevel of 9 is displayed as 10.
        glyphNeedLevel.text = MultilanguageMgr.GetMutiText("text_414") + ":" + (glyphConf.heroLevel + 1);
    }

    private void InitBasicValue()
    {
        // attrTypes and attrBases are parallel lists. attIcon and attVal need at least as many
        // slots, and any extra slots are left in whatever state they already had.
        for (int i = 0; i < glyphConf.attrTypes.Count; i++)
        {
            config.PBAbilityType type = glyphConf.attrTypes[i];
            string str = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(type).nameId) + "+" + glyphConf.attrBases[i];
            attIcon[i].gameObject.SetActive(true);
            attIcon[i].spriteName = App.Game.ConfigureMgr.GetAttributeConf(type).icon;
            attVal[i].text = str;
        }
    }

    private void InitOtherAttribute()
    {
        int otherAttCount = 0;
        if (glyph != null)
        {
            // Affix i always goes into UI slot i. Affixes without a config are skipped without
            // shifting the later ones, so their slots keep their previous state and the count
            // covers only resolved affixes.
            for (int i = 0; i < glyph.affixGids.Count; i++)
            {
                PBGlyphAffixConf conf = App.Game.ConfigureMgr.GetGlyphAffixConf(glyph.affixGids[i]);
                if (conf != null)
                {
                    otherAttCount++;
                    otherAttIcon[i].gameObject.SetActive(true);
                    otherAttIcon[i].spriteName = App.Game.ConfigureMgr.GetAttributeConf(conf.attrType).icon;
                    otherAttTitle[i].text = MultilanguageMgr.GetMutiText(conf.nameId);
                    otherAttDesc[i].text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(conf.attrType).nameId) + "+" + glyph.affixValues[i];
                }
            }
        }
        otherAttRoot.SetActive(otherAttCount > 0);

        // The set section sits 100 below basicRoot, plus (n+1)*55 when n affixes are shown. With
        // basicRoot at y -50 and two affixes: -150 - 165 = -315. With no affixes it stays at -150.
        suitLayoutY = basicRoot.transform.localPosition.y - 100;
        suitLayoutY -= otherAttCount > 0 ? (otherAttCount + 1) * OtherAttItemHeight : 0;

        if (glyph != null)
        {
            // Polish needs at least one resolved affix, while recast only needs an affix id to
            // exist, even one whose config was not found.
            btnPolish.gameObject.SetActive(otherAttCount > 0);
            btnReCast.gameObject.SetActive(glyph.affixGids.Count > 0);
        }
        else
        {
            btnUnEquip.gameObject.SetActive(false);
            btnChange.gameObject.SetActive(false);
            btnPolish.gameObject.SetActive(false);
            btnReCast.gameObject.SetActive(false);
        }
    }

    private void InitSuit()
    {
        // This local copy hides the field of the same name and is fetched again here.
        DataSysUser UserData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        PBGlyphSetConf glyphSet = App.Game.ConfigureMgr.GetGlyphSetConf(glyphConf.setId);
        // Without a set config the suit section is neither moved nor hidden.
        if (glyphSet != null)
        {
            Vector3 currentPos = suitRoot.transform.localPosition;
            currentPos.y = suitLayoutY;
            suitRoot.transform.localPosition = currentPos;
            List<int> suitGlyphIds = App.Game.ConfigureMgr.GetGlyphSetGlyphGids(glyphConf.setId);
            List<int> heroHasSuitGlyphs = new List<int>();
            // Collects the config ids of every user glyph on this hero. With heroId 0 the list
            // stays empty, so every set member gets its disable overlay.
            if (heroId != 0)
            {
                foreach (PBViewGlyph g in UserData.ViewUser.glyphs)
                {
                    if (g.heroId == heroId)
                    {
                        heroHasSuitGlyphs.Add(g.gid);
                    }
                }
            }
            // The suit slot arrays must have at least as many entries as the set has members.
            for (int i = 0; i < suitGlyphIds.Count; i++)
            {
                PBGlyphConf suitGlyphConfig = App.Game.ConfigureMgr.GetGlyphConf(suitGlyphIds[i]);
                // When the config is missing, the name just below is left empty.
                if (suitGlyphConfig != null)
                {
                    UIUtils.SetGlyphIconInfo(suitGlyphConfig, suitIcon[i], suitSpecialBoard[i], suitSpecialIcon[i]);
                    suitQuality[i].spriteName = UIUtils.GetGlyphQualitySpriteName(suitGlyphConfig.quality);
                    suitQuality[i].gameObject.SetActive(true);
                }
                suitIcon[i].gameObject.SetActive(true);
                suitName[i].text = suitGlyphConfig != null ? MultilanguageMgr.GetMutiText(suitGlyphConfig.nameId) : string.Empty;
                suitDisable[i].SetActive(!heroHasSuitGlyphs.Contains(suitGlyphIds[i]));
            }

            // Counts the hero's equipped glyphs that belong to this set; this number is compared
            // with each bonus tier's required count.
            int activeCount = 0;
            if (heroId != 0)
            {
                List<int> heroGlyphIds = UserData.GetHeroEquipedGlyphGid(heroId);
                foreach (int id in heroGlyphIds)
                {
                    PBGlyphConf conf = App.Game.ConfigureMgr.GetGlyphConf(id);
                    if (conf.setId == glyphSet.gid)
                    {
                        activeCount++;
                    }
                }
            }

            // counts, attrTypes and attrValues are parallel by tier. For example, with counts
            // [2,4] and activeCount 3, tier one keeps its color and tier two turns grey.
            for (int i = 0; i < glyphSet.counts.Count; i++)
            {
                suitDescTitle[i].gameObject.SetActive(true);
                suitDescTitle[i].text = string.Format(MultilanguageMgr.GetMutiText("text_1833"), glyphSet.counts[i]);
                if (activeCount < glyphSet.counts[i])
                {
                    // The color is only set when the tier is not reached, so a label that was
                    // greyed earlier stays grey on a later Refresh.
                    suitDescTitle[i].color = new Color(160f / 255f, 160f / 255f, 160f / 255f);
                }
                PBAttributeConf attrConf = App.Game.ConfigureMgr.GetAttributeConf(glyphSet.attrTypes[i]);
                if (attrConf != null)
                {
                    string value = MultilanguageMgr.GetMutiText(attrConf.nameId) + "+" + glyphSet.attrValues[i];
                    suitDescVal[i].text = value;
                    if (activeCount < glyphSet.counts[i])
                    {
                        suitDescVal[i].color = new Color(160f / 255f, 160f / 255f, 160f / 255f);
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Awake runs before Start, so the copied references, including the enabled flag, are in place
    /// before Refresh uses them.
    /// </summary>
    void Awake()
    {
        XDataGlyphInformation data = GetComponent<XDataGlyphInformation>();
        if (data != null)
        {
            enabled = data.enabled;
            iconAtlas = data.iconAtlas;
            title = data.title;
            glyphIcon = data.glyphIcon;
            glyphQuality = data.glyphQuality;
            glyphName = data.glyphName;
            specialBoard = data.specialBoard;
            specialIcon = data.specialIcon;
            glyphRangeOfUse = data.glyphRangeOfUse;
            glyphFightVal = data.glyphFightVal;
            glyphNeedLevel = data.glyphNeedLevel;
            basicRoot = data.basicRoot;
            attIcon = data.attIcon;
            attVal = data.attVal;
            otherAttRoot = data.otherAttRoot;
            otherAttTitle = data.otherAttTitle;
            otherAttIcon = data.otherAttIcon;
            otherAttDesc = data.otherAttDesc;
            suitRoot = data.suitRoot;
            suitQuality = data.suitQuality;
            suitIcon = data.suitIcon;
            suitSpecialBoard = data.suitSpecialBoard;
            suitSpecialIcon = data.suitSpecialIcon;
            suitName = data.suitName;
            suitDisable = data.suitDisable;
            suitDescTitle = data.suitDescTitle;
            suitDescVal = data.suitDescVal;
            btnPolish = data.btnPolish;
            btnReCast = data.btnReCast;
            btnUnEquip = data.btnUnEquip;
            btnChange = data.btnChange;
        }
    }
}
