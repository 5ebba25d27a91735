/*
 * Fills one reward slot's widgets from a reward gid and count. RefreshItemByGid, RefreshRuneItem
 * and both RefreshRewardItem overloads wrap their input as a PBViewUserReward and end in
 * RefreshItem. RefreshItem finds the reward kind through a chain of type checks, reads its config
 * and the user's data into private fields, then calls RefreshIcon to write those fields to the
 * sprites and labels. Widget and atlas references come from the inspector or, through CopyField,
 * from an XDataLotteryItem on the same GameObject, copied at Awake or at the first refresh if that
 * comes earlier. Override values set by RefreshRuneItem and the three-argument RefreshRewardItem
 * stay on the component for later refreshes.
 */
using UnityEngine;
using config; 
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.DataSystem; 
using LittleEmpire2.GameLogic.UI.Utils;

public class LotteryItem : MonoBehaviour
{
    /// <summary>
    /// RefreshItem picks the atlas by kind: HeadAtlas for heroes, souls and runes; IconAtlas for
    /// equipment, gems, gem fragments and equip fragments; ArtifactAtlas for artifacts, scrolls and
    /// artifact fragments; RalrorexAtlas for items and mojo; SkillAtlas for skills.
    /// </summary>
    public UIAtlas HeadAtlas;
    public UIAtlas RalrorexAtlas;
    public UIAtlas ArtifactAtlas;
    public UIAtlas IconAtlas;
    public UIAtlas SkillAtlas;

    public UISprite Icon;
    public UISprite SoulIcon;
    public UISprite EquipFragmentIcon;
    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    public UISprite IconDecoration;
    public UISprite IconSoulFlag;
    public UILabel NumText;
    public UISprite SelectSprite;
    public UILabel NameText;
    public GameObject Star;
    public GameObject StarParent;
    public float StarPosScaleX = 1f;
    public GameObject ArtifactBoarder;
    public UISprite HeroStarSprite;
    public UILabel Level;

    /// <summary>
    /// Chooses how RefreshIcon writes the count: 0 shows it only when above one, 1 shows count over
    /// showNeededNum, and any other value leaves NumText as it is.
    /// </summary>
    protected int showNumModel = 0;
    protected int showNeededNum = 1;

    /// <summary>
    /// Snapshot of the last RefreshItem call, which RefreshIcon reads. A branch that does not set a
    /// field leaves the previous item's value in it.
    /// </summary>
    private string iconName;
    private string itemName;
    private int quality = 0;
    private int heroUpgrade = 0;
    private int heroStar = 0;
    private bool needShowStar = false;
    private int number = 0;
    private int artFragmentPieceIndex = 0;
    private bool refreshStarNotQuality = false;
    /// <summary>
    /// Set only by the hero branch when no upgrade override is given; the Level label shows it plus
    /// one.
    /// </summary>
    private int viewLevel = 0;

    /// <summary>
    /// Also works as CopyField's flag: while it is null, Awake and RefreshItem try the copy again.
    /// </summary>
    public XDataLotteryItem baseType;

    public GameObject Fragment;

    /// <summary>
    /// Writes the raw count without consulting showNumModel, so 0 and 1 appear here even though
    /// mode 0 in RefreshIcon hides them.
    /// </summary>
    public virtual void RefreshNum(int num)
    {
        if (null != NumText)
        {
            NumText.text = num.ToString();
        }
    }

    public void Select(bool isSelected)
    {
        if (null != SelectSprite)
        {
            SelectSprite.gameObject.SetActive(isSelected);
        }
    }

    /// <summary>
    /// Takes the same path as RefreshRewardItem; with the default count of 0, mode 0 in RefreshIcon
    /// shows no number.
    /// </summary>
    public virtual void RefreshItemByGid(int gid, int level = 0, int count = 0)
    {
        view.PBViewReward item = new view.PBViewReward();
        item.type = gid;
        item.level = level;
        item.count = count;
        RefreshRewardItem(item);
    }

