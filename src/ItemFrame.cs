/*
 * Sets an item slot's frame sprite from the item's quality and opens an item tip when the frame is
 * clicked. SetItemType stores the type and maps currency-like types, heroes, hero souls and other
 * types to frames in the same way as ItemBackground maps them to backgrounds. Glyphs and glyph
 * fragments get a glyph-specific frame. OnClick later passes the stored type and the level from
 * SetItemLevel to the tip.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;

public class ItemFrame : MonoBehaviour
{
    private UISprite frameSprite;
    /// <summary>
    /// Last type passed to SetItemType; OnClick reads it.
    /// </summary>
    private GlobalType type;
    private int level;

    public bool QueryPlayerHeroGrade = true;
    public bool ShowDetailInfo = true;

    public string SpriteName
    {
        get
        {
            return frameSprite == null ? string.Empty : frameSprite.spriteName;
        }
    }

    public void SetItemType(GlobalType type, bool queryPlayerHeroGrade = false)
    {
        this.type = type;
        // Replaces the Awake value with the argument, false by default, which also decides whether
        // OnClick skips heroes.
        this.QueryPlayerHeroGrade = queryPlayerHeroGrade;

        if (frameSprite == null)
            frameSprite = GetComponent<UISprite>();

        if (type == GlobalType.Mojo || type == GlobalType.BindMojo)
        {
            frameSprite.spriteName = UIUtils.GetSpriteNameByQuality(4);
        }
        else if (type == GlobalType.Gold)
        {
            frameSprite.spriteName = UIUtils.GetSpriteNameByQuality(2);
        }
        else if (type == GlobalType.PlayerXP)
        {
            frameSprite.spriteName = UIUtils.GetSpriteNameByQuality(3);
        }
        //竞技场积分
        else if (type == GlobalType.ArenaScore || type == GlobalType.CrusadeCoin)
        {
            frameSprite.spriteName = UIUtils.GetSpriteNameByQuality(3);
        }
        //雕文&&雕文碎片
        else if (type.IsGlyph() || type.IsGlyphFragment())
        {
            var quality = type.GetQuality();
            // Glyph types are expected to have a quality here; Value throws
            // InvalidOperationException when it is null.
            frameSprite.spriteName = UIUtils.GetGlyphQualitySpriteName(quality.Value);
        }
        //英雄
        else if (type.IsHero())
        {
            int grade = 0;
            if (QueryPlayerHeroGrade)
            {
                var warriorSystem = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
                var hero = warriorSystem.GetHeroWithSameGid((int)type);
                if (hero != null)
                {
                    grade = hero.upgrade;
                }
            }

            SetHeroGrade(grade);
        }
        //英雄碎片
        else if (type.IsHeroSoul())
        {
            var heroSoulConf = App.Game.ConfigureMgr.GetSoulConf((int)type);
            var heroConf = App.Game.ConfigureMgr.GetWarriorConf(heroSoulConf.recruitHeroId);
            var frameName = UIUtils.GetSpriteNameByQuality(heroConf.quality);
            frameSprite.spriteName = frameName;
        }
        else
        {
            // The level from SetItemLevel counts only if it was set before this call; a null
            // quality falls back to 1.
            var quality = type.GetQuality(level);
            frameSprite.spriteName = UIUtils.GetSpriteNameByQuality(quality ?? 1);
        }
        frameSprite.MarkAsChanged();
    }
    

    public void SetHeroGrade(int grade)
    {
        // Needs frameSprite fetched by an earlier SetItemType call.
        frameSprite.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(grade);
    }


    public void SetItemLevel(int level)
    {
        this.level = level;
    }

    void OnClick()
    {
        if (!ShowDetailInfo)
        {
            return;
        }

        if (type.IsHero() && QueryPlayerHeroGrade)
        {
            //如果为英雄。并且需要TIPS显示的信息是完全的显示信息。则放弃。各英雄可自己引用到itemframe显示。然后做其他操作。
            return;
        }

        Logger.Log(string.Format("Reward item clicked, type: {0}", type));
        // The tip gets the numeric type id and the stored level, which is 0 until SetItemLevel is
        // called.
        UIUtils.OnIconClickShowTips((int)type, level);
    }

    void Awake()
    {

        XDataItemFrame data = GetComponent<XDataItemFrame>();
        if (null != data)
        {
            this.enabled = data.enabled;
            this.QueryPlayerHeroGrade = data.QueryPlayerHeroGrade;
            this.ShowDetailInfo = data.ShowDetailInfo;
        }
    }
}
