/*
 * Shows one glyph slot in a decompose view, holding either a glyph or a glyph fragment together
 * with its held count. Both SetData overloads store glyph and call SetDataInternal. That method
 * fills the icon, quality frame and name from the glyph config, or hides them when glyph is null.
 * Start reapplies whatever glyph is stored, so a slot that was never set shows empty. Awake copies
 * the widget references from XDataGlyphDecomposeItem when present.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using config;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;


public class GlyphDecomposeItem : MonoBehaviour {

    #region 重构后的代码

    public UISprite GlyphIcon;
    public UISprite GlyphpQuality;
    public UILabel GlyphNameLabel;
    public UISprite GlyphSpecialBoarder;
    public UISprite GlyphSpecialIcon;
    public GameObject EmptyIndicatorObj;
    public UILabel Count;
    public GameObject RemoveGo;
    public GameObject FragmentFlag;

    private PBViewGlyph glyph;

    void Start()
    {
        // Reapplies the stored glyph through the glyph overload; when none is stored, the slot
        // shows empty.
        SetData(glyph);
    }

    public PBViewGlyph Glyph
    {
        get { return glyph; }
    }


    public void SetData(PBViewGlyph glyph)
    {
        this.glyph = glyph;

        SetDataInternal();

        // The held count applies only to fragments, so the glyph overload hides it.
        Count.gameObject.SetActive(false);
    }

    public void SetData(int glyphGid, int glyphFragmentGid)
    {
        // The fragment overload builds a new PBViewGlyph that holds the glyph gid, with the
        // fragment gid kept in id, so that SetDataInternal can look up the glyph config.
        glyph = new PBViewGlyph();
        glyph.gid = glyphGid;
        glyph.id = glyphFragmentGid;

        SetDataInternal();

        DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        // Count shows how many of this fragment the user holds, read from the user data system.
        Count.text = dataSysUser.GetGlyphFragment(glyphFragmentGid).count.ToString();
        Count.gameObject.SetActive(true);
        FragmentFlag.SetActive(true);
    }

    private void SetDataInternal()
    {
        if (glyph != null)
        {
            GlyphIcon.gameObject.SetActive(true);

            GlobalType globalType = (GlobalType)glyph.gid;
            PBGlyphConf conf = App.Game.ConfigureMgr.GetGlyphConf(glyph.gid);
            UIUtils.SetGlyphIconInfo(conf, GlyphIcon, GlyphSpecialBoarder, GlyphSpecialIcon);

            // The display name comes from casting the gid to GlobalType.
            GlyphNameLabel.text = ((GlobalType)glyph.gid).GetName();
            GlyphpQuality.spriteName = UIUtils.GetGlyphQualitySpriteName(conf.quality);
            GlyphNameLabel.gameObject.SetActive(true);
            RemoveGo.SetActive(true);
        }
        else
        {
            // A null glyph hides the icon, the name and the remove button.
            GlyphIcon.gameObject.SetActive(false);
            GlyphNameLabel.gameObject.SetActive(false);
            RemoveGo.SetActive(false);
        }
    }

    private void Awake()
    {
        XDataGlyphDecomposeItem xdata = GetComponent<XDataGlyphDecomposeItem>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            GlyphIcon = xdata.GlyphIcon;
            GlyphpQuality = xdata.GlyphpQuality;
            GlyphSpecialBoarder = xdata.GlyphSpecialBoarder;
            GlyphSpecialIcon = xdata.GlyphSpecialIcon;
            GlyphNameLabel = xdata.GlyphNameLabel;
            EmptyIndicatorObj = xdata.EmptyIndicatorObj;
            Count = xdata.Count;
            RemoveGo = xdata.RemoveGo;
            FragmentFlag = xdata.FragmentFlag;
        }
    }
    #endregion
}