    /// <summary>
    /// -1 means no value. RefreshItem resets distinctionLevel on every call and sets it only for
    /// equipment, which drives the decoration choice. The outer values are set only by the override
    /// entry points and nothing here clears them, so they apply to every later refresh of this
    /// component.
    /// </summary>
    private int distinctionLevel = -1;
    private int outerHeroUpgrade = -1;
    private int outerHeroUpStar = -1;
    private int outerRuneQuality = -1;

    public virtual void RefreshRuneItem(int gid, int outerQuality)
    {
        // Stored one above the given value to match the rune branch, which also adds one to the
        // quality read from the rune data; for example, an outerQuality of 2 gives frame quality
        // 3.
        outerRuneQuality = outerQuality + 1;
        view.PBViewReward item = new view.PBViewReward();
        item.type = gid;
        item.level = 0;
        item.count = 0;
        RefreshRewardItem(item);
    }

    /// <summary>
    /// Resets only the icon, the two background sprites and the two labels. The decoration, hero
    /// star sprite and the soul and fragment markers keep their current state.
    /// </summary>
    public virtual void RefreshEmpty()
    {
        if (null != Icon)
        {
            Icon.spriteName = string.Empty;
        }

        if (null != IconBackGound)
        {
            IconBackGound.spriteName = "bar_kuang";
        }

        if (null != IconBackGoundTex)
        {
            IconBackGoundTex.spriteName = "icon_baidi";
        }

        if (null != NumText)
        {
            NumText.text = string.Empty;
        }

        if (null != NameText)
        {
            NameText.text = string.Empty;
        }
    }


    /// <summary>
    /// IconSoulFlag, NumText, StarParent and NameText must be assigned, because none of them is
    /// null-checked here. Unity's Destroy takes effect at the end of the frame, so the star
    /// children can be enumerated while they are destroyed.
    /// </summary>
    public void ClearItemInfoForAltar()
    {
        IconSoulFlag.gameObject.SetActive(false);

        NumText.text = string.Empty;
        needShowStar = false;
        foreach (Transform starTra in StarParent.transform)
        {
            GameObject.Destroy(starTra.gameObject);
        }
        NameText.text = string.Empty;
    }

    /// <summary>
    /// Sets the hero upgrade and star overrides before refreshing, so a hero reward shows them
    /// instead of the user's own hero data; -1 for either falls back to that data.
    /// </summary>
    public void RefreshRewardItem(view.PBViewReward reward, int outerUpgrade, int outerStar)
    {
        outerHeroUpgrade = outerUpgrade;
        outerHeroUpStar = outerStar;
        RefreshRewardItem(reward);
    }

    /// <summary>
    /// Converts to the PBViewUserReward form that RefreshItem takes, copying type, count and level.
    /// </summary>
    public void RefreshRewardItem(view.PBViewReward reward)
    {
        view.PBViewUserReward item = new view.PBViewUserReward();
        item.type = reward.type;
        item.count = reward.count;
        item.level = reward.level;
        RefreshItem(item);
    }

