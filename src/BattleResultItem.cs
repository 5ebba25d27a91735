/*
 * Builds one reward icon for a battle result from a BattleResultInfo. InitResultInfo classifies
 * the Gid through a chain of DataSysUser and GlobalType checks, where the first match wins, and
 * loads that category's config. From it the method sets the icon's atlas and sprite, a localized
 * name and a quality. The quality then picks the background sprites, and the name and count are
 * written to NumberLabel. Awake may first replace the inspector references with those of an
 * XDataBattleResultItem on the same object, and OnClick reuses the stored info to show tips.
 */
using UnityEngine;
using config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic;

public class BattleResultItem : MonoBehaviour{

    /// <summary>
    /// Warrior, soul and glyph icons come from this atlas; glyph icons use it even when no hero
    /// portrait is shown.
    /// </summary>
    public UIAtlas HeadAtlas;
    /// <summary>
    /// Used for plain items, the currency icons and the fallback icon for unrecognised Gids.
    /// </summary>
    public UIAtlas RalrorexAtlas;
    /// <summary>
    /// Used for gems, gem fragments, equipment and equipment fragments.
    /// </summary>
    public UIAtlas IconAtlas;
    /// <summary>
    /// Used for artifacts, scrolls and artifact fragments.
    /// </summary>
    public UIAtlas ArtifactAtlas;

    public UILabel NumberLabel;
    public UISprite Icon;
    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    /// <summary>
    /// SoulIcon, EquipIcon, ArtfactOutLine, UsableIndicator, IconBackGound, IconBackGoundTex and
    /// Star are optional: each one is null-checked before use.
    /// </summary>
    public GameObject SoulIcon;   
    public GameObject EquipIcon;
    public GameObject ArtfactOutLine;
    public GameObject Star;
    public GameObject StarParent;

    /// <summary>
    /// When set, the item name is dropped from NumberLabel, so it shows only the count suffix or
    /// nothing.
    /// </summary>
    public bool DontShowNumWithName;

    public GameObject UsableIndicator;

    /// <summary>
    /// Glyph overlays; they are hidden on every InitResultInfo call and turned on again only by the
    /// glyph branches.
    /// </summary>
    public UISprite GlyphspeBoard;
    public UISprite GlyphspeIcon;
    public UISprite GlyphspeQuality;

