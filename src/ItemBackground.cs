/*
 * Picks the background sprite of an item slot from the item's quality. SetItemType gives
 * currency-like types fixed qualities, heroes a sprite for their grade, and hero souls the quality
 * of the hero they recruit. Every other type uses its own quality at the level last given to
 * SetLevel. The sprite component is fetched lazily on the first SetItemType call.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;

public class ItemBackground : MonoBehaviour
{
    private UISprite bgSprite;
    private int level;

    public bool QueryPlayerHeroGrade = true;

    public string SpriteName
    {
        get
        {
            return bgSprite == null ? string.Empty : bgSprite.spriteName;
        }
    }

    public void SetItemType(GlobalType type, bool queryPlayerHeroGrade = false)
    {
        // The argument, false by default, replaces whatever Awake copied, so each call decides the
        // hero-grade lookup afresh.
        this.QueryPlayerHeroGrade = queryPlayerHeroGrade;

        if (bgSprite == null)
            bgSprite = GetComponent<UISprite>();

        if (type == GlobalType.Mojo || type == GlobalType.BindMojo)
        {
            bgSprite.spriteName = UIUtils.GetBackgroundNameByQuality(4);
        }
        else if (type == GlobalType.Gold)
        {
            bgSprite.spriteName = UIUtils.GetBackgroundNameByQuality(2);
        }
        else if (type == GlobalType.PlayerXP)
        {
            bgSprite.spriteName = UIUtils.GetBackgroundNameByQuality(3);
        }
        //竞技场积分
        else if (type == GlobalType.ArenaScore || type == GlobalType.CrusadeCoin)
        {
            bgSprite.spriteName = UIUtils.GetBackgroundNameByQuality(3);
        }
        //英雄
        else if (type.IsHero())
        {
            // The grade stays 0 when the lookup is off or the player owns no hero with this type's
            // id.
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
            var bgName = UIUtils.GetBackgroundNameByQuality(heroConf.quality);
            bgSprite.spriteName = bgName;
        }
        else
        {
            // The level only counts if SetLevel ran before this call; a null quality falls back to
            // 1.
            var quality = type.GetQuality(level);
            bgSprite.spriteName = UIUtils.GetBackgroundNameByQuality(quality ?? 1);
        }
        bgSprite.MarkAsChanged();
    }


    public void SetHeroGrade(int grade)
    {
        // Relies on bgSprite having been fetched by an earlier SetItemType call.
        bgSprite.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(grade);
    }

    public void SetLevel(int level)
    {
        this.level = level;
    }

    void Awake()
    {

        XDataItemBackground data = GetComponent<XDataItemBackground>();
        if (null != data)
        {
            this.enabled = data.enabled;
            this.QueryPlayerHeroGrade = data.QueryPlayerHeroGrade;
        }
    }
}
