/*
 * Draws one cell of a glyph list and reacts to clicks according to useType. Init fills the cell
 * from an owned glyph and takes the target hero and slot from static HeroInformationFrame fields.
 * OnClick does one of four things: sends an equip request, passes the item to parent handlers,
 * opens the detail frame in ListView mode, or opens it in Preview mode. InitSelected must be
 * called before Init for the selection marker to reflect those ids.
 */
using rpc;
using view;
using config;
using LittleEmpire2;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlyphListItem : MonoBehaviour
{
    public long heroId;
    public long glyphId;

    /// <summary>
    /// The equip slot sent with the equip request; Init copies it from
    /// HeroInformationFrame.operGlyphSlot.
    /// </summary>
    public int operSlot = 0;

    public UIAtlas iconAtlas;
    public UISprite glyphIcon;
    public UISprite glyphQuality;
    public UILabel glyphName;

    public UISprite[] attIcon;
    public UILabel[] attVal;

    public UILabel[] otherAttTitle;
    public UISprite[] otherAttIcon;
    public UILabel[] otherAttDesc;
    public UISprite specialBoard;
    public UISprite specialIcon;

    public GameObject selected;

    public XDataGlyphListItem.UseType useType;

    /// <summary>
    /// Read only by Init, to decide whether the selection marker is shown.
    /// </summary>
    private List<long> initSelectedIDs = new List<long>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if (useType == XDataGlyphListItem.UseType.GlyphList)
        {
            Http_HeroManagemnet_Sender.SendHeroGlyphEquipRequest(heroId, operSlot, glyphId, (req, msg) =>
            {
                // Only a non-null reply continues: it records the glyph id, closes the list frame,
                // broadcasts "RefreshHeroGlyphInfo" and closes HeroGlyphInfoFrame. A null reply
                // changes nothing.
                if (msg != null)
                {
                    HeroInformationFrame.operGlyphId = glyphId;
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlyphSingleList);
                    App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("RefreshHeroGlyphInfo"));
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroGlyphInfoFrame);
                }
            });
        }
        else if (useType == XDataGlyphListItem.UseType.GlyphDecompose)
        {
            // Calls ChooseGlyph with this item on this GameObject and then on each of its
            // ancestors.
            SendMessageUpwards("ChooseGlyph", this);
        }
        else if (useType == XDataGlyphListItem.UseType.AllView)
        {
            HeroInformationFrame.operGlyphId = glyphId;
            HeroInformationFrame.EnableGlyphPolishAndReCast = true;
            HeroInformationFrame.GlyphDetailType = HeroInformationFrame.GlyphDetailInformationType.ListView;
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlyphSingleList);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroGlyphInfoFrame);
        }
        else if (useType == XDataGlyphListItem.UseType.Preview)
        {
            DataSysUser UserData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            HeroInformationFrame.operGlyphId = UserData.GetGlyph(glyphId).id;
            // Clearing HeroID makes the detail panel treat the glyph as belonging to no hero, so
            // its set bonus count is 0 and every set member is shown disabled.
            HeroInformationFrame.HeroID = 0;
            HeroInformationFrame.EnableGlyphPolishAndReCast = true;
            HeroInformationFrame.GlyphDetailType = HeroInformationFrame.GlyphDetailInformationType.Preview;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroGlyphInfoFrame);
        }
    }

    public void InitSelected(List<long> selectedIDs)
    {
        initSelectedIDs.Clear();
        initSelectedIDs.AddRange(selectedIDs);
    }

    public void Init(PBViewGlyph glyph)
    {
        PBGlyphConf conf = App.Game.ConfigureMgr.GetGlyphConf(glyph.gid);
        glyphId = glyph.id;
        heroId = HeroInformationFrame.operGlyphHeroId;
        operSlot = HeroInformationFrame.operGlyphSlot;
        // Every Init overwrites this static field, so after a list fills it holds the id of the
        // last cell initialized until a click sets it again.
        HeroInformationFrame.operGlyphId = glyphId;

        UIUtils.SetGlyphIconInfo(conf, glyphIcon, specialBoard, specialIcon);
        glyphName.text = MultilanguageMgr.GetMutiText(conf.nameId);
        glyphQuality.spriteName = UIUtils.GetGlyphQualitySpriteName(conf.quality);
        if (selected != null)
        {
            selected.SetActive(initSelectedIDs.Contains(glyphId));
        }

        // Slot 0 is not hidden here; the next loop turns on the first attrTypes.Count slots.
        for (int i = 1; i < attIcon.Length; i++)
        {
            attIcon[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < conf.attrTypes.Count; i++)
        {
            PBAbilityType type = conf.attrTypes[i];
            string str = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(type).nameId) + "+" + conf.attrBases[i];
            attIcon[i].spriteName = App.Game.ConfigureMgr.GetAttributeConf(type).icon;
            attIcon[i].gameObject.SetActive(true);
            attVal[i].text = str;
        }
        // All affix slots are hidden first, then only affixes with a config are shown, each at its
        // own index.
        for (int i = 0; i < otherAttIcon.Length; i++)
        {
            otherAttIcon[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < glyph.affixGids.Count; i++)
        {
            PBGlyphAffixConf affConf = App.Game.ConfigureMgr.GetGlyphAffixConf(glyph.affixGids[i]);
            if (affConf != null)
            {
                otherAttIcon[i].gameObject.SetActive(true);
                otherAttIcon[i].spriteName = App.Game.ConfigureMgr.GetAttributeConf(affConf.attrType).icon;
                otherAttTitle[i].text = MultilanguageMgr.GetMutiText(affConf.nameId);
                otherAttDesc[i].text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(affConf.attrType).nameId) + "+" + glyph.affixValues[i];
            }
        }
    }

    private string GetSpecialGlyphFlagBoard(int type)
    {
        // For example, type 3 gives "icon_d_pro3".
        string spriteName = "icon_d_pro" + type;
        return spriteName;
    }

    /// <summary>
    /// Copies the UI references and useType from XDataGlyphListItem, when present, before any Init
    /// or click.
    /// </summary>
    void Awake()
    {
        XDataGlyphListItem data = GetComponent<XDataGlyphListItem>();
        if (data != null)
        {
            enabled = data.enabled;
            iconAtlas = data.iconAtlas;
            glyphIcon = data.glyphIcon;
            glyphQuality = data.glyphQuality;
            glyphName = data.glyphName;
            attIcon = data.attIcon;
            attVal = data.attVal;
            otherAttTitle = data.otherAttTitle;
            otherAttIcon = data.otherAttIcon;
            otherAttDesc = data.otherAttDesc;
            specialBoard = data.specialBoard;
            specialIcon = data.specialIcon;
            selected = data.selected;
            useType = data.useType;
        }
    }
}