    public void RefreshItem(view.PBViewUserReward reward)
    {
        // Covers a refresh that arrives before Awake has run.
        if (null == baseType)
        {
            CopyField();
        }

        if (null != SoulIcon)
        {
            SoulIcon.gameObject.SetActive(DataSysUser.IsSoul(reward.type));
        }

        if (null != EquipFragmentIcon)
        {
            // One marker serves equipment, gem and artifact fragments alike.
            EquipFragmentIcon.gameObject.SetActive(DataSysUser.IsEquipFragment(reward.type) || GlobalTypeExtension.IsGemFragment((GlobalType)reward.type) ||
              DataSysUser.IsArtifactFragment(reward.type));
        }

        // Hidden by default; only an artifact config of ARTIFACT type turns it back on below.
        if (null != ArtifactBoarder)
        {
            ArtifactBoarder.SetActive(false);
        }

        distinctionLevel = -1;//set the distinctionLevel -1 to avoid the interruption by some previous operation.

        // The type tests run in order and the first match wins, so a gid that passes several tests
        // takes the earliest branch.
        if (DataSysUser.IsEquip(reward.type))
        {
            PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(reward.type);
            if (null == conf)
            {
                // A missing config returns before RefreshIcon. The previous item's sprites and
                // texts stay on screen, while the markers above already reflect the new type.
                return;
            }
            iconName = conf.icon;
            // Example: distinctionLevel 3 appends "+3" to the name; level 0 appends nothing.
            itemName = MultilanguageMgr.GetMutiText(conf.nameId) + (conf.distinctionLevel > 0 ? "+" + conf.distinctionLevel.ToString() : string.Empty);
            quality = conf.quality;
            distinctionLevel = conf.distinctionLevel;
            needShowStar = false;
            Icon.atlas = IconAtlas;
        }
        else if (DataSysUser.IsGem(reward.type))
        {
            PBGemConf conf = App.Game.ConfigureMgr.GetGemConf(reward.type);
            if (null == conf)
            {
                return;
            }
            iconName = conf.icon;
            itemName = MultilanguageMgr.GetMutiText(conf.nameId);
            quality = conf.quality;
            needShowStar = false;
            Icon.atlas = IconAtlas;
        }
        else if (GlobalTypeExtension.IsGemFragment((GlobalType)reward.type))
        {
            PBGemFragmentConf conf = App.Game.ConfigureMgr.GetGemFragmentConf(reward.type);
            // A missing fragment config leaves no gem, so the gem check below returns.
            PBGemConf gemConf = null != conf ? App.Game.ConfigureMgr.GetGemConf(conf.gemGid) : null;
            if (null == gemConf)
            {
                return;
            }
            iconName = gemConf.icon;
            itemName = MultilanguageMgr.GetMutiText(conf.nameId);
            quality = gemConf.quality;
            needShowStar = false;
            Icon.atlas = IconAtlas;
        }
        else if (DataSysUser.IsHero(reward.type))
        {
            PBWarriorItemConf hero = App.Game.ConfigureMgr.GetWarriorConf(reward.type);
            iconName = hero.icon;
			DataSysUser sys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            quality = hero.quality;
            // The override replaces only the upgrade; viewLevel keeps its previous value.
            if (outerHeroUpgrade != -1)
            {
                heroUpgrade = outerHeroUpgrade;
            }
            else
            {
                // Searches the user's own heroes. A hero the user lacks gets upgrade 0 and level
                // 0, so the label reads Lv.1.
                view.PBViewHero findHero = sys.ViewUser.heroes.Find(delegate (view.PBViewHero view)
                {
                    return view.gid == reward.type;
                });
                if (null == findHero)
                {
                    viewLevel = 0;
                    heroUpgrade = 0;
                }
                else
                {
                    viewLevel = findHero.level;
                    heroUpgrade = findHero.upgrade;
                }
            }

            if (outerHeroUpStar != -1)
            {
                heroStar = outerHeroUpStar;
            }
            else
            {
                heroStar = sys.GetHeroStarByGid(reward.type);
            }

            itemName = UIUtils.GetHeroNameWithGrade(MultilanguageMgr.GetMutiText(hero.nameId), heroUpgrade);
            needShowStar = false;
            Icon.atlas = HeadAtlas;
        }
        else if (DataSysUser.IsSoul(reward.type))
        {
            PBSoulFragmentConf soulConf = App.Game.ConfigureMgr.GetSoulConf(reward.type);
            if (null == soulConf)
            {
                return;
            }
            // A soul fragment shows the icon and quality of the hero it recruits, while its
            // upgrade and star come from the user's soul data.
            PBWarriorItemConf hero = App.Game.ConfigureMgr.GetWarriorConf(soulConf.recruitHeroId);
            if (null == hero)
            {
                return;
            }
            iconName = hero.icon;
            itemName = MultilanguageMgr.GetMutiText(soulConf.nameId);
			DataSysUser sys = App.Game.DataSysMgr.GetDataSys (DataSysID.DS_USER) as DataSysUser;
            quality = hero.quality;
            heroUpgrade = sys.GetSoulUpgradeByGid(reward.type);
            heroStar = sys.GetSoulStarByGid(reward.type);
            needShowStar = false;
            Icon.atlas = HeadAtlas;
        }
		else if(DataSysUser.IsArtifact(reward.type))
		{
            PBArtifactConf conf = App.Game.ConfigureMgr.GetArtifactConf(reward.type);
            iconName = conf.icon;
            itemName = MultilanguageMgr.GetMutiText(conf.nameId);
            quality = conf.quality;
            needShowStar = false;
            Icon.atlas = ArtifactAtlas;
            if (conf.type == (int)PBArtifactConf.PBArtifactType.ARTIFACT && null != ArtifactBoarder)
            {
                ArtifactBoarder.SetActive(true);
            }
		}
		else if(GlobalTypeExtension.IsScroll((GlobalType)reward.type))
		{
			PBScrollConf conf = App.Game.ConfigureMgr.GetScrollConf(reward.type);
            iconName = conf.icon;
            itemName = MultilanguageMgr.GetMutiText(conf.nameId);
            quality = conf.quality;
            needShowStar = false;
            Icon.atlas = ArtifactAtlas;
            if (null != ArtifactBoarder)
            {
                ArtifactBoarder.SetActive(false);
            }
		}
        else if (DataSysUser.IsArtifactFragment(reward.type))
        {
            PBArtifactFragmentConf conf = App.Game.ConfigureMgr.GetArtifactFragmentConf(reward.type);
            // A fragment takes its quality from what it combines into, either a scroll or an
            // artifact.
            if (DataSysUser.IsScorll(conf.synthesisArtifactGid))
            {
                PBScrollConf scrollConf = App.Game.ConfigureMgr.GetScrollConf(conf.synthesisArtifactGid);
                quality = scrollConf.quality;
            }
            else
            {
                PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(conf.synthesisArtifactGid);
                quality = artifactConf.quality;
            }
            iconName = conf.icon;
            itemName = MultilanguageMgr.GetMutiText(conf.nameId);
            needShowStar = false;
            Icon.atlas = ArtifactAtlas;
            // Picks which icon piece is applied after RefreshIcon; 0 leaves conf.icon unchanged.
            artFragmentPieceIndex = conf.cutId;
            if (null != ArtifactBoarder)
            {
                ArtifactBoarder.SetActive(false);
            }
        }
        else if (DataSysUser.IsItem(reward.type))
        {
            PBItemConf conf = App.Game.ConfigureMgr.GetItemConf(reward.type);
            Icon.atlas = RalrorexAtlas;
            iconName = conf.icon;
            itemName = MultilanguageMgr.GetMutiText(conf.nameId);
            quality = conf.quality;
            needShowStar = false;

        }
        else if (GlobalTypeExtension.IsEquipFragment((GlobalType)reward.type))
        {
            PBEquipFragmentConf conf = App.Game.ConfigureMgr.GetEquipFragmentConf(reward.type);
            // An equipment fragment shows the icon and quality of its equipment.
            PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(conf.equipGid);
            Icon.atlas = IconAtlas;
            iconName = equipConf.icon;
            itemName = MultilanguageMgr.GetMutiText(conf.nameId);
            quality = equipConf.quality;
            needShowStar = false;

        }
        else if (GlobalTypeExtension.IsSkill((GlobalType)reward.type))
        {
            PBSkillConf conf = App.Game.ConfigureMgr.GetSkillConf(reward.type);
            Icon.atlas = SkillAtlas;
            iconName = conf.icon;
            itemName = MultilanguageMgr.GetMutiText(conf.nameId);
            // Skills always use quality 0 for frame and name color.
            quality = 0;
            needShowStar = false;
        }
        else if (GlobalTypeExtension.IsRunes((GlobalType)reward.type))
        {
            DataSysRune sys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
            PBHeroRuneConf conf = App.Game.ConfigureMgr.GetRuneConf(reward.type);
            Icon.atlas = HeadAtlas;
            // Quality is the rune system's current quality plus one unless RefreshRuneItem
            // supplied a value; for example, a current quality of 1 gives 2.
            if (outerRuneQuality == -1)
            {
                quality = sys.GetCurrentRuneQuality(reward.type) + 1;
            }
            else
            {
                quality = outerRuneQuality;
            }
            iconName = conf.icon;
            itemName = string.Empty;
        }
        else if(reward.type == (int)GlobalType.BindMojo || reward.type == (int)GlobalType.Mojo)
        {
            Icon.atlas = RalrorexAtlas;
            iconName = "icon_mojo";
            itemName = GlobalTypeExtension.GetName((GlobalType)reward.type, 0);
            // Mojo always shows a fixed icon with quality 1.
            quality = 1;
            needShowStar = false;
        }
        else
        {
            // An unknown type only logs an error; RefreshIcon still runs with the previous item's
            // icon, name and quality.
            Logger.LogError("error lottery reward item " + reward.type);
        }

        number = reward.count;

        // Only heroes take frame, background, decoration and name color from heroUpgrade; every
        // other type, souls included, uses quality.
        refreshStarNotQuality = DataSysUser.IsHero(reward.type);

        RefreshIcon();

        // Must run after RefreshIcon, because RefreshIcon resets Icon.spriteName to the fragment's
        // icon and would overwrite the piece change.
        if (DataSysUser.IsArtifactFragment(reward.type) && artFragmentPieceIndex > 0)
        {
            LittleEmpire2.GameLogic.UI.Utils.UIUtils.ChangeArtifactIconByIndex(ref Icon, artFragmentPieceIndex);
        }

        //show fragment tip
        if (Fragment != null)
        {
            // The fragment tip is shown only for gem fragments.
            Fragment.SetActive(GlobalTypeExtension.IsGemFragment((GlobalType)reward.type));
        }
    }

