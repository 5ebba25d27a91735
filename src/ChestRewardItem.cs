/*
 * Shows one reward entry (name, icon, count, frame, background and marker overlays) from a reward
 * message, and handles taps on it. Awake pulls its view references from an XDataChestRewardItem on
 * the same object. SetData then fills every part from the reward and keeps it for the click
 * handlers. A click either shows the item's info tips or, when ViewType is 5, spends one unit of
 * the item.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.Base;

public class ChestRewardItem : UnityEngine.MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel CountLabel;
    public ItemIcon ItemIcon;
    public ItemFrame RewardFrame;
    public ItemBackground RewardBackground;
    public UISprite IconDecoration;
    public GameObject SoulIndicatorObj;
    public GameObject EquipIndicatorObj;
    public GameObject ArtIndicatorObj;
    public int ViewType;

    private view.PBViewReward reward;
    private bool showPlayerHeroDetail;
    /// <summary>
    /// Set only by Awake, from the XDataChestRewardItem on the same object. SetData reads its glyph
    /// parts and FragmentIndicatorObj without checking BaseType itself for null, so that component
    /// must exist before SetData is called.
    /// </summary>
    public XDataChestRewardItem BaseType;
    
    /// <summary>
    /// Can run again on the same item, so each branch sets or clears a part rather than only
    /// turning it on. The reward and the hero-detail flag are stored for OnItemClick and
    /// UseItemClick.
    /// </summary>
    public void SetData(view.PBViewReward reward, bool showPlayerHeroDetail = false, bool showNumZero = false)
    {
        this.reward = reward;
        this.showPlayerHeroDetail = showPlayerHeroDetail;
        GlobalType type = (GlobalType)reward.type;
        // The name uses the level only when the message marks it as set, otherwise 0, while the
        // icon and frame below read reward.level directly.
        this.NameLabel.text = type.GetName(reward.levelSpecified ? reward.level : 0);

        //设置道具图标
        if (type.IsGlyph() || type.IsGlyphFragment())
        {
            // Glyph art comes from a separate atlas, so the icon's atlas is switched before the
            // glyph helper sets the sprite.
            UISprite iconSprite = this.ItemIcon.GetComponent<UISprite>();
            iconSprite.atlas = this.ItemIcon.GlyphAtlas;
            if (BaseType.GlyphIcon != null && BaseType.GlyphFrame != null)
            {
                BaseType.GlyphFrame.gameObject.SetActive(true);
                BaseType.GlyphIcon.gameObject.SetActive(true);
                config.PBGlyphConf glyphConf;
                if (type.IsGlyph())
                    glyphConf = App.Game.ConfigureMgr.GetGlyphConf((int)type);
                else
                {
                    // A fragment's piece config points through glyphId to its glyph, and that
                    // glyph's config drives the icon.
                    config.PBGlyphPieceConf fragConf = App.Game.ConfigureMgr.GetGlyphFragmentConf((int)type);
                    glyphConf = App.Game.ConfigureMgr.GetGlyphConf(fragConf.glyphId);
                }
                UIUtils.SetGlyphIconInfo(glyphConf, iconSprite, BaseType.GlyphFrame, BaseType.GlyphIcon);
            }
        }
        else
        {
            // The glyph overlays are only switched on in the glyph branch above. Switching them
            // off here stops an item that showed a glyph earlier from keeping them.
            if (BaseType.GlyphFrame != null && BaseType.GlyphIcon != null)
            {
                BaseType.GlyphFrame.gameObject.SetActive(false);
                BaseType.GlyphIcon.gameObject.SetActive(false);
            }
            this.ItemIcon.SetIconType(type, reward.level);
        }

        // By default a zero count shows an empty label: count 0 gives "" and count 3 gives "3".
        // With showNumZero set, 0 is shown as "0".
        if (showNumZero)
            this.CountLabel.text = reward.count + "";
        else
            this.CountLabel.text = reward.count == 0 ? "" : reward.count + "";
            
        this.RewardFrame.SetItemType(type, showPlayerHeroDetail);
        this.RewardFrame.SetItemLevel(reward.level);
        this.RewardBackground.SetItemType(type, showPlayerHeroDetail);
        if (SoulIndicatorObj != null)
            SoulIndicatorObj.SetActive(type.IsHeroSoul());
        if (EquipIndicatorObj != null)
            EquipIndicatorObj.SetActive(type.IsEquipFragment()
                || type.IsArtifactFragment() || type.IsGemFragment());
        if (ArtIndicatorObj != null)
            ArtIndicatorObj.SetActive(type.IsArtifactFragment() || type.IsArtifact() || type.IsScroll());
        if (BaseType.FragmentIndicatorObj != null)
            BaseType.FragmentIndicatorObj.SetActive(type.IsArtifactFragment() || type.IsEquipFragment()
                                                  || type.IsGlyphFragment() || type.IsGemFragment());
        // All four button states use the frame sprite, so hovering or pressing doesn't swap the
        // frame for a different image.
        UIButton btn = this.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.normalSprite = btn.hoverSprite = btn.pressedSprite = btn.disabledSprite = this.RewardFrame.SpriteName;
        }

        // 设置icon右下角标记
        if (null != IconDecoration)
        {
            if (type.IsEquip())
            {
                config.PBEquipConf cfg = App.Game.ConfigureMgr.GetEquipConf(reward.type);
                IconDecoration.spriteName = UIUtils.GetFrameDecorationForEquip(cfg.quality, cfg.distinctionLevel);
            }
            else if (showPlayerHeroDetail && type.IsHero())
            {
                // The star level stays 0 when the player owns no hero with the same id, which
                // gives the grade-0 decoration.
                int starLv = 0;
                DataSysWarrior warriorData = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
                view.PBViewHero vh = warriorData.GetHeroWithSameGid(reward.type);
                if (vh != null)
                    starLv = vh.upgrade;
                IconDecoration.spriteName = UIUtils.GetFrameDecorationByHeroGrade(starLv);
            }
            else
            {
                IconDecoration.spriteName = "null";
            }
        }
    }

    /// <summary>
    /// Reads the stored reward, so SetData must have run first.
    /// </summary>
    public void OnItemClick()
    {
        // Checked before the hero-detail guard, so spending still works when hero detail is on.
        if (this.ViewType == 5)// 物品也显示
        {
            this.UseItemClick();
            return;
        }

        if (showPlayerHeroDetail)  return;

        Logger.Log(string.Format("Reward item clicked, type: {0}, level: {1}, count: {2}", reward.type, reward.level, reward.count));
        // Heroes and hero souls pass the born star from their soul-fragment config. A hero first
        // reaches its soul through the warrior config's sfId. Every other type passes 0.
        if (((GlobalType)reward.type).IsHero())
        {
            config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(reward.type);
            config.PBSoulFragmentConf soulConf = App.Game.ConfigureMgr.GetSoulConf(warriorConf.sfId);
            UIUtils.OnIconClickShowTips(reward.type, reward.level, false, 0, soulConf.bornStar);
        }
        else if (((GlobalType)reward.type).IsHeroSoul())
        {
            config.PBSoulFragmentConf warriorSoulConf = App.Game.ConfigureMgr.GetSoulConf(reward.type);
            UIUtils.OnIconClickShowTips(reward.type, reward.level, false, 0, warriorSoulConf.bornStar);
        }
        else
        {
            UIUtils.OnIconClickShowTips(reward.type, reward.level, false, 0, 0);
        }
    }

    // 兼容使用
    public void UseItemClick()
    {
        // Each click sends a use message for one of the player's items of this type. It then
        // counts the shown number down right away, without waiting for a reply. At 0 it only shows
        // a toast.
        if (reward.count > 0)
        {
            DataSysUser dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            view.PBViewItem item = dataUser.GetItem(reward.type);
            //Use item.
            HttpItemSender.SendPBItemUseMessage(item.id, 1, 0);
            reward.count = (reward.count - 1);
            CountLabel.text = reward.count.ToString();
        }
        else
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_655"), 0);
        }
    }

    /// <summary>
    /// If the XDataChestRewardItem is missing, the fields keep their inspector values and BaseType
    /// is not set by this method. Otherwise its references are copied, and ItemIcon, ItemFrame and
    /// ItemBackground are added to the referenced objects where missing.
    /// </summary>
    void Awake()
    {
        XDataChestRewardItem xData = this.GetComponent<XDataChestRewardItem>();
        if (xData == null) return;
        enabled = xData.enabled;
        this.NameLabel = xData.NameLabel;
        this.CountLabel = xData.CountLabel;
        if (xData.ItemIcon != null)
        {
            this.ItemIcon = xData.ItemIcon.gameObject.GetComponent<ItemIcon>();
            if (this.ItemIcon == null)
                this.ItemIcon = xData.ItemIcon.gameObject.AddComponent<ItemIcon>();
        }
        if (xData.RewardFrame != null)
        {
            this.RewardFrame = xData.RewardFrame.gameObject.GetComponent<ItemFrame>();
            if (this.RewardFrame == null)
                this.RewardFrame = xData.RewardFrame.gameObject.AddComponent<ItemFrame>();
        }
        if (xData.RewardBackground != null)
        {
            this.RewardBackground = xData.RewardBackground.gameObject.GetComponent<ItemBackground>();
            if (this.RewardBackground == null)
                this.RewardBackground = xData.RewardBackground.gameObject.AddComponent<ItemBackground>();
        }
        this.IconDecoration = xData.IconDecoration;
        this.SoulIndicatorObj = xData.SoulIndicatorObj;
        this.EquipIndicatorObj = xData.EquipIndicatorObj;
        this.ArtIndicatorObj = xData.ArtIndicatorObj;
        this.BaseType = xData;
    }
}
