/*
 * Sets an icon sprite's atlas and sprite name for a game type. SetIconType tests the type against
 * each category in turn and looks up its config. For fragments and hero souls it follows that
 * config to the parent equip, gem, glyph or hero, whose icon is shown. Atlas references come from
 * a sibling XDataItemIcon and are copied once, in Awake or on the first SetIconType call,
 * whichever runs first. When a lookup fails the sprite keeps its previous atlas and name, and a
 * message is logged.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2;
using config;

public class ItemIcon : MonoBehaviour
{
    public UIAtlas ArtifactAtlas;
    public UIAtlas EquipAtlas;
    public UIAtlas GlyphAtlas;
    public UIAtlas CommonAtlas;
    public UIAtlas HeadAtlas;
    public UIAtlas CityAtlas;

    private UISprite iconSprite;

    /// <summary>
    /// Set once the XData copy and sprite lookup have run, so neither repeats.
    /// </summary>
    private bool fieldCopied = false;

    void Awake()
    {
        CopyFieldIfNotYet();
    }

    void CopyFieldIfNotYet()
    {
        if (!fieldCopied)
        {
            XDataItemIcon data = GetComponent<XDataItemIcon>();
            if (null != data)
            {
                this.enabled = data.enabled;
                ArtifactAtlas = data.ArtifactAtlas;
                EquipAtlas = data.EquipAtlas;
                GlyphAtlas = data.GlyphAtlas;
                CommonAtlas = data.CommonAtlas;
                HeadAtlas = data.HeadAtlas;
                CityAtlas = data.CityAtlas;
            }

            iconSprite = GetComponent<UISprite>();
            fieldCopied = true;
        }
    }

    public void SetIconType(GlobalType type, int level = 0)
    {
        // SetIconType can run before Awake, for example on an object that is not yet active, so
        // the copy is made here too.
        CopyFieldIfNotYet();

        // Repeats the lookup if no UISprite was found the first time.
        if (iconSprite == null)
            iconSprite = GetComponent<UISprite>();

        //神器
        if (type.IsArtifact())
        {
            // Categories are tested in this order and the first match wins, so a type that passes
            // several tests takes the earlier branch.
            var conf = App.Game.ConfigureMgr.GetArtifactConf((int)type);
            if (conf != null)
            {
                iconSprite.atlas = ArtifactAtlas;
                iconSprite.spriteName = conf.icon;
            }
            else
                Logger.LogWarning("[ItemIcon] Failed to load config of artifact type: " + (int)type);
        }
        //装备
        else if (type.IsEquip())
        {
            var conf = App.Game.ConfigureMgr.GetEquipConf((int)type);
            if (conf != null)
            {
                iconSprite.atlas = EquipAtlas;
                iconSprite.spriteName = conf.icon;
            }
            else
                Logger.LogWarning("[ItemIcon] Failed to load config of equip type: " + (int)type);
        }
        //装备碎片
        else if (type.IsEquipFragment())
        {
            var fragmentConf = App.Game.ConfigureMgr.GetEquipFragmentConf((int)type);
            if (fragmentConf != null)
            {
                // The fragment's config only points at its equip; the equip's own icon is shown
                // from EquipAtlas.
                PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(fragmentConf.equipGid);
                iconSprite.atlas = EquipAtlas;
                iconSprite.spriteName = conf.icon;
            }
            else
                Logger.LogWarning("[ItemIcon] Failed to load config of equip type: " + (int)type);
        }
        //雕文
        else if (type.IsGlyph())
        {
            var conf = App.Game.ConfigureMgr.GetGlyphConf((int)type);
            if (conf != null)
            {
                iconSprite.atlas = GlyphAtlas;
                iconSprite.spriteName = conf.icon;
            }
            else
                Logger.LogWarning("[ItemIcon] Failed to load config of equip type: " + (int)type);
        }
        //雕文碎片
        else if (type.IsGlyphFragment())
        {
            var fragmentConf = App.Game.ConfigureMgr.GetGlyphFragmentConf((int)type);
            if (fragmentConf != null)
            {
                // Glyph fragments follow the same pattern and show their glyph's icon from
                // GlyphAtlas.
                var conf = App.Game.ConfigureMgr.GetGlyphConf(fragmentConf.glyphId);
                iconSprite.atlas = GlyphAtlas;
                iconSprite.spriteName = conf.icon;
            }
            else
                Logger.LogWarning("[ItemIcon] Failed to load config of equip type: " + (int)type);
        }
        //道具
        else if (type.IsItem())
        {
            var conf = App.Game.ConfigureMgr.GetItemConf((int)type);
            if (conf != null)
            {
                iconSprite.atlas = CommonAtlas;
                iconSprite.spriteName = conf.icon;
            }
            else
                Logger.LogWarning("[ItemIcon] Failed to load config of item type: " + (int)type);
        }
        //宝石
        else if (type.IsGem())
        {
            var conf = App.Game.ConfigureMgr.GetGemConf((int)type);
            if (conf != null)
            {
                
                // Gems and gem fragments share EquipAtlas with equipment.
                iconSprite.atlas = EquipAtlas;
                iconSprite.spriteName = conf.icon;
            }
            else
                Logger.LogWarning("[ItemIcon] Failed to load config of gem type: " + (int)type);
        }
        //宝石碎片
        else if (type.IsGemFragment())
        {
            var fragmentConf = App.Game.ConfigureMgr.GetGemFragmentConf((int)type);
            if (fragmentConf != null)
            {
                PBGemConf conf = App.Game.ConfigureMgr.GetGemConf(fragmentConf.gemGid);
                iconSprite.atlas = EquipAtlas;
                iconSprite.spriteName = conf.icon;
            }
            else
                Logger.LogWarning("[ItemIcon] Failed to load config of gem type: " + (int)type);
        }
        //卷轴
        else if (type.IsScroll())
        {
            var conf = App.Game.ConfigureMgr.GetScrollConf((int)type);
            if (conf != null)
            {
                // Scrolls are drawn from ArtifactAtlas.
                iconSprite.atlas = ArtifactAtlas;
                iconSprite.spriteName = conf.icon;
            }
            else
                Logger.LogWarning("[ItemIcon] Failed to load config of artifact fragment type: " + (int)type);
        }
        // 神器碎片
        else if (type.IsArtifactFragment())
        {
            var conf = App.Game.ConfigureMgr.GetArtifactFragmentConf((int)type);
            if (conf != null)
            {
                iconSprite.atlas = ArtifactAtlas;
                iconSprite.spriteName = conf.icon;
                // After the artifact's icon is set, the sprite is passed by reference to UIUtils
                // together with the fragment's cutId, so it can be changed further.
                UIUtils.ChangeArtifactIconByIndex(ref iconSprite, conf.cutId);
            }
            else
                Logger.LogWarning("[ItemIcon] Failed to load config of artifact fragment type: " + (int)type);
        }
        // 玩家属性
        else if (type.IsPlayerProp())
        {
            // Every player-property type starts on CommonAtlas; only gem dust may switch to
            // another atlas.
            iconSprite.atlas = CommonAtlas;
            if (type == GlobalType.Gold)
            {
                iconSprite.spriteName = "icon_gold";
            }
            else if (type == GlobalType.Mojo || type == GlobalType.BindMojo)
            {
                iconSprite.spriteName = "icon_mojo";
            }
            //竞技场积分
            else if (type == GlobalType.ArenaScore)
            {
                iconSprite.spriteName = "icon_rank9";
            }
            //十字军币
            else if (type == GlobalType.CrusadeCoin)
            {
                iconSprite.spriteName = "icon_feitingbi";
            }
            //道具
            else if (type == GlobalType.GlyphStone)
            {
                iconSprite.spriteName = "icon_item_83";
            }
            //宝石尘
            else if (type == GlobalType.GemDust)
            {
                // Without a CityAtlas the sprite stays on CommonAtlas with its previous sprite
                // name.
                if (CityAtlas != null)
                {
                    iconSprite.atlas = CityAtlas;
                    iconSprite.spriteName = "icon_item_16";
                }
            }
            //体力
            else if (type == GlobalType.PlayerXP)
            {
                iconSprite.spriteName = "icon_fatigue";
            }
            //军团币
            else if(type == GlobalType.AllianceCoin)
            {
                iconSprite.spriteName = "icon_rank6";
            }
            else
            {
                // An unmatched player property still leaves CommonAtlas set.
                Logger.Log("Unknown player-prop type GID: " + (int)type);
            }
        }
        // 英雄
        else if (type.IsHero() && HeadAtlas != null)
        {
            // Without HeadAtlas, heroes and hero souls skip these branches and reach the
            // unknown-type log. The atlas is switched before the config lookup, so an unknown hero
            // shows HeadAtlas with the old sprite name.
            iconSprite.atlas = HeadAtlas;
            var conf = App.Game.ConfigureMgr.GetWarriorConf((int)type);
            if (conf != null)
            {
                iconSprite.spriteName = conf.icon;
            }
            else
            {
                Logger.Log("Unknown hero type GID: " + (int)type);
            }
        }
        else if (type.IsHeroSoul() && HeadAtlas != null)
        {
            var conf = App.Game.ConfigureMgr.GetSoulConf((int)type);
            if (conf != null)
            {
                var heroConf = App.Game.ConfigureMgr.GetWarriorConf(conf.recruitHeroId);

                if (heroConf != null)
                {
                    // Hero souls show the recruited hero's head; the atlas changes only when both
                    // configs are found.
                    iconSprite.atlas = HeadAtlas;
                    iconSprite.spriteName = heroConf.icon;
                }
                else
                {
                    Logger.Log("Hero of soul config not found: " + conf.recruitHeroId);
                }
            }
            else
            {
                Logger.Log("Soul conf not found: " + (int)type);
            }
        }
        else
        {
            // Types in no category leave the sprite untouched.
            Logger.Log("Unknown type GID: " + (int)type);
        }
    }
}