    /// <summary>
    /// Hides the label without clearing its text.
    /// </summary>
    public void SetNumberVisible(bool visible)
    {
        NumText.enabled = visible;
    }

    /// <summary>
    /// Writes the snapshot fields to each assigned widget; every widget is optional and is skipped
    /// when null.
    /// </summary>
    private void RefreshIcon()
    {
        if (null != Icon)
        {
            Icon.spriteName = iconName;
        }

        if (null != IconBackGound)
        {
            if (refreshStarNotQuality)
            {
                IconBackGound.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(heroUpgrade);
            }
            else
            {
                IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(quality);
            }

        }

        if (null != IconBackGoundTex)
        {
            if (refreshStarNotQuality)
            {
                IconBackGoundTex.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(heroUpgrade);
            }
            else
            {
                IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(quality);
            }
        }

        if (null != IconDecoration)
        {
            if (refreshStarNotQuality)
            {
                IconDecoration.spriteName = UIUtils.GetFrameDecorationByHeroGrade(heroUpgrade);
            }
            else if (distinctionLevel != -1)//means it is equip
            {
                IconDecoration.spriteName = UIUtils.GetFrameDecorationForEquip(quality, distinctionLevel);
            }
            else
            {
                // A literal sprite name string, not a null reference.
                IconDecoration.spriteName = "null";
            }
        }

        if (null != HeroStarSprite)
        {
            HeroStarSprite.spriteName = UIUtils.GetStarSpriteByHeroStar(heroStar);
        }

        if (null != NumText)
        {
            switch (showNumModel)
            {
                case 0:
                    // Example: a count of 0 or 1 shows nothing, and a count of 3 shows "3".
                    NumText.text = number > 1 ? number.ToString() : string.Empty;
                    break;
                case 1:
                    // Example: count 2 with showNeededNum 5 shows "2/5"; a negative count shows
                    // nothing.
                    NumText.text = number >= 0 ? number.ToString() + "/" + showNeededNum.ToString() : string.Empty;
                    break;
                default:
                    break;
            }
        }
        if (null != NameText)
        {
            if (refreshStarNotQuality)
            {
                NameText.color = UIUtils.GetTextColorByHeroGrade(heroUpgrade);
            }
            else
            {
                NameText.color = GetQualityColor(quality);
            }
            Logger.LogCyan("Setting name text: " + itemName);
            NameText.text = itemName;
        }

        if (null != Level)
        {
            // Example: viewLevel 4 shows "Lv.5".
            Level.text = "Lv."  + (viewLevel + 1);
        }
        if (needShowStar)
        {
            RefreshStar(quality);
        }

    }