    /// <summary>
    /// Stored by InitResultInfo; OnClick reads it, so it must be set before the item can be
    /// clicked.
    /// </summary>
    BattleResultInfo info;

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
        // NGUI sends OnClick to the clicked object; the tip is built from the stored Gid and
        // Level.
        UIUtils.OnIconClickShowTips(info.Gid, info.Level, false, 0,0);
    }

    /// <summary>
    /// Quality starts at 1 and the name starts empty; categories that set neither (the currencies
    /// and the fallback) keep these defaults.
    /// </summary>
    public void InitResultInfo(BattleResultInfo info)
    {
        this.info = info;

        bool showBackGround = true;

        int Quality = 1;
        string name = string.Empty;
        // Reset first so an item reused after showing a glyph does not keep the glyph board or
        // quality frame.
        GlyphspeBoard.gameObject.SetActive(false);
        GlyphspeQuality.gameObject.SetActive(false);
        if(null!= SoulIcon)
        {
            SoulIcon.gameObject.SetActive(DataSysUser.IsSoul(info.Gid));
        }
        if(null!= EquipIcon)
        {
            // The fragment marker covers equipment, gem and artifact fragments.
            EquipIcon.gameObject.SetActive(DataSysUser.IsEquipFragment(info.Gid)
            || ((GlobalType)info.Gid).IsGemFragment() || DataSysUser.IsArtifactFragment(info.Gid));
        }

        if(null!= ArtfactOutLine)
        {
            ArtfactOutLine.gameObject.SetActive(DataSysUser.IsArtifact(info.Gid) || DataSysUser.IsArtifactFragment(info.Gid));
        }

        if (null != UsableIndicator)
        {
            // Shown when GameLogicUtil reports that the player currently needs this Gid.
            UsableIndicator.SetActive(GameLogicUtil.NeedThisItemRightNow(info.Gid));
        }

        //如果是英雄就去英雄头像
        if (DataSysUser.IsWarrior(info.Gid))
        {            
            PBWarriorItemConf heroConf = App.Game.ConfigureMgr.GetWarriorConf(info.Gid);
            if(null != heroConf)
            {
                // Sprite and atlas are set only when the warrior config exists; otherwise Icon
                // keeps whatever it showed before.
                Icon.spriteName = heroConf.icon;
            }
            if (null != heroConf)
            {
                Icon.atlas = HeadAtlas;
                Quality = heroConf.quality;
                name = MultilanguageMgr.GetMutiText(heroConf.nameId);
            }
        }
        else if(DataSysUser.IsItem(info.Gid))
        {
            PBItemConf itemConf = App.Game.ConfigureMgr.GetItemConf(info.Gid);
            if (null != itemConf)
            {
                Icon.atlas = RalrorexAtlas;
                Icon.spriteName = itemConf.icon;
                name = MultilanguageMgr.GetMutiText(itemConf.nameId);
                Quality = itemConf.quality;
            }
        }
        else if(DataSysUser.IsGem(info.Gid))
        {
            PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(info.Gid);
            if (null != gemConf)
            {
                Icon.atlas = IconAtlas;
                Icon.spriteName = gemConf.icon;
                name = MultilanguageMgr.GetMutiText(gemConf.nameId);
                Quality = gemConf.quality;
            }
        }
        else if (DataSysUser.IsGemFrag(info.Gid))
        {
            PBGemFragmentConf fragConf = App.Game.ConfigureMgr.GetGemFragmentConf(info.Gid);
            // This runs before fragConf is checked for null, so the gem is looked up only when the
            // fragment config exists.
            PBGemConf gemConf = null != fragConf ? App.Game.ConfigureMgr.GetGemConf(fragConf.gemGid) : null;
            // With the gem found through fragConf.gemGid, the fragment shows its gem's icon and
            // quality but keeps its own name.
            if (null != fragConf)
            {
                Icon.atlas = IconAtlas;
                Icon.spriteName = gemConf.icon;
                name = MultilanguageMgr.GetMutiText(fragConf.nameId);
                Quality = gemConf.quality;
            }
        }        
        else if (DataSysUser.IsEquip(info.Gid))
        {
            PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(info.Gid);
            if (null != equipConf)
            {
                Icon.atlas = IconAtlas;
                Icon.spriteName = equipConf.icon;
                Quality = equipConf.quality;
                // A positive distinctionLevel is appended to the name, e.g. level 2 turns "Name"
                // into "Name+2"; at 0 nothing is added.
                name = MultilanguageMgr.GetMutiText(equipConf.nameId) + (equipConf.distinctionLevel>0?"+"+equipConf.distinctionLevel.ToString():string.Empty);
            } 
        }
        else if (DataSysUser.IsSoul(info.Gid))
        {
            PBSoulFragmentConf heroConf = App.Game.ConfigureMgr.GetSoulConf(info.Gid);
            
            if (null != heroConf)
            {
                Icon.atlas = HeadAtlas;
                Icon.spriteName = heroConf.icon;
                Quality = heroConf.quality;
                name = MultilanguageMgr.GetMutiText(heroConf.nameId);
            } 
        }      
        else if(DataSysUser.IsArtifact(info.Gid))
        {           
            PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(info.Gid);
           
            if (null != artifactConf)
            {            
                Icon.atlas = ArtifactAtlas;
                Icon.spriteName = artifactConf.icon;
                Quality = artifactConf.quality;
                name = MultilanguageMgr.GetMutiText(artifactConf.nameId);
            } 
        }
        else if (DataSysUser.IsScorll(info.Gid))
        {
            PBScrollConf scrollConf = App.Game.ConfigureMgr.GetScrollConf(info.Gid);

            if (null != scrollConf)
            {
                Icon.atlas = ArtifactAtlas;
                Icon.spriteName = scrollConf.icon;
                Quality = scrollConf.quality;
                name = MultilanguageMgr.GetMutiText(scrollConf.nameId);
            }
        }
        else if (DataSysUser.IsArtifactFragment(info.Gid))
        {
            PBArtifactFragmentConf fragConf = App.Game.ConfigureMgr.GetArtifactFragmentConf(info.Gid);
            int artifaceGiq = 0;
            // An artifact fragment takes its quality from what it synthesizes into: the scroll
            // config if that Gid is a scroll, else the artifact config.
            if(null != fragConf && DataSysUser.IsScorll(fragConf.synthesisArtifactGid))
            {
                PBScrollConf scrollConf = App.Game.ConfigureMgr.GetScrollConf(fragConf.synthesisArtifactGid);
                artifaceGiq = scrollConf.quality;
            }
            else if (null != fragConf)
            {
                PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(fragConf.synthesisArtifactGid);
                artifaceGiq = artifactConf.quality;
            }            
            
            if (null != fragConf )
            {
                Icon.atlas = ArtifactAtlas;
                Icon.spriteName = fragConf.icon;
                Quality = artifaceGiq;
                name = MultilanguageMgr.GetMutiText(fragConf.nameId);
                // Called after atlas and sprite name are assigned, so whatever it changes on Icon
                // via cutId is not overwritten by those assignments.
                UIUtils.ChangeArtifactIconByIndex(ref Icon, fragConf.cutId);
            } 
        }
        else if(((GlobalType)info.Gid).IsEquipFragment())
        {
            PBEquipFragmentConf fragConf = App.Game.ConfigureMgr.GetEquipFragmentConf(info.Gid);
            // Equipment fragments borrow the icon and quality of the equipment named by
            // fragConf.equipGid.
            PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(fragConf.equipGid);          
            Icon.atlas = IconAtlas;
            Icon.spriteName = equipConf.icon;
            name = MultilanguageMgr.GetMutiText(fragConf.nameId);
            Quality = equipConf.quality;
        }
        else if (((GlobalType)info.Gid).IsGlyph())
        {
            PBGlyphConf glyphConf = App.Game.ConfigureMgr.GetGlyphConf(info.Gid);
            Icon.atlas = HeadAtlas;
            // A glyph tied to heroes shows the first hero's portrait as the main icon. Its own
            // icon then moves to GlyphspeIcon on a board chosen by subType, e.g. subType 3 gives
            // "icon_d_pro3".
            bool hasHeroid = glyphConf.heroIds.Count > 0;
            if (hasHeroid)
            {
                var warriorId = glyphConf.heroIds[0];
                var heroConf = App.Game.ConfigureMgr.GetWarriorConf(warriorId);
                Icon.spriteName = heroConf.icon;
            }
            else
            {
                Icon.spriteName = glyphConf.icon;
            }

            GlyphspeBoard.gameObject.SetActive(hasHeroid);
            if (hasHeroid)
            {
                GlyphspeBoard.spriteName = "icon_d_pro"+ glyphConf.subType;
                GlyphspeIcon.spriteName = glyphConf.icon;
            }
            GlyphspeQuality.gameObject.SetActive(true);
            name = MultilanguageMgr.GetMutiText(glyphConf.nameId);
            Quality = glyphConf.quality;
            // Glyphs use the GlyphspeQuality frame instead of the normal quality backgrounds.
            showBackGround = false;
        }
        else if (((GlobalType)info.Gid).IsGlyphFragment())
        {
            PBGlyphPieceConf fragConf = App.Game.ConfigureMgr.GetGlyphFragmentConf(info.Gid);
            // A glyph fragment is drawn exactly like the glyph it belongs to, which is found
            // through fragConf.glyphId.
            PBGlyphConf glyphConf = App.Game.ConfigureMgr.GetGlyphConf(fragConf.glyphId);
            Icon.atlas = HeadAtlas;
            bool hasHeroid = glyphConf.heroIds.Count > 0;
            if (hasHeroid)
            {
                var warriorId = glyphConf.heroIds[0];
                var heroConf = App.Game.ConfigureMgr.GetWarriorConf(warriorId);
                Icon.spriteName = heroConf.icon;
            }
            else
            {
                Icon.spriteName = glyphConf.icon;
            }

            GlyphspeBoard.gameObject.SetActive(hasHeroid);
            if (hasHeroid)
            {
                GlyphspeBoard.spriteName = "icon_d_pro" + glyphConf.subType;
                GlyphspeIcon.spriteName = glyphConf.icon;
            }
            GlyphspeQuality.gameObject.SetActive(true);
            name = MultilanguageMgr.GetMutiText(glyphConf.nameId);
            Quality = glyphConf.quality;
            showBackGround = false;
        }
        else if (info.Gid == (int)GlobalType.Gold)
        {
            // Currencies have no config lookup, so they keep Quality 1 and an empty name and hide
            // the quality background.
            Icon.atlas = RalrorexAtlas;
            Icon.spriteName = "icon_gold";
            showBackGround = false;
        }
        else if (info.Gid == (int)GlobalType.PlayerXP)
        {
            Icon.atlas = RalrorexAtlas;
            Icon.spriteName = "icon_fatigue";
            showBackGround = false;
        }
        else if (info.Gid == (int)GlobalType.Mojo || info.Gid == (int)GlobalType.BindMojo)
        {
            Icon.atlas = RalrorexAtlas;
            Icon.spriteName = "icon_mojo";
            showBackGround = false;
        }
        else if (info.Gid == (int)GlobalType.ArenaScore)
        {
            Icon.atlas = RalrorexAtlas;
            Icon.spriteName = "icon_rank9";
            showBackGround = false;
        }
        else if (info.Gid == (int)GlobalType.AllianceCoin)
        {
            Icon.atlas = RalrorexAtlas;
            Icon.spriteName = "icon_rank6";
            showBackGround = false;
        }
        else
        {
            // Any Gid matched by no branch gets a generic icon; its background stays visible at
            // the default Quality 1.
            Icon.atlas = RalrorexAtlas;
            Icon.spriteName = "icon_technology2";
        }

        if(null != IconBackGound)
        {
            // Both backgrounds are built from the same Quality value and are hidden for glyphs and
            // currencies. The glyph quality sprite is set only inside this block, so it needs
            // IconBackGound to be assigned.
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(Quality);
            IconBackGound.enabled = showBackGround;
            if (null != GlyphspeQuality)
            {
                GlyphspeQuality.spriteName = UIUtils.GetGlyphQualitySpriteName(Quality);
            }
        }
        
        if(null != IconBackGoundTex)
        {
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(Quality);
            IconBackGoundTex.enabled = showBackGround;
        }

        if(null != Star)
        {
            RefreshIconStar(Quality);
        }

        if(DontShowNumWithName)
        {
            name = string.Empty;
        }

        // A count is shown when it exceeds 1, and always for Mojo and BindMojo. For example
        // "Sword" with Num 3 gives "Swordx3", Num 1 gives "Sword", and Mojo with Num 1 gives "x1"
        // because the Mojo name is empty.
        if (info.Num > 1 || info.Gid == (int)GlobalType.Mojo || info.Gid == (int)GlobalType.BindMojo)
        {
            NumberLabel.text = name + "x" + info.Num.ToString();
        } else {
            NumberLabel.text = name;
        }
            
    }

    void RefreshIconStar(int Quality)
    {   
    }

    /// <summary>
    /// Places a copy of the Star template under StarParent at local scale 1; x is scaled by 0.4, so
    /// pos.x 100 becomes 40.
    /// </summary>
    void AddStar(Vector3 pos, int index, GameObject StarParent, GameObject Star, bool enableTween)
    {
        GameObject t = GameObject.Instantiate(Star);
        t.SetActive(true);
        t.transform.parent = StarParent.transform;
        t.transform.localScale = Vector3.one;
        t.transform.localPosition = new Vector3(pos.x*0.4f, pos.y, pos.z);
    }

    void Awake()
    {
        // If an XDataBattleResultItem is on the same GameObject, every reference, the
        // DontShowNumWithName flag and this component's enabled state are copied from it. This
        // runs in Awake, before InitResultInfo uses them.
        var xData = GetComponent<XDataBattleResultItem>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            this.HeadAtlas = xData.HeadAtlas;
            this.RalrorexAtlas = xData.RalrorexAtlas;
            this.IconAtlas = xData.IconAtlas;
            this.ArtifactAtlas = xData.ArtifactAtlas;
            this.NumberLabel = xData.NumberLabel;
            this.Icon = xData.Icon;
            this.IconBackGoundTex = xData.IconBackGoundTex;
            this.IconBackGound = xData.IconBackGound;
            this.SoulIcon = xData.SoulIcon;
            this.EquipIcon = xData.EquipIcon;
            this.ArtfactOutLine = xData.ArtfactOutLine;
            this.Star = xData.Star;
            this.StarParent = xData.StarParent;
            this.DontShowNumWithName = xData.DontShowNumWithName;
            this.UsableIndicator = xData.UsableIndicator;
            this.GlyphspeBoard = xData.GlyphspeBoard;
            this.GlyphspeIcon = xData.GlyphspeIcon;
            this.GlyphspeQuality = xData.GlyphspeQuality;
        }
    }

}