    private void RefreshStar(int Quality)
    {
        if (null == Star || null == StarParent)
        {

            return;
        }

        StarParent.RemoveAllChildren();

        switch (Quality)
        {
            case 1:
                AddStar(new Vector3(-10, 0, 0));
                AddStar(new Vector3(10, 0, 0));
                break;
            case 2:
                AddStar(new Vector3(-20, 0, 0));
                AddStar(new Vector3(0, 0, 0));
                AddStar(new Vector3(20, 0, 0));
                break;
            case 3:
                AddStar(new Vector3(-30, 0, 0));
                AddStar(new Vector3(-10, 0, 0));
                AddStar(new Vector3(10, 0, 0));
                AddStar(new Vector3(30, 0, 0));
                break;
            case 4:
            case 5:
                AddStar(new Vector3(-40, 0, 0));
                AddStar(new Vector3(-20, 0, 0));
                AddStar(new Vector3(0, 0, 0));
                AddStar(new Vector3(20, 0, 0));
                AddStar(new Vector3(40, 0, 0));
                break;
            default:
                break;
        }
    }

    private void AddStar(Vector3 pos)
    {
        GameObject star = Instantiate(Star);
        star.SetActive(true);
        star.transform.parent = StarParent.transform;
        star.transform.localScale = Vector3.one;
        star.transform.localPosition = new Vector3(pos.x * GameItem.starDisRate * StarPosScaleX, pos.y, pos.z);
    }

    private Color GetQualityColor(int Quality)
    {
        return UIUtils.GetQualityColor(Quality);
    }

    /// <summary>
    /// Copies every atlas, widget and star setting plus the enabled state from the
    /// XDataLotteryItem, overwriting inspector values; showNumModel and showNeededNum are not
    /// copied. Without that component nothing changes and baseType stays null.
    /// </summary>
    private void CopyField()
    {
        baseType = this.GetComponent<XDataLotteryItem>();
        if (null != baseType)
        {
            this.enabled = baseType.enabled;
            HeadAtlas = baseType.HeadAtlas;
            RalrorexAtlas = baseType.RalrorexAtlas;
            ArtifactAtlas = baseType.ArtifactAtlas;
            IconAtlas = baseType.IconAtlas;
            SkillAtlas = baseType.SkillAtlas;
            Icon = baseType.Icon;
            SoulIcon = baseType.SoulIcon;
            EquipFragmentIcon = baseType.EquipFragmentIcon;
            IconBackGoundTex = baseType.IconBackGoundTex;
            IconBackGound = baseType.IconBackGound;
            IconDecoration = baseType.IconDecoration;
            IconSoulFlag = baseType.IconSoulFlag;
            NumText = baseType.NumText;
            SelectSprite = baseType.SelectSprite;
            NameText = baseType.NameText;
            Star = baseType.Star;
            StarParent = baseType.StarParent;
            StarPosScaleX = baseType.StarPosScaleX;
            ArtifactBoarder = baseType.ArtifactBoarder;
            HeroStarSprite = baseType.HeroStarSprite;
            Level = baseType.Level;


            Fragment = baseType.Fragment;
        }
    }
	/// <summary>
	/// RefreshItem repeats this check, so when the component is present the copy happens once,
	/// whichever runs first.
	/// </summary>
	protected virtual void Awake()
	{
		if( null == baseType)
		{
			CopyField();
		}
	}
}
