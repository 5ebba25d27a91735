/*
 * Drives a hero information screen made of an attribute tab, a skill tab, a soldier tab, and
 * mastery and glyph sub-panels. Awake copies every UI reference from the sibling
 * XDataHeroInformationFrameWapper, and Start then relies on those references, so Awake must run
 * first. SetHeroModel stores CurHero and starts the hero model load, and the Set... tab methods
 * fill each tab from that hero. Soldier upgrades are counted locally through soldierUpgradeHero
 * and soldierHeroPreupgradeLevel, and SendSoldierUpgradeMessageIfNeeded later sends the whole
 * difference to the server in one message. Mastery items are chosen in the static MasterItemInfos,
 * previewed by an Invoke-driven experience animation, and spent through DoMaster.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GameLogic.UI.Utils;
using config;
using LBE;
using LBE.Configs;
using LBE.Data;
using LBE.Ralrorex;
using LBE.Utils;
using LittleEmpire2;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Conf.Extension;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.SkillPlayer;
using LittleEmpire2.UnityEx;
using UnityEngine;
using view;
using rpc;
using UnityEngine.SceneManagement;
using BitConverter = System.BitConverter;
using BuffType = config.PBClientFightSkillBuffType;
using Type = System.Type;

/// <summary>
/// Most public fields are overwritten in Awake from the XData component, so the values that matter
/// at run time come from that component, not from this one.
/// </summary>
public class HeroInformationFrameWapper : MonoBehaviour
{
	/// <summary>
	/// Serves two purposes: it is passed to the train button's ScaleController, and
	/// OnSoldierUpgrade uses it as the minimum number of seconds between two accepted steps. At
	/// 0.05 s that allows about 20 steps per second.
	/// </summary>
	private const float MinSoldierUpgradeButtonPressDuration = 0.05f;
    private long HeroId;

    /// <summary>
    /// The hero currently displayed. SetHeroModel assigns it, and DoMaster replaces it with the
    /// copy held by the warrior data system.
    /// </summary>
    private PBViewHero CurHero;

    public UILabel Desc;
    public UILabel Name;
    public UILabel Lv;
    /// <summary>
    /// UpdateEquip indexes these six entries. Entries 0 to 4 are the slots that GetEquipId maps
    /// (weapon, cloth, armet, left and right decoration). Entry 5 shows the artifact.
    /// </summary>
    public GameObject[] HeroEquips;
    /// <summary>
    /// In each equipment tween pair, element 0 shows the first attribute line at once and element 1
    /// shows the second line after 0.3 s (see PlayAttTween).
    /// </summary>
    public TweenPosition[] WeaponAttTweens;
    public TweenPosition[] ClothAttTweens;
    public TweenPosition[] ArmetAttTweens;
    public TweenPosition[] DecorationLeftAttTweens;
    public TweenPosition[] DecorationRightAttTweens;
    public GameObject IconView;

    public GameObject AttrTab;
    public GameObject SkillTab;
    public GameObject GroupTab;
    public GameObject Shadow;

    public UILabel BattlePower;
    public UILabel Hp;
    public UILabel Atk;
    public UILabel Fq;
    public UILabel Def;
    public UILabel Mk;
    public UILabel AtkDistance;
    public UISprite Soul;
    public UILabel SoulLabel;
    public UISprite Xp;
    public UILabel XpLabel;
    /// <summary>
    /// Only SetHeroAttr sets this, and only when a nonzero soul count is required, so HeroImprove
    /// sees whatever value the last such call left behind.
    /// </summary>
    private bool NotEnoughSoul = false;

    public HeroCameraController heroCameraController;

    public GameObject Skill1;
    public UISprite Icon1;
    public UISprite Hit1;

    public GameObject Skill2;
    public UISprite Icon2;
    public UISprite Hit2;


    public GameObject Skill3;
    public UISprite Icon3;
    public UISprite Hit3;


    public GameObject Skill4;
    public UISprite Icon4;
    public UISprite Hit4;

    public UILabel LvSkill;
    public UILabel LvNextSkill;
    public UILabel NameSkill;
    public UILabel DescSkill;
    public UILabel NextDescSkill;
    public GameObject BtnUpgradeSkill;
    public UILabel Gold;
    public UILabel SkillFrag;
    public UILabel NeedLv;

    public GameObject UpgradeGroup;

    public GameObject HeroRoot;
    public GameObject TargetRoot;

    public GameObject effect;
    public GameObject innerPanel;
    public GUIShowAnim guiShowAnim;
    /// <summary>
    /// Collected from the children of effect in Start and stopped there. PlayEffect later restarts
    /// them from time zero.
    /// </summary>
    private ParticleSystem[] particleSystem;

    /// <summary>
    /// A value of -1 means no skill has been picked yet. ShowSkill sets it, and ShowSkillEffect
    /// plays nothing while it is still -1.
    /// </summary>
    int currentSkillId = -1;
    private GameObject heroGo;
    private GameObject targetGo;
    /// <summary>
    /// Warrior config id of the target model loaded in Start. OnLoadHeroModel also writes it into
    /// the hero model's WarriorComp.
    /// </summary>
    private int targetGid = 22000004;
    /// <summary>
    /// SetHeroAttr sets this to 0, SetHeroSkill to 1 and SetHeroFollow to 2. ShowSkill refuses to
    /// play unless it is 1.
    /// </summary>
    int currentTab = 0;
    /// <summary>
    /// Effect instance spawned by PlayAnimation("play"). SetHeroSkill and SetHeroFollow destroy it
    /// and show the shadow again.
    /// </summary>
    GameObject playEffect;
    /// <summary>
    /// Starts as a single empty slot. CreateAllLBEHeroInfos replaces it with warriors built from
    /// the carried heroes, and GetLBEHero and GetFriends scan whatever array is current.
    /// </summary>
    Warrior[] LBEHeros = new Warrior[1];

    /// <summary>
    /// Each maker loads its model asynchronously and hands the result to OnLoadHeroModel or
    /// OnLoadTargetModel. DestroyHeroModel and DestroyTargetModel call Clear on them.
    /// </summary>
    private CharMaker heroMaker;
    private CharMaker targetMaker;

    public UISprite HeroTypeIcon;

    public GameObject SkillUpgradeEffect;

    public GameObject AllEquipUp;

    /// <summary>
    /// Set in Awake to the XData component. Start and the soldier methods read the train button,
    /// labels and groups directly from it.
    /// </summary>
    private XDataHeroInformationFrameWapper baseType;

	/// <summary>
	/// The hero whose soldierLevel OnSoldierUpgrade raises locally, one step at a time, without
	/// contacting the server.
	/// </summary>
	private PBViewHero soldierUpgradeHero;
	
	/// <summary>
	/// The soldier level last confirmed or taken as the starting point. The pending count is
	/// soldierUpgradeHero.soldierLevel minus this value: with a baseline of 3 and three accepted
	/// presses the level becomes 6, and a count of 3 is sent.
	/// </summary>
	private int soldierHeroPreupgradeLevel;

	/// <summary>
	/// CurHero as it was at the end of the previous RefreshSoldierUI. Gain labels are animated only
	/// when this is null or has the same gid as CurHero, so switching heroes does not show false
	/// gains.
	/// </summary>
	private PBViewHero previousHero;

	/// <summary>
	/// One slot per soldier column, holding the ability list from the previous refresh so that
	/// RefreshSoldierUI can compute gains. A slot is null when that column had no config item.
	/// </summary>
	private List<Ability>[] previousSoldierAbilities = new List<Ability>[2];

    public GameObject HeroInfo;

    void Start()
    {
        // The effect particles are stopped at start-up so they only play when PlayEffect runs.
        particleSystem = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleSystem.Length; ++i)
        {
            particleSystem[i].Stop();
        }
        // OnScaleUpdate counter-scales innerPanel while the show animation scales the frame.
        guiShowAnim.ScaleUpdateCallback += OnScaleUpdate;
        // The target dummy is loaded once here. OnLoadTargetModel keeps it hidden until a skill
        // preview needs it.
        PBWarriorItemConf targetConf = App.Game.ConfigureMgr.GetWarriorConf(targetGid);
        targetMaker = new CharMaker(targetConf, OnLoadTargetModel);
        targetMaker.Make();

		// Button behavior for soldier upgrade
		var trainButton = this.baseType.SoldierTrainButton;
		var eventListener = trainButton.EnsureComponent<UIEventListener>();
		var customUpdater = trainButton.EnsureComponent<CustomUpdater>();
		var trainButtonScaleController = new Assets.Scripts.GameLogic.UI.Utils.ScaleController(
			0.95f, 1.05f, 0.3f, 
			MinSoldierUpgradeButtonPressDuration
		);
		// This flag is captured by all three lambdas below. A press sets it, releasing clears it,
		// and any drag clears it too, so sliding off the button stops the stepping. Every frame
		// the controller receives deltaTime and the flag, and each time Update returns true one
		// OnSoldierUpgrade step runs, which applies its own time throttle.
		var trainButtonPressing = false;
		eventListener.onPress = (obj, pressing) =>
		{
            trainButtonPressing = pressing;
		};
		eventListener.onDrag = (obj, delta) =>
		{
			trainButtonPressing = false;
		};
		customUpdater.UpdateProc = (obj) =>
		{
		    if (trainButtonScaleController.Update(Time.deltaTime, trainButtonPressing))
		    {
		        OnSoldierUpgrade();
		    }
		};
    }

    /// <summary>
    /// Pending soldier upgrades are flushed before the object goes away; otherwise the local level
    /// changes would never reach the server.
    /// </summary>
    void OnDestroy()
    {
		SendSoldierUpgradeMessageIfNeeded();
        DestroyModel();
    }

    /// <summary>
    /// Static, so the selection is shared by every instance. Each entry is an item gid with a
    /// count; InitMasterPanel clears the list, and AddMasterItem and SubMasterItem edit it.
    /// </summary>
    public static List<MasterItemInfo> MasterItemInfos = new List<MasterItemInfo>();
    /// <summary>
    /// The gold shown for the current mastery preview. UpdateMaterItemProgress sets it to DeltaExp,
    /// and OnHeroMaster refuses to spend while it is 0.
    /// </summary>
    public static int MasterGold = 0;
    public GameObject PanelObj;
    public GameObject MasterPanelObj;
    public GameObject GlyphPanelObj;
    public UILabel MasterHp;
    public UILabel MasterAtk;
    public UILabel MasterFq;
    public UILabel MasterDef;
    public UILabel MasterMk;
    public UILabel MasterLv;
    public UISprite MasterXp;
    public UILabel MasterXpVal;
    public GameObject Grid;
    public GameObject MasterItem;
    public UILabel LabMasterGold;
    public UILabel InfoMasterLv;
    public GameObject[] glyphItems;
    public UILabel glyphFightVal;
    public GameObject glyphInfoIcon;
    public UILabel NextAddVal;
    public UISprite NextSprite;
    public UILabel NextAttrName;
    public UISprite Star;
    public UILabel UpgradeDesc;
    public GameObject AdvBtnEffect;
    public GameObject ImpBtnEffect;

    public GameObject SkillIndicator;
    public GameObject GotoShop;

    /// <summary>
    /// Panels are switched by setting their scale to zero or one instead of calling SetActive, so
    /// the hidden panels stay active.
    /// </summary>
    public void ShowMasterPanel()
    {
        PanelObj.transform.localScale = Vector3.zero;
        GlyphPanelObj.transform.localScale = Vector3.zero;
        MasterPanelObj.transform.localScale = Vector3.one;

        InitMasterPanel();
    }

    public void ShowGlyphPanel()
    {
        PanelObj.transform.localScale = Vector3.zero;
        MasterPanelObj.transform.localScale = Vector3.zero;
        GlyphPanelObj.transform.localScale = Vector3.one;

        ResetGlyphInfo();
    }

    public TweenPosition[] AtkAttTweens;
    public TweenPosition[] DefAttTweens;
    public TweenPosition[] HpAttTweens;
    public TweenPosition[] FqAttTweens;
    public TweenPosition[] MkAttTweens;

    /// <summary>
    /// Sums the bonuses of the first masteryLevel entries in the hero's mastery type table.
    /// typeConf is indexed by masteryType - 1, so masteryType is 1-based. Example: masteryLevel 3
    /// with ability types [HP, ATTACK, HP] and values [10, 5, 20] gives Hp +30, Atk +5 and +0 for
    /// the others.
    /// </summary>
    void SetAbiValue()
    {
        PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(CurHero.gid);
        List<int> valueList = App.Game.ConfigureMgr.Cfg.heroMasterConf.typeConf[conf.masteryType - 1].value;
        List<PBAbilityType> abilityTypeList = App.Game.ConfigureMgr.Cfg.heroMasterConf.typeConf[conf.masteryType - 1].ability;

        int Hp = 0;
        int Atk = 0;
        int Fq = 0;
        int Def = 0;
        int Mk = 0;
        if (CurHero.masteryLevel > 0)
        {
            // The loop covers indexes 0 through masteryLevel - 1, one entry per level already
            // reached. Ability types outside the five cases are ignored.
            for (int i = 0; i <= CurHero.masteryLevel - 1; i++)
            {
                PBAbilityType Type = abilityTypeList[i];
                int Val = valueList[i];
                switch (Type)
                {
                    case PBAbilityType.FINAL_ABILITY_HP:
                        Hp += Val;
                        break;
                    case PBAbilityType.FINAL_ABILITY_ATTACK:
                        Atk += Val;
                        break;
                    case PBAbilityType.FINAL_ABILITY_SPEED:
                        Fq += Val;
                        break;
                    case PBAbilityType.FINAL_ABILITY_ARMOR:
                        Def += Val;
                        break;
                    case PBAbilityType.FINAL_ABILITY_MAGIC_RESIST:
                        Mk += Val;
                        break;
                }
            }
        }
        MasterHp.text = "+" + Hp.ToString();
        MasterAtk.text = "+" + Atk.ToString();
        MasterFq.text = "+" + Fq.ToString();
        MasterDef.text = "+" + Def.ToString();
        MasterMk.text = "+" + Mk.ToString();
    }

    /// <summary>
    /// Shows the icon, localized name and "+value" of the bonus that the next mastery level would
    /// grant.
    /// </summary>
    void SetAbiAddValue(PBAbilityType Type, int Val)
    {
        PBAttributeConf conf = App.Game.ConfigureMgr.GetAttributeConf(Type);
        NextSprite.spriteName = conf.icon;
        NextAttrName.text = MultilanguageMgr.GetMutiText(conf.nameId);
        NextAddVal.text = "+" + Val.ToString();
    }

    public Dictionary<int, GameObject> MasterItemObjs = new Dictionary<int, GameObject>();
    /// <summary>
    /// Rebuilds the mastery panel from scratch: the selection, the gold and the old item rows are
    /// discarded first, then the bonus totals, the next bonus, the experience bar and one row per
    /// owned fragment are filled in.
    /// </summary>
    public void InitMasterPanel()
    {
        MasterGold = 0;
        MasterItemInfos.Clear();
        ClearMasterItemList();

        SetAbiValue();

        if (CurHero == null)
        {
            return;
        }

        PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(CurHero.gid);
        List<int> valueList = App.Game.ConfigureMgr.Cfg.heroMasterConf.typeConf[conf.masteryType - 1].value;
        List<PBAbilityType> abilityTypeList = App.Game.ConfigureMgr.Cfg.heroMasterConf.typeConf[conf.masteryType - 1].ability;

        // Levels 1..n use entries 0..n-1, so the entry at index masteryLevel is the bonus the next
        // level grants.
        SetAbiAddValue(abilityTypeList[CurHero.masteryLevel], valueList[CurHero.masteryLevel]);
        MasterLv.text = CurHero.masteryLevel.ToString();
        // The exp table is cumulative (exp[k] is the total needed to finish level k), so the span
        // of level L is exp[L] - exp[L-1], or exp[0] at level 0. Example: exp = [100, 250, ...],
        // level 1 and masteryXp 60 give a span of 150, a bar scale of 0.4 and the label "60/150".
        float all;
        if (CurHero.masteryLevel == 0)
        {
            all = App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[CurHero.masteryLevel];
        }
        else
        {
            all = App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[CurHero.masteryLevel] - App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[CurHero.masteryLevel - 1];
        }
        float p = CurHero.masteryXp / all;
        if (MasterXp != null)
            MasterXp.gameObject.transform.localScale = new Vector3(p, 1, 1);
        MasterXpVal.text = CurHero.masteryXp.ToString() + "/" + all.ToString();


        DataSysUser User = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        int nIndex = 0;
        // One row is made per user item whose config type is ITEM_TYPE_GODFRAGMENT. Items without
        // a config are logged and skipped. Rows are keyed by consecutive indexes starting at 0.
        foreach (PBViewItem Item in User.ViewUser.items)
        {
            PBItemConf itemConf = App.Game.ConfigureMgr.GetItemConf(Item.gid);
            if (itemConf == null)
            {
                Debug.Log(Item.gid.ToString() + "conf is null");
            }
            else
            {
                if (itemConf.type == (int)PBItemType.ITEM_TYPE_GODFRAGMENT)
                {
                    GameObject obj = UnityEngine.Object.Instantiate(MasterItem);
                    obj.SetActive(true);
                    obj.transform.parent = Grid.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    obj.GetComponent<VipRewardItem>().InitVipRewardInfo(Item.gid, Item.count, 0, string.Empty);
                    MasterItemObjs.Add(nIndex, obj);
                    nIndex++;
                }
            }
        }
        // The shop shortcut appears only when no fragment row was created.
        if (nIndex > 0)
        {
            GotoShop.SetActive(false);
        }
        else
        {
            GotoShop.SetActive(true);
        }
        // Asks the grid to lay out the new rows and scrolls the parent view back to its start.
        Grid.GetComponent<UIGrid>().repositionNow = true;
        UIScrollView sv = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        sv.ResetPosition();
    }

    /// <summary>
    /// Each glyph slot is initialised for the hero's gid and returns a glyph id, where 0 means the
    /// slot is empty; the ids are collected. Each glyph is then encoded as [gid, affix gid, affix
    /// value, ...] for ComputeGlyph. Example: glyph gid 7 with affixes (101, 5) and (102, 8)
    /// becomes [7, 101, 5, 102, 8]. The info icon shows only when at least one glyph is equipped.
    /// </summary>
    public void ResetGlyphInfo()
    {
        List<long> glyphIds = new List<long>();
        foreach (var glyphItem in this.glyphItems)
        {
            var item = glyphItem.GetComponent<HeroGlyphItem>();
            var glyphId = item.InitHeroGlyphItem(CurHero.gid);
            if (glyphId != 0)
            {
                glyphIds.Add(glyphId);
            }
        }

        var User = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        int[][] glyphInfo = new int[glyphIds.Count][];
        for (int i = 0; i < glyphIds.Count; i++)
        {
            PBViewGlyph glyph = User.GetGlyph(glyphIds[i]);
            List<int> info = new List<int>();
            info.Add(glyph.gid);
            for (int j = 0; j < glyph.affixGids.Count; ++j)
            {
                info.Add(glyph.affixGids[j]);
                info.Add(glyph.affixValues[j]);
            }
            glyphInfo[i] = info.ToArray();
        }
        var val = PowerRankManager.Instance.ComputeGlyph(glyphInfo);
        glyphFightVal.text = val.ToString();
        
        glyphInfoIcon.SetActive(glyphIds.Count > 0);
    }
    
    void OnGoToShop()
    {
        App.Game.GUIFrameMgr.Active((int)GameFrameID.ShopFrame);
    }

    /// <summary>
    /// DestroyImmediate removes the rows at once rather than at the end of the frame, so the rows
    /// InitMasterPanel adds next are the grid's only children.
    /// </summary>
    void ClearMasterItemList()
    {
        if (MasterItemObjs.Count == 0)
        {
            return;
        }
        foreach (GameObject r in MasterItemObjs.Values)
        {
            UnityEngine.Object.DestroyImmediate(r);
        }
        MasterItemObjs.Clear();
    }

    /// <summary>
    /// Restores the main panel; HideGlyphPanel below does exactly the same.
    /// </summary>
    void HideMasterPanel()
    {
        PanelObj.transform.localScale = Vector3.one;
        MasterPanelObj.transform.localScale = Vector3.zero;
        GlyphPanelObj.transform.localScale = Vector3.zero;
    }

    void HideGlyphPanel()
    {
        PanelObj.transform.localScale = Vector3.one;
        MasterPanelObj.transform.localScale = Vector3.zero;
        GlyphPanelObj.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Applies the inverse of the animation scale so the inner content keeps its size. Example: a
    /// size of 0.5 scales innerPanel by 2.
    /// </summary>
    private void OnScaleUpdate(float size)
    {
        innerPanel.transform.localScale = Vector3.one / size;
    }

    public void SetSkillUpgradeEffect(bool Show)
    {
        SkillUpgradeEffect.SetActive(Show);
    }

    /// <summary>
    /// Moves the effect 100 units along x for each skill index above 1, added to its current
    /// position; for example, CurSkillIdx 3 adds 200. Simulate(0) followed by Play restarts every
    /// particle system from the beginning.
    /// </summary>
    public void PlayEffect()
    {
        Vector3 p = effect.transform.position;
        effect.transform.position = new Vector3(p.x + (HeroInformationFrame.CurSkillIdx-1) * 100, p.y, p.z);
        for (int i = 0; i < particleSystem.Length; ++i)
        {
            particleSystem[i].Simulate(0);
            particleSystem[i].Play();
        }
    }

    public void OnClose()
    {
        heroCameraController.ResetCamera();
        DestroyModel();
    }

    /// <summary>
    /// All three toggles are cleared first so that only the chosen one ends up true. A value
    /// outside 0-2 leaves none selected but is still stored in currentTab.
    /// </summary>
    void SetActiveTab(int Tab)
    {
        AttrTab.GetComponent<UIToggle>().value = false;
        SkillTab.GetComponent<UIToggle>().value = false;
        GroupTab.GetComponent<UIToggle>().value = false;

        currentTab = Tab;
        if (Tab == 0)
        {
            AttrTab.GetComponent<UIToggle>().value = true;
        }
        else if (Tab == 1)
        {
            SkillTab.GetComponent<UIToggle>().value = true;
        }
        else if (Tab == 2)
        {
            GroupTab.GetComponent<UIToggle>().value = true;
        }
    }

    void DestroyModel()
    {
        DestroyHeroModel();
        DestroyTargetModel();
    }

    /// <summary>
    /// heroGo is reset so that later null checks (PlayAnimation, ResetHeroState, ShowSkillEffect)
    /// see that there is no model.
    /// </summary>
    void DestroyHeroModel()
    {
        if (heroMaker != null)
        {
            heroMaker.Clear();
        }
        heroGo = null;
    }

    void DestroyTargetModel()
    {
        if (targetMaker != null)
        {
           targetMaker.Clear();
        }
        targetGo = null;
    }

    void ShowChooseHero(int Flag)
    {
    }


    /// <summary>
    /// Stores the hero, starts the asynchronous model load, and fills the header: name with grade
    /// colour, level, mastery level, stars, description, XP bar, type icon and the
    /// equipment-upgrade marker.
    /// </summary>
    void SetHeroModel(PBViewHero Hero)
    {
        CurHero = Hero;
        DestroyHeroModel();

        PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
        heroMaker = new CharMaker(conf, true, false, OnLoadHeroModel);
        heroMaker.Make();
        Name.text = UIUtils.GetHeroNameWithGrade(MultilanguageMgr.GetMutiText(conf.nameId), Hero.upgrade);
        Name.color = UIUtils.GetTextColorByHeroGrade(Hero.upgrade);
        // The stored level is 0-based, so 1 is added for display.
        Lv.text = "Lv" + (Hero.level + 1).ToString();
        Lv.color = Color.white;
        InfoMasterLv.text = Hero.masteryLevel.ToString();
		RichIconView richIconView = IconView.GetComponent<RichIconView>();
		if (richIconView == null) {
			richIconView = IconView.AddComponent<RichIconView>();
		}
		richIconView.SetStarCount(conf.quality + 1);

        Desc.text = MultilanguageMgr.GetMutiText(conf.descId);

         
        PBHeroLevelConf currentLvConf = App.Game.ConfigureMgr.GetHeroLevelConf(Hero.level);
        PBHeroLevelConf previousLvConf = App.Game.ConfigureMgr.GetHeroLevelConf(Hero.level - 1);

        // The XP span is the difference between this level's and the previous level's xp,
        // multiplied by the hero's expFactor; when there is no configuration for the previous
        // level, this level's xp is used alone. Example: 300 and 200 with expFactor 1.5 give 150,
        // so an xp of 75 shows "75/150" and a half bar.
        float upgradeTo = previousLvConf == null ? currentLvConf.xp * conf.expFactor : (currentLvConf.xp - previousLvConf.xp) * conf.expFactor;

        XpLabel.text = Hero.xp.ToString() + "/" + upgradeTo.ToString();

        float xpPercentage = Hero.xp / upgradeTo;

        // The bar is capped at full even when xp exceeds the span.
        if (xpPercentage > 1f)
        {
            xpPercentage = 1f;
        }
        Xp.transform.localScale = new Vector3(xpPercentage, 1f, 1f);

        HeroTypeIcon.spriteName = UIUtils.GetHeroNewTypeIcon(conf.type);

        // The marker shows when at least one of the five equipped pieces is below the hero's level
        // (see CanUpgradeEquip).
        if (CanUpgradeEquip(Hero,Hero.weaponId) || CanUpgradeEquip(Hero,Hero.clothId) || CanUpgradeEquip(Hero,Hero.armetId) || CanUpgradeEquip(Hero,Hero.decorationLeftId) || CanUpgradeEquip(Hero,Hero.decorationRightId))
        {
            AllEquipUp.SetActive(true);
        }
        else
        {
            AllEquipUp.SetActive(false);
        }
        
        Star.spriteName = UIUtils.GetStarSpriteByHeroStar(Hero.star);
    }

	private void RefreshIndicators()
	{
		UpdateSkillIndicator();
		RefreshSoldierIndicator();
	}

    /// <summary>
    /// Ids of 0 or less mean an empty slot, and an id missing from the user's equipment also yields
    /// false. Otherwise returns true only when the equipment level is strictly below the hero
    /// level: at hero level 10, equipment level 9 is upgradable and level 10 is not.
    /// </summary>
    bool CanUpgradeEquip(PBViewHero hero,long equipId)
    {
        if (equipId <= 0)
        {
            return false;
        }

        DataSysUser User = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        PBViewEquip Equip = User.ViewUser.equips.Find(e => e.id == equipId);
        if (Equip == null)
        {
            return false;
        }

        return Equip.level < hero.level;
    }

    void RefreshSoldierIndicator()
    {
        this.baseType.SoldierIndicator.SetActive(GameLogicUtil.IsHeroSoldierUpgradable(CurHero));
    }

	/// <summary>
	/// Adds soldierUpgradeGold for every level from fromLevel to toLevel inclusive. Levels without
	/// a config add 0, and fromLevel &gt; toLevel yields 0. Example: levels 2..4 costing 100, 150
	/// and 200 sum to 450.
	/// </summary>
	int SumSoldierUpgradeCost(int fromLevel, int toLevel)
	{
	    var costSum = 0;
	    for (var i = fromLevel; i <= toLevel; i++)
	    {
	        var lvConf = App.Game.ConfigureMgr.GetHeroLevelConf(i);
	        if (lvConf != null)
	        {
	            costSum += lvConf.soldierUpgradeGold;
	        }
	    }
        return costSum;
	}

	/// <summary>
	/// A null argument means a refresh after a local step: the pending baseline is kept. A non-null
	/// hero first flushes the previous hero's pending upgrades, then starts a new baseline at the
	/// given hero's current soldier level.
	/// </summary>
	void RefreshSoldierUI(PBViewHero hero)
	{
		if (hero == null)
		{
			hero = this.soldierUpgradeHero;
		}
		else {
		    this.SendSoldierUpgradeMessageIfNeeded();
		    this.soldierHeroPreupgradeLevel = hero.soldierLevel;
		    this.soldierUpgradeHero = hero;
		}
        RefreshSoldierIndicator();

        // A null config result becomes an empty list. ToList makes a private copy, so the Remove
        // calls below do not touch the config data.
        var items = (SyveRix.HeroLeadSoldierConfigs.Instance.GetItems(hero.gid, hero.upgrade) ?? new SyveRix.HeroLeadSoldierConfigs.Item[0]).ToList();

		// The price shown is that of the next step, taken from the level config at the current
		// soldierLevel. It turns red when the user's gold is below it and is blank when there is
		// no config.
		var lvConf = App.Game.ConfigureMgr.GetHeroLevelConf(hero.soldierLevel);
		Logger.LogCyan("Level configuration of Level " + hero.level);

		DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		baseType.SoldierPriceValueLabel.text = (lvConf == null) ? string.Empty : lvConf.soldierUpgradeGold.ToString();
		baseType.SoldierPriceValueLabel.color = lvConf != null && dataSysUser.ViewUser.gold < lvConf.soldierUpgradeGold ? Color.red : Color.white;

		UILabel[][] labelsArray = {
			this.baseType.Soldier0AttributeNameLabels, this.baseType.Soldier1AttributeNameLabels
		};
		UILabel[][] valueLabelsArray = {
			this.baseType.Solider0AttributeValueLabels, this.baseType.Soldier1AttributeValueLabels
		};
		// The first five value labels of a column show these ability types in this order; any
		// label after the fifth shows the soldier's attackRange.
		var abilityTypes = new []
		{
			PBAbilityType.FINAL_ABILITY_HP,
			PBAbilityType.FINAL_ABILITY_ATTACK,
			PBAbilityType.FINAL_ABILITY_SPEED,
			PBAbilityType.FINAL_ABILITY_ARMOR,
			PBAbilityType.FINAL_ABILITY_MAGIC_RESIST
		};
		var heroConf = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
		Logger.LogCyan("Hero type: " + hero.gid + ", upgrade: " + hero.upgrade + ", show follow: " + string.Join(", ", heroConf.showFollow));
		baseType.SoldierLevelLabel.text = "LV. " + (hero.soldierLevel + 1);
	    var emptyArmyData = GameLogicUtil.GetEmptyArmyInfoWithAllTechSegments();
		// The number of columns shown is the smaller of the two label sets and the hero's
		// showFollow count.
		for (var heroCategoryIndex = 0; heroCategoryIndex < Math.Min(labelsArray.GetLength(0), heroConf.showFollow.Count); heroCategoryIndex++)
		{
			var soldierType = heroConf.showFollow[heroCategoryIndex];
			var soldierLbeConf = App.Game.ConfigureMgr.GetWarriorConf(soldierType);
			var lbeHeroInfo = items.Find(e => e.soldierType == soldierType);
			this.baseType.SoldierNameLabels[heroCategoryIndex].text = MultilanguageMgr.GetMutiText(soldierLbeConf.nameId);
			this.baseType.SoldierDescriptionLabels[heroCategoryIndex].text = MultilanguageMgr.GetMutiText(soldierLbeConf.descId);
			this.baseType.SoldierAvatars[heroCategoryIndex].spriteName = soldierLbeConf.icon;
			if (lbeHeroInfo != null)
			{
				this.baseType.SoldierOpenLevelPrompts[heroCategoryIndex].SetActive(false);
				this.baseType.SoldierAttributeGroups[heroCategoryIndex].SetActive(true);
				// A warrior of this soldier type at the hero's soldier level is combined with an
				// empty army info, only to read its computed abilities.
				var warriorInfo = WarriorInfo.Create(soldierType, hero.soldierLevel, 0, 0, 0);
				var singleArmyData = ArmyHelper.CreateSingle(warriorInfo, emptyArmyData);
			    var abilitiesList = singleArmyData.Abilities.ToList();
				List<Ability> addAbilities = new List<Ability>();
				var range = 0f;
				for (var j = 0; j < valueLabelsArray[heroCategoryIndex].Length; j++)
				{
					if (j < abilityTypes.Length) {
					    var currentValue = abilitiesList.Find((e) => {
					        return (int)e.type == (int)abilityTypes[j];
					    }).value;
						valueLabelsArray[heroCategoryIndex][j].text = currentValue.ToString();
						// Check for ability upgrades
						if (this.previousSoldierAbilities[heroCategoryIndex] != null) {
							var previousWarriorSameTypeAbility = this.previousSoldierAbilities[heroCategoryIndex]
							.Find((e) => {
								return (int)e.type == (int)abilityTypes[j];
							});
                            if (previousWarriorSameTypeAbility != null && currentValue > previousWarriorSameTypeAbility.value)
                            {
							  addAbilities.Add(new Ability((AbilityType)(int)abilityTypes[j], currentValue - previousWarriorSameTypeAbility.value));
							}
						}
					}
                    else
                    {
						range = soldierLbeConf.attackRange;
						valueLabelsArray[heroCategoryIndex][j].text = range.ToString();
						// Check for ability upgrades
						if (this.previousSoldierAbilities[heroCategoryIndex] != null) {
							var previousWarriorSameTypeAbility = this.previousSoldierAbilities[heroCategoryIndex]
							.Find((e) => {
								return e.type == AbilityType.ATTACK;
							});
	                        if (previousWarriorSameTypeAbility != null && range > previousWarriorSameTypeAbility.value)
	                        {
							    addAbilities.Add(new Ability(AbilityType.ATTACK, range - previousWarriorSameTypeAbility.value));
							}
						}
					}
				}
				// The current abilities are saved for the next comparison. Example: HP 100 last
				// time and 120 now adds an HP +20 gain label.
				this.previousSoldierAbilities[heroCategoryIndex] = new List<Ability>(abilitiesList);
				if (addAbilities.Count > 0) {
					if (this.previousHero == null || this.previousHero.gid == this.CurHero.gid) {
						this.AnimateUpgradeLabel(this.baseType.SoldierUpgradeObjs[heroCategoryIndex], addAbilities);
					}
				}

				Logger.LogCyan("preAbilitie(s) #" + heroCategoryIndex + ": " + string.Join(", ", this.previousSoldierAbilities[heroCategoryIndex]
					.Select(e => e.type.ToString() + ": " + e.value).ToArray()));

				Logger.LogCyan("Addon(s) #" + heroCategoryIndex + ": " + string.Join(", ", addAbilities
					.Select(e => e.type.ToString() + ": " + e.value).ToArray()));
                // A matched config item is removed so it cannot be matched again.
                items.Remove(lbeHeroInfo);
			} else {
				// A column without a config item shows the open-level prompt, and its baseline is
				// cleared so the next refresh does not compute gains for it.
				this.previousSoldierAbilities[heroCategoryIndex] = null;
				this.baseType.SoldierOpenLevelPrompts[heroCategoryIndex].SetActive(true);
				this.baseType.SoldierAttributeGroups[heroCategoryIndex].SetActive(false);
			}	
		}
		this.previousHero = this.CurHero;
	}

	/// <summary>
	/// Animates the soldier upgrade labels.
	/// </summary>
	/// <param name="animationLabelObj">Animation label object.</param>
	/// <param name="abilities">Abilities that is to be displayed.</param>
	void AnimateUpgradeLabel(GameObject animationLabelObj, List<Ability> abilities)
	{
		Logger.LogYellow("Animating " + abilities.Count + " abilitie(s).");
		for (var i = 0; i < abilities.Count; i++) {
		    // Each gain gets its own clone of the template under the template's parent. The
		    // clone's tweens are delayed by 0.2 s per index, so three gains start at 0, 0.2 and
		    // 0.4 s.
		    var newUpgradeLabelObj = NGUITools.AddChild(animationLabelObj.transform.parent.gameObject, animationLabelObj);
		    newUpgradeLabelObj.SetActive(true);
		    newUpgradeLabelObj.GetComponents<UITweener>().ToList().ForEach(e => e.delay = 0.2f * i);
            var abiConf = App.Game.ConfigureMgr.GetAttributeConf(abilities[i].type);
            var content = MultilanguageMgr.GetMutiText(abiConf.nameId) + " +" + abilities[i].value;
            newUpgradeLabelObj.GetComponent<UILabel>().text = content;

            // Every clone destroys itself once more than 3 s have passed since it was created.
            var startTime = Time.time;
            newUpgradeLabelObj.AddComponent<CustomUpdater>().UpdateProc = (obj) =>
            {
                if (Time.time - startTime > 3f) {
                    UnityEngine.Object.Destroy(obj);
				}
            };
         }
	}

	public void  OnSoldierUpgrade()
	{
		// Prevent flooding Flash Messages
		if (lastSoldierUpgradeButtonPressTime == 0 || Time.time - lastSoldierUpgradeButtonPressTime >= MinSoldierUpgradeButtonPressDuration) {
		    // In order, the step is refused when the hero has no soldier config (toast), when
		    // soldierLevel has already reached the hero level (toast), or when gold is below the
		    // price of the next step (shop prompt).
		    lastSoldierUpgradeButtonPressTime = Time.time;
			var items = SyveRix.HeroLeadSoldierConfigs.Instance.GetItems(CurHero.gid, CurHero.upgrade);
			if (items == null || items.Length == 0)
			{
				UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1366"));
				return;
			}
			if (CurHero.soldierLevel >= CurHero.level)
			{
	            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1362"));
				return;
			}
		    var dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
			var lvConf = App.Game.ConfigureMgr.GetHeroLevelConf(CurHero.soldierLevel);
			if (dataSysUser.ViewUser.gold < lvConf.soldierUpgradeGold)
			{  
				ShopFrame.Instance.DealInsufficientGold();
				return;
			}
			// Only the local level changes here. The server hears about it through
			// SendSoldierUpgradeMessageIfNeeded, which runs when the tab or hero changes, when
			// another tab is shown, or when the object is destroyed.
			this.soldierUpgradeHero.soldierLevel += 1;
			RefreshSoldierUI(null);
			App.SoundMgr.Play(AudioResources.produce4, false);
		}
	}

	/// <summary>
	/// A value of 0 means no step has been accepted yet, so the first press always passes the
	/// throttle.
	/// </summary>
	float lastSoldierUpgradeButtonPressTime = 0;

	/// <summary>
	/// Sends the number of levels gained since the baseline. Nothing is sent when no hero is
	/// tracked or nothing was gained. The response callback moves the baseline up to the current
	/// level so that the same levels are not counted again, and refreshes HeroInformationFrame with
	/// the server copy of the hero when the hero list frame is active.
	/// </summary>
	void SendSoldierUpgradeMessageIfNeeded()
	{
		if (this.soldierUpgradeHero != null)
		{
			Logger.LogYellow(
				"[SendSoldierUpgradeMessageIfNeeded] CurHero.soldierLevel: " + this.soldierUpgradeHero.soldierLevel +
				", soldierHeroPreupgradeLevel: " + this.soldierHeroPreupgradeLevel);
		}
		if (this.soldierUpgradeHero != null && this.soldierHeroPreupgradeLevel < this.soldierUpgradeHero.soldierLevel)
		{
			Http_HeroManagemnet_Sender.SendPBHeroSoldierUpgradeMessage(
				this.soldierUpgradeHero.id, this.soldierUpgradeHero.soldierLevel - this.soldierHeroPreupgradeLevel, 
				(req, resp) =>
				{
					this.soldierHeroPreupgradeLevel = this.soldierUpgradeHero.soldierLevel;
					if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroListFrame))
					{
						DataSysWarrior ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
						HeroInformationFrame.Hero = ds.GetHero(this.CurHero.id);
						HeroInformationFrame.Instance.Refresh();
					}
				});
		}
    }

    /// <summary>
    /// Index 0 to 4 select the Hp, Atk, Def, Fq and Mk tween pairs; any other value falls back to
    /// Mk. Both labels show Str: the first starts at once, the second 0.3 s later.
    /// </summary>
    public void PlayMasterAttTween(int index, string Str)
    {
        TweenPosition masterTweenP;
        TweenPosition masterTweenAlpha;

        switch (index)
        {
            case 0:
                masterTweenP = HpAttTweens[0];
                masterTweenAlpha = HpAttTweens[1];
                break;
            case 1:
                masterTweenP = AtkAttTweens[0];
                masterTweenAlpha = AtkAttTweens[1];
                break;
            case 2:
                masterTweenP = DefAttTweens[0];
                masterTweenAlpha = DefAttTweens[1];
                break;
            case 3:
                masterTweenP = FqAttTweens[0];
                masterTweenAlpha = FqAttTweens[1];
                break;
            case 4:
                masterTweenP = MkAttTweens[0];
                masterTweenAlpha = MkAttTweens[1];
                break;
            default:
                masterTweenP = MkAttTweens[0];
                masterTweenAlpha = MkAttTweens[1];
                break;
        }
        masterTweenP.gameObject.SetActive(true);
        masterTweenP.gameObject.GetComponent<UILabel>().text = Str;
        masterTweenP.ResetToBeginning();
        masterTweenP.PlayForward();

        masterTweenAlpha.gameObject.SetActive(true);
        masterTweenAlpha.gameObject.GetComponent<UILabel>().text = Str;
        masterTweenAlpha.delay = 0.3f;
        masterTweenAlpha.ResetToBeginning();
        masterTweenAlpha.PlayForward();
    }

    /// <summary>
    /// Does nothing for an empty slot or when the level did not rise. Index 0 to 4 pick the slot
    /// tween pair in GetEquipId's order, and other values fall back to the weapon pair.
    /// </summary>
    public void PlayAttTween(int index, long equipId, int startLevel, int toLevel)
    {
        if (equipId <= 0 || startLevel >= toLevel)
        {
            return;
        }

        TweenPosition tweenP;
        TweenPosition tweenAlpha;

        switch (index)
        {
            case 0:
                tweenP = WeaponAttTweens[0];
                tweenAlpha = WeaponAttTweens[1];
                break;
            case 1:
                tweenP = ClothAttTweens[0];
                tweenAlpha = ClothAttTweens[1];
                break;
            case 2:
                tweenP = ArmetAttTweens[0];
                tweenAlpha = ArmetAttTweens[1];
                break;
            case 3:
                tweenP = DecorationLeftAttTweens[0];
                tweenAlpha = DecorationLeftAttTweens[1];
                break;
            case 4:
                tweenP = DecorationRightAttTweens[0];
                tweenAlpha = DecorationRightAttTweens[1];
                break;
            default:
                tweenP = WeaponAttTweens[0];
                tweenAlpha = WeaponAttTweens[1];
                break;
        }
        // pollevel is the number of levels gained. Each attribute line shows its growth multiplied
        // by this number.
        int pollevel = toLevel - startLevel;

        DataSysUser User = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        PBViewEquip Equip = User.ViewUser.equips.Find(e => e.id == equipId);
        PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(Equip.gid);

        int i = 0;
        foreach (PBEquipAttributeConf attrConf in conf.attrList)
        {
            string str = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(attrConf.attrType).nameId);
            str += " +";
            // Percentage-type attributes are divided by 100 and suffixed with "%". Example: a
            // growth of 25 over 4 levels shows "+100", or "+1%" for a percentage type.
            str += DataSysUser.IsAbilityTypePercentageShow(attrConf.attrType) ? ((attrConf.attrGrowth * pollevel / 100d).ToString() + "%") : ((attrConf.attrGrowth * pollevel).ToString());

            // Only the first two attributes of the equipment are displayed; any further ones are
            // counted but not shown.
            if (i == 0)
            {
                tweenP.gameObject.SetActive(true);
                tweenP.gameObject.GetComponent<UILabel>().text = str;
                tweenP.ResetToBeginning();
                tweenP.PlayForward();
            }
            else if (i == 1)
            {

                tweenAlpha.gameObject.SetActive(true);
                tweenAlpha.gameObject.GetComponent<UILabel>().text = str;
                tweenAlpha.delay = 0.3f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }
            i++;
        }
    }

    /// <summary>
    /// The values are copied into HeroAttrDetailFrame.Instance before the frame is activated, so
    /// they are in place when it opens.
    /// </summary>
    void ShowHeroInfoDetailAttr(PBViewHero Hero)
    {
        PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
        Ability[] abi = null;
        Warrior curHero = null;
        DataSysWarrior ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

        curHero = GameLogicUtil.CreateWarrior(Hero);
        abi = curHero.Abilities;

        HeroAttrDetailFrame.Instance.Star = Hero.star;
        HeroAttrDetailFrame.Instance.HeroGid = Hero.gid;
        HeroAttrDetailFrame.Instance.Abi = abi;
        HeroAttrDetailFrame.Instance.AtkRange = warriorConf.attackRange;
        HeroAttrDetailFrame.Instance.Shoot = curHero.Shoot;
        HeroAttrDetailFrame.Instance.Miss = curHero.Miss;
        HeroAttrDetailFrame.Instance.Critical = curHero.Critical;
        HeroAttrDetailFrame.Instance.Tenacity = curHero.Tenacity;
        HeroAttrDetailFrame.Instance.HeroDesc = MultilanguageMgr.GetMutiText(warriorConf.descId);

        App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroAttrDetailFrame);
    }

    /// <summary>
    /// Carried hero ids with no matching hero in the user view are skipped, so the resulting array
    /// can be shorter than CarryedHeros.
    /// </summary>
    void CreateAllLBEHeroInfos()
    {
        List<PBViewHero> heroList = new List<PBViewHero>();
        DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        DataSysWarrior ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

        foreach (long heroId in ds.CarryedHeros)
        {
            PBViewHero hero = dsUser.ViewUser.heroes.Find((e) =>
            {
                return e.id == heroId;
            });

            if (hero != null)
            {
                heroList.Add(hero);
            }
        }

        LBEHeros = GameLogicUtil.CreateWarriors(heroList.ToArray());
    }

    /// <summary>
    /// Returns the first warrior whose Type equals the hero's gid, or null when there is none.
    /// </summary>
    Warrior GetLBEHero(PBViewHero Hero)
    {
        Warrior Hero1 = null;
        for (int i = 0; i < LBEHeros.Length; i++)
        {
            if (LBEHeros[i].Type == Hero.gid)
            {
                Hero1 = LBEHeros[i];
                break;
            }
        }
        return Hero1;
    }

    /// <summary>
    /// If several entries match, the last one wins. The float value is truncated, so 12.7 becomes
    /// 12, and 0 is returned when there is no match.
    /// </summary>
    int GetValue(AbilityType Type, Ability[] Abi)
    {
        float r = 0;
        for (int i = 0; i < Abi.Length; i++)
        {
            if (Type == Abi[i].type)
            {
                r = Abi[i].value;
            }
        }
        return (int)r;
    }

    /// <summary>
    /// Collects the Type of every warrior whose Id differs from the argument.
    /// </summary>
    int[] GetFriends(int CurHeroId)
    {
        List<int> Ret = new List<int>();
        foreach (var v in LBEHeros)
        {
            if (v.Id == CurHeroId)
            {
                continue;
            }
            Ret.Add(v.Type);
        }
        return Ret.ToArray();
    }
    
    /// <summary>
    /// Fills the attribute tab: battle power, the five stats, attack range, the soul progress, the
    /// advance and improve button effects, and the upgrade text. Pending soldier upgrades are
    /// flushed at the end.
    /// </summary>
    void SetHeroAttr(PBViewHero Hero)
    {
        HeroInfo.SetActive(true);
        currentTab = 0;
        ResetHeroState();
        PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
        DataSysWarrior ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        
        Warrior curHero = null;
        curHero = GameLogicUtil.CreateWarrior(Hero);

		var dataSysWarrior = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
		var dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        var ralroRexWarriorInfo = GameLogicUtil.GetEmptyArmyInfoWithAllTechSegments();
		var heroInfo = GameLogicUtil.CreateHeroInfo(Hero, -1, -1);
		// Battle power is computed from an army info that holds only this hero's group at its
		// soldier level.
		PlaybackUtils.AddHeroGroup(ralroRexWarriorInfo, heroInfo, Hero.soldierLevel, true);
	    BattlePower.text = ((int)PowerRankManager.Instance.Compute(ralroRexWarriorInfo)).ToString();
        
        Ability[] abi = curHero.Abilities;
        Hp.text = GetValue(AbilityType.HP, abi).ToString();
        Atk.text = GetValue(AbilityType.ATTACK, abi).ToString();
        Def.text = GetValue(AbilityType.PHYSICAL_ARMOR, abi).ToString();
        Fq.text = GetValue(AbilityType.ACTIONSPEED, abi).ToString();
        Mk.text = GetValue(AbilityType.MAGIC_ARMOR, abi).ToString();
        AtkDistance.text = warriorConf.attackRange.ToString();

        PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
        DataSysWarrior dsWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        int SoulId = conf.sfId;

        // A missing soul entry counts as 0. Example: 30 owned and 50 needed show "30/50" and a 0.6
        // bar, and NotEnoughSoul becomes true.
        float curSoul = 0;
        if (dsWarrior.GetSoul(SoulId) != null)
        {
            curSoul = dsWarrior.GetSoul(SoulId).count;
        }
        float needSoul = conf.GetSfUpCount(Hero.star);

        // When the required count is 0, the soul label, the bar and NotEnoughSoul are all left
        // unchanged.
        if (needSoul != 0)
        {
            SoulLabel.text = curSoul.ToString() + "/" + needSoul.ToString();

            float pp = curSoul / needSoul;
            if (pp > 1)
                pp = 1;
            Soul.transform.localScale = new Vector3(pp, 1, 1);
            if (curSoul < needSoul)
            {
                NotEnoughSoul = true;
            }
            else
            {
                NotEnoughSoul = false;
            }
        }

        bool CanAdv = GameLogicUtil.CanHeroAdv(CurHero);
        if (CanAdv)
        {
            AdvBtnEffect.SetActive(true);
        }
        else
        {
            AdvBtnEffect.SetActive(false);
        }

        if (!NotEnoughSoul)
        {
            ImpBtnEffect.SetActive(true);
        }
        else
        {
            ImpBtnEffect.SetActive(false);
        }
        // From 6 stars upward, the improve effect is turned off and the bar is shown full with a
        // fixed text, overriding the soul values set above.
        if (Hero.star >= 6)
        {
            ImpBtnEffect.SetActive(false);
            Soul.transform.localScale = Vector3.one;
            SoulLabel.text = MultilanguageMgr.GetMutiText("text_1419");
        }

        // Past the HeroTianZuXing rank there is no next grade, so a fixed text replaces the
        // formatted next-grade name.
        if (CurHero.upgrade + 1 > (int)PBHeroRank.HeroTianZuXing)
        {
            UpgradeDesc.text = MultilanguageMgr.GetMutiText("text_1473");
        }
        else
        {
            UpgradeDesc.text = string.Format(MultilanguageMgr.GetMutiText("text_1398"), UIUtils.GetUpgradeName(CurHero.upgrade + 1));
        }

		SendSoldierUpgradeMessageIfNeeded();
    }

    void Update()
    {
        // Runs the hero upgrade guide once. The guide is started only while its flag is set, the
        // frame was opened from the hero list, that list is the top frame, tab 0 is showing and
        // the hero can advance; the flag is then cleared so it does not fire again.
        if (App.Game.NewbieGuideMgr.HeroUpgradeNewbieguide && HeroInformationFrame.OpenFromHeroList)
        {
            GUIFrame topFrame = App.Game.GUIFrameMgr.GetTopMostModelFrame();
            if (topFrame.ID == (int)GameFrameID.HeroListFrame && HeroInformationFrame.CurTab == 0 && GameLogicUtil.CanHeroAdv(CurHero))
            {
                App.Game.NewbieGuideMgr.SetNewbieGuideGameState(100, 0, App.Game.GameStateMgr.ActiveState.ID);
                App.Game.NewbieGuideMgr.SetNewbieGuideGameState(100, 1, App.Game.GameStateMgr.ActiveState.ID);
                App.Game.NewbieGuideMgr.SetNewbieGuideGameState(100, 2, App.Game.GameStateMgr.ActiveState.ID);
                App.Game.NewbieGuideMgr.SetNewbieGuideGameState(100, 3, App.Game.GameStateMgr.ActiveState.ID);
                App.Game.NewbieGuideMgr.ActiveGuides(100);
                App.Game.NewbieGuideMgr.HeroUpgradeNewbieguide = false;
            }
        }
    }

    public void OnHeroMaster()
    {
        // Input is ignored while the experience animation still has pending steps.
        if (!MaterProgressDone)
        {
            return;
        }

        if (MasterGold == 0)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1450"));
            return;
        }

        DataSysUser User = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        if (User.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.masteryLevel)
        {
            // The required level is stored 0-based and shown plus one.
            string str = MultilanguageMgr.GetMutiText("text_1407").Replace("{0}", (App.Game.ConfigureMgr.Cfg.globalConf.masteryLevel + 1).ToString());
            UICommon.ShowToast(str);
            return;
        }

        int totalGold = MasterGold;
        if (!ShopFrame.Instance.HasEnoughGold(totalGold))
        {
            ShopFrame.Instance.DealInsufficientGold();
        }
        else if (TempMasteryLv > CurHero.level)
        {
            string str = MultilanguageMgr.GetMutiText("text_1476");
            UICommon.ShowCommonDlg(str, (confirm) =>
                {
                    if (confirm)
                    {
                        DoMaster();
                    }
                }, true);
        }
        else
        {
            DoMaster();
        }
    }

    /// <summary>
    /// The mastery level is recorded before the request so that the response can tell whether a
    /// level was gained. On success the hero is re-read, the panel is rebuilt (which also clears
    /// the selection) and the gold label is reset.
    /// </summary>
    void DoMaster()
    {
        DataSysWarrior ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        CurHero = ds.GetHero(CurHero.id);
        int LastHeroLv = CurHero.masteryLevel;
        HttpItemSender.SendPBMasterItemUseMessage(CurHero.id, (req, msg) =>
        {
            if (msg != null)
            {
                PBUseMasteryItemMessage Temp = msg.useMasteryItem;
                if (Temp.commonResponse.success)
                {
                    DataSysWarrior dsWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                    CurHero = dsWarrior.GetHero(CurHero.id);
                    HeroInformationFrame.Hero = CurHero;
                    InitMasterPanel();
                    LabMasterGold.text = "0";
                    // The bonus tweens play only when the mastery level actually rose.
                    if (CurHero.masteryLevel > LastHeroLv)
                    {
                        PlayMasterAttTween(1, MasterHp.text);
                        PlayMasterAttTween(2, MasterAtk.text);
                        PlayMasterAttTween(3, MasterFq.text);
                        PlayMasterAttTween(4, MasterDef.text);
                        PlayMasterAttTween(5, MasterMk.text);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Heroes are ordered by level, then upgrade, then star, then gid. OnLeftHero and OnRightHero
    /// step through this order.
    /// </summary>
    List<PBViewHero> GetSortedHeroList()
    {
        DataSysWarrior ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        Dictionary<long, PBViewHero> heroDic = ds.GetHeroDic();
        List<PBViewHero> heroList = heroDic.Values.ToList();
        heroList.Sort(new CompareChain<PBViewHero>(true)
            .Add<int>(data => data.level, false)
            .Add<int>(data => data.upgrade, false)
            .Add<int>(data => data.star, false)
            .Add<int>(data => data.gid, false));
        return heroList;
    }

    /// <summary>
    /// Selects the previous hero in the sorted list, wrapping from the first to the last: at index
    /// 0 of 5 it picks index 4. Heroes are matched by gid, and when none matches, index 0 is used.
    /// </summary>
    void OnLeftHero()
    {
        List<PBViewHero> heroList = GetSortedHeroList();
        int index = 0;
        for (int i = 0; i < heroList.Count; i++)
        {
            if (CurHero.gid == heroList[i].gid)
            {
                index = i > 0 ? i - 1 : heroList.Count - 1;
                break;
            }
        }
        HeroInformationFrame.Hero = heroList[index];
        HeroInformationFrame.HeroID = heroList[index].id;
        HeroInformationFrame.Instance.Refresh();
    }

    /// <summary>
    /// Selects the next hero in the sorted list, wrapping from the last entry back to 0.
    /// </summary>
    void OnRightHero()
    {
        List<PBViewHero> heroList = GetSortedHeroList();
        int index = 0;
        for (int i = 0; i < heroList.Count; i++)
        {
            if (CurHero.gid == heroList[i].gid)
            {
                index = i < heroList.Count - 1 ? i + 1 : 0;
                break;
            }
        }
        HeroInformationFrame.Hero = heroList[index];
        HeroInformationFrame.HeroID = heroList[index].id;
        HeroInformationFrame.Instance.Refresh();
    }

    /// <summary>
    /// The checks run in order: level first (the required level is shown plus one), then
    /// GameLogicUtil.CanHeroAdv.
    /// </summary>
    void HeroAdv(PBViewHero Hero)
    {
        PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
        if (Hero.level < conf.GetEvolveLevel(Hero.upgrade))
        {
                UICommon.ShowMessageBox(String.Format(MultilanguageMgr.GetMutiText("hero_evolve_need_hero_level"), conf.GetEvolveLevel(Hero.upgrade) + 1));
                return;
        }

        if (!GameLogicUtil.CanHeroAdv(Hero))
        {
            UICommon.ShowMessageBox(String.Format(MultilanguageMgr.GetMutiText("text_1398"), UIUtils.GetUpgradeName(Hero.upgrade + 1)));
            return;
        }

        int totalGid = conf.evolveConfId;
        // The gold cost comes from the hero's evolve config at its current upgrade. A cost of 0
        // sends the request at once; otherwise the player must confirm, and gold is checked again
        // inside the confirmation.
        int totalGold = App.Game.ConfigureMgr.Cfg.newWarriorConf.evolveConfs[totalGid].costGold[Hero.upgrade];
        if (totalGold == 0)
        {
            HeroEvolveConformFrame.HeroID = Hero.id;
            Http_HeroManagemnet_Sender.SendHeroEvolveRequest(Hero.gid, Hero.upgrade + 1);
        }
        else
        {
            string str = string.Format(MultilanguageMgr.GetMutiText("text_1359"), totalGold);
            UICommon.ShowCommonDlg(str, (confirm) =>
                {
                    if (confirm)
                    {
                        if (!ShopFrame.Instance.HasEnoughGold(totalGold))
                        {
                            ShopFrame.Instance.DealInsufficientGold();
                            return;
                        }

                        HeroEvolveConformFrame.HeroID = Hero.id;
                        Http_HeroManagemnet_Sender.SendHeroEvolveRequest(Hero.gid, Hero.upgrade + 1);
                    }
                }, true);
        }
        
    }

    /// <summary>
    /// Improvement stops at 6 stars and needs enough soul, as last computed by SetHeroAttr. The
    /// gold cost is indexed by the current star. On a successful response the break-out frame opens
    /// and the information frame refreshes.
    /// </summary>
    void HeroImprove(PBViewHero Hero)
    {
        if (Hero.star >= 6)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1419"));
            return;
        }

        PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);

        if (NotEnoughSoul)
        {
            UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_416"));
            return;
        }

        int totalGid = conf.powerGoldId;   
        int totalGold = App.Game.ConfigureMgr.Cfg.newWarriorConf.powerGoldList[totalGid].powerGold[Hero.star];        
        string str = string.Format(MultilanguageMgr.GetMutiText("text_1363"), totalGold);
        UICommon.ShowCommonDlg(str, (confirm) =>
            {
                if (confirm)
                {
                    if (!LittleEmpire2.GameLogic.UI.ShopFrame.Instance.HasEnoughGold(totalGold))
                    {
                        ShopFrame.Instance.DealInsufficientGold();
                        return;
                    }
                    Http_HeroManagemnet_Sender.SendHeroImproveRequest(Hero.id, (req, msg) =>
                    {
                        if (msg != null)
                        {
                            PBHeroBreakOutMessage Temp = msg.heroBreakOut;
                            if (Temp.commonResponse.success)
                            {
                                HeroBreakOutFrame.HeroID = Hero.id;
                                App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroBreakOutFrame);
                                DataSysWarrior ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                                HeroInformationFrame.Hero = ds.GetHero(CurHero.id);
                                HeroInformationFrame.Instance.Refresh();
                            }
                        }
                    });
                }
            }, true);
    }

    /// <summary>
    /// skillinfo is a flat list of triples: the first element is a skill gid and the third is its
    /// unlock grade, while the second is not read here. Example: [a, x, 2, b, y, 4] looked up with
    /// b returns 4. Returns 0 when the gid is absent.
    /// </summary>
    int GetSkillUnlockGrade(int HeroGid, int SkillGid)
    {
        int Ret = 0;
        PBHeroSkillConf skillConf = App.Game.ConfigureMgr.GetHeroSkillConf(HeroGid);
        for (int m = 0; m < skillConf.skillinfo.Count; m += 3)
        {
            if (SkillGid == skillConf.skillinfo[m])
            {
                Ret = skillConf.skillinfo[m + 2];
                break;
            }
        }

        return Ret;
    }


    /// <summary>
    /// All four hit markers are hidden, then the selected slot's marker is shown, its skill preview
    /// is started and the upgrade section is filled. Any index other than 1-4 only hides the
    /// markers.
    /// </summary>
    void UpdateSkill(int Index)
    {
        Hit1.gameObject.SetActive(false);
        Hit2.gameObject.SetActive(false);
        Hit3.gameObject.SetActive(false);
        Hit4.gameObject.SetActive(false);

        int SkillPoint = CurHero.skillPoint;
        DataSysUser ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        int currentGold = ds.ViewUser.gold;
        switch (Index)
        {
            case 1:
                ShowSkill1();
                Hit1.gameObject.SetActive(true);
                PBSkillConf data = App.Game.ConfigureMgr.GetSkillConf(CurHero.skill1Gid);

                if (data == null)
                {
                    Debug.LogError(CurHero.skill1Gid);
                }

                Icon1.spriteName = data.icon;


                InitiateSkillUI(data, CurHero.skill1Level, SkillPoint, currentGold, CurHero.skill1Gid);

                break;
            case 2:
                ShowSkill2();
                Hit2.gameObject.SetActive(true);
                PBSkillConf skill2Conf = App.Game.ConfigureMgr.GetSkillConf(CurHero.skill2Gid);

                Icon2.spriteName = skill2Conf.icon;

                InitiateSkillUI(skill2Conf, CurHero.skill2Level, SkillPoint, currentGold, CurHero.skill2Gid);
                break;
            case 3:
                ShowSkill3();
                Hit3.gameObject.SetActive(true);
                PBSkillConf skill3Conf = App.Game.ConfigureMgr.GetSkillConf(CurHero.skill3Gid);

                Icon3.spriteName = skill3Conf.icon;

                InitiateSkillUI(skill3Conf, CurHero.skill3Level, SkillPoint, currentGold, CurHero.skill3Gid);
                break;
            case 4:
                ShowSkill4();
                Hit4.gameObject.SetActive(true);
                PBSkillConf skill4Conf = App.Game.ConfigureMgr.GetSkillConf(CurHero.skill4Gid);

                Icon4.spriteName = skill4Conf.icon;
                InitiateSkillUI(skill4Conf, CurHero.skill4Level, SkillPoint, currentGold, CurHero.skill4Gid);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns -1 for any index outside 0-4, including the artifact index 5.
    /// </summary>
    long GetEquipId(PBViewHero Hero, int Index)
    {
        long id = -1;
        switch (Index)
        {
            case 0:
                id = Hero.weaponId;
                break;
            case 1:
                id = Hero.clothId;
                break;
            case 2:
                id = Hero.armetId;
                break;
            case 3:
                id = Hero.decorationLeftId;
                break;
            case 4:
                id = Hero.decorationRightId;
                break;
        }
        return id;
    }

    /// <summary>
    /// Slots 0-4 show equipment and slot 5 shows the artifact. When viewMulServerPvpHeros is set,
    /// the lookups use DataSysBattleList's cross data instead of the local data systems.
    /// </summary>
    public void UpdateEquip(PBViewHero Hero)
    {
        for (int i = 0; i < 6; ++i)
        {
            DataSysItem ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
            long equipId = GetEquipId(Hero, i);

            var User = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            if (i != 5)
            {
                HeroEquipItem equipItem = HeroEquips[i].GetComponent<HeroEquipItem>();
                equipItem.HeroGid = Hero.gid;
                if (equipItem != null)
                {
                    PBViewEquip Equip = ds.GetEquip(equipId);
                    if (HeroListFrame.viewMulServerPvpHeros)
                    {
                        Equip = DataSysBattleList.GetCrossEquip(equipId);
                    }
                    if (Equip != null)
                    {
                        int state = UIUtils.GetEquipState(Equip);
                        equipItem.InitHeroEquipItem(Equip.gid, Equip.level, state, equipId);
                    }
                    else
                    {
                        // A missing piece of equipment shows the slot as empty, with gid and level
                        // both -1.
                        equipItem.InitHeroEquipItem(-1, -1, 0);
                    }
                }
            }
            else
            {
                HeroEquipItem equipItem = HeroEquips[i].GetComponent<HeroEquipItem>();
                equipItem.HeroGid = Hero.gid;
                if (equipItem != null)
                {
                    int artifactGid = Hero.artifactGid;
                    if (artifactGid > 0)
                    {
                        // An artifact that is set but not found is still shown, at level 0.
                        int level = 0;
                        PBViewUserArtifactSkill Equip = User.GetViewArtifactSkill(artifactGid);
                        if (HeroListFrame.viewMulServerPvpHeros)
                        {
                            Equip = DataSysBattleList.GetCrossArt(artifactGid);
                        }
                        if (Equip != null)
                        {
                            level = Equip.level;
                        }
                        equipItem.InitHeroEquipItem(artifactGid, level, 0);
                    }
                    else
                    {
                        equipItem.InitHeroEquipItem(-1, -1, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The indicator shows only when the hero has unspent skill points, and stays hidden when no
    /// hero is set.
    /// </summary>
    void UpdateSkillIndicator()
    {
        SkillIndicator.SetActive(false);
        if (CurHero == null)
            return;
        if (CurHero.skillPoint > 0)
        {
            SkillIndicator.SetActive(true);
        }
    }

    /// <summary>
    /// A skillLevel of -1 means locked. Levels are 0-based, so the label shows skillLevel + 1 and
    /// the next level shows skillLevel + 2.
    /// </summary>
    void InitiateSkillUI(PBSkillConf conf, int skillLevel, int skillPoint, int availableGold, int skillGid)
    {
        if (conf == null)
            return;
        SetSkillUpgradeEffect(true);
        LvSkill.text = "Lv" + (skillLevel + 1);
        LvNextSkill.text = "Lv" + (skillLevel + 2);
        NameSkill.text = MultilanguageMgr.GetMutiText(conf.nameId);

        PBSkillLevelCost cost = App.Game.ConfigureMgr.GetSkillLevelCostConf(conf.costId);

        if (skillLevel != -1)
        {
            DescSkill.text = conf.GetDescriptionExt(skillLevel);
            NeedLv.gameObject.SetActive(false);
            UpgradeGroup.SetActive(true);

            // Costs are indexed by the current level. Either shortfall turns its label red and
            // hides the upgrade effect. Example: at level 2 with costItemCount[2] = 5 and 3
            // points, the label reads "3/5" in red.
            Gold.text = cost.costGold[skillLevel].ToString();
            SkillFrag.text = skillPoint + "/" + cost.costItemCount[skillLevel];

            if (skillPoint < cost.costItemCount[skillLevel])
            {
                SkillFrag.color = Color.red;
                SetSkillUpgradeEffect(false);
            }
            else
            {
                SkillFrag.color = Color.white;
            }

            if (availableGold < cost.costGold[skillLevel])
            {
                Gold.color = Color.red;
                SetSkillUpgradeEffect(false);
            }
            else
            {
                Gold.color = Color.white;
            }
        }
        else
        {
            LvSkill.text = "Lv1";
            LvNextSkill.text = "Lv2";
            DescSkill.text = conf.GetDescriptionExt(0);

            string str = MultilanguageMgr.GetMutiText("text_363");              
            // For a locked skill, the unlock grade from the hero's skill config is shifted by one
            // before GetClrTextByGrade receives it.
            int SkillUnlockGrade = GetSkillUnlockGrade(CurHero.gid, skillGid) + 1;

            str = str.Replace("{0}", GetClrTextByGrade(SkillUnlockGrade));
            NeedLv.gameObject.SetActive(true);
            NeedLv.text = str;
            UpgradeGroup.SetActive(false);
        }
    }

    /// <summary>
    /// Maps a grade to one of three localized texts by rank band. A grade outside the three bands
    /// passes an empty key.
    /// </summary>
    string GetClrTextByGrade(int grade)
    {
        string str = string.Empty;
        if (grade >= (int)PBHeroRank.HeroJingYingXing && grade <= (int)PBHeroRank.HeroChuanQiXing)
        {
            str = "text_1102";
        }
        else if (grade >= (int)PBHeroRank.HeroShenQiXing && grade <= (int)PBHeroRank.HeroBanShenXing)
        {
            str = "text_1103";
        }
        else if (grade >= (int)PBHeroRank.HeroZhanShenXing)
        {
            str = "text_1104";
        }
        return MultilanguageMgr.GetMutiText(str);
    }

    /// <summary>
    /// Switches to the skill tab. Each slot with a gid above 0 shows its icon, dimmed to 0.3 grey
    /// while the skill is still locked (-1); slots without a skill are hidden.
    /// </summary>
    void SetHeroSkill(PBViewHero Hero)
    {
		HeroInfo.SetActive(false);
        if (null != playEffect)
        {
            Destroy(playEffect);
            playEffect = null;
            ShowShadow();
        }
        currentTab = 1;
        if (Hero.skill1Gid > 0)
        {
            Skill1.SetActive(true);
            PBSkillConf data = App.Game.ConfigureMgr.GetSkillConf(Hero.skill1Gid);
            Icon1.spriteName = data.icon;
            if (Hero.skill1Level == -1)
            {
                Icon1.color = new Color(0.3f, 0.3f, 0.3f);
            }
            else
            {
                Icon1.color = Color.white;
            }
        }
        else
        {
            Skill1.SetActive(false);
        }

        if (Hero.skill2Gid > 0)
        {
            Skill2.SetActive(true);
            PBSkillConf data = App.Game.ConfigureMgr.GetSkillConf(Hero.skill2Gid);
            Icon2.spriteName = data.icon;
            if (Hero.skill2Level == -1)
            {
                Icon2.color = new Color(0.3f, 0.3f, 0.3f);
            }
            else
            {
                Icon2.color = Color.white;
            }
        }
        else
        {
            Skill2.SetActive(false);
        }

        if (Hero.skill3Gid > 0)
        {
            Skill3.SetActive(true);
            PBSkillConf data = App.Game.ConfigureMgr.GetSkillConf(Hero.skill3Gid);
            Icon3.spriteName = data.icon;
            if (Hero.skill3Level == -1)
            {
                Icon3.color = new Color(0.3f, 0.3f, 0.3f);
            }
            else
            {
                Icon3.color = Color.white;
            }
        }
        else
        {
            Skill3.SetActive(false);
        }

        if (Hero.skill4Gid > 0)
        {
            Skill4.SetActive(true);
            PBSkillConf data = App.Game.ConfigureMgr.GetSkillConf(Hero.skill4Gid);
            Icon4.spriteName = data.icon;
            if (Hero.skill4Level == -1)
            {
                Icon4.color = new Color(0.3f, 0.3f, 0.3f);
            }
            else
            {
                Icon4.color = Color.white;
            }
        }
        else
        {
            Skill4.SetActive(false);
        }

		SendSoldierUpgradeMessageIfNeeded();
    }

	/// <summary>
	/// The previous hero's pending upgrades are flushed before the baseline is reset. The flush
	/// inside RefreshSoldierUI then finds no difference and sends nothing.
	/// </summary>
	void SetHeroFollow(PBViewHero hero)
	{
		HeroInfo.SetActive(true);
        if (null != playEffect)
        {
            Destroy(playEffect);
            playEffect = null;
            ShowShadow();
        }
        this.SendSoldierUpgradeMessageIfNeeded();
        currentTab = 2;
		ResetHeroState();
        this.soldierUpgradeHero = hero;
        this.soldierHeroPreupgradeLevel = hero.soldierLevel;
        this.RefreshSoldierUI(hero);
	}

    /// <summary>
    /// Ignored when the frame is inactive or the load failed. The model and its skinned meshes go
    /// to the HeroInfoChar layer, are scaled by 1.5 and are kept hidden until ShowSkill activates
    /// them.
    /// </summary>
    void OnLoadTargetModel(GameObject go, bool hasNormalMap)
    {
        Logger.Log("load target model");
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (go == null)
        {
            return;
        }

        targetGo = go;
        go.transform.parent = TargetRoot.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.layer = LayerMask.NameToLayer("HeroInfoChar");
        SkinnedMeshRenderer[] smr = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer meshRenderer in smr)
        {
            if (null != meshRenderer)
            {
                meshRenderer.gameObject.layer = LayerMask.NameToLayer("HeroInfoChar");
            }
        }
        var orgScale = go.transform.localScale;
        Vector3 newScale = orgScale * 1.5f;
        go.transform.localScale = newScale;
        Shadow.transform.localScale = new Vector3(10, 1, 10);
        go.SetActive(false);

        go.AddComponent<HitEffectPlayer>();
        var warrior = go.AddComponent<LittleEmpire2.SkillPlayer.WarriorComp>();

        warrior.gid = targetGid;
        warrior.conf = App.Game.ConfigureMgr.GetWarriorConf(targetGid);
    }

    /// <summary>
    /// Ignored when the frame is inactive or the load failed. Scale is 1.5 times uiSize, so a
    /// uiSize of 0.8 gives 1.2. The shadow is the config size times 4, and the root is turned to
    /// uiDirection - 105 degrees, so 195 gives 90.
    /// </summary>
    void OnLoadHeroModel(GameObject go, bool hasNormalMap)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (go == null)
        {
            return;
        }
        heroGo = go;

        go.transform.parent = HeroRoot.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
        go.layer = LayerMask.NameToLayer("HeroInfoChar");
        LittleEmpire2.SkillPlayer.WarriorComp wc = go.AddComponent<LittleEmpire2.SkillPlayer.WarriorComp>();
        go.AddComponent<HitEffectPlayer>();
        wc.gid = targetGid;
        wc.conf = App.Game.ConfigureMgr.GetWarriorConf(targetGid);

        SkinnedMeshRenderer[] smr = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer meshRenderer in smr)
        {
            meshRenderer.gameObject.layer = LayerMask.NameToLayer("HeroInfoChar");
        }

        PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(CurHero.gid);

        float startScale = 1.5f;
        Vector3 newScale = Vector3.one * startScale;
        newScale *= warriorConf.uiSize;

        go.transform.localScale = newScale;

        Shadow.transform.localScale = new Vector3(warriorConf.shadowX * 4, 1, warriorConf.shadowY * 4);

        HeroRoot.transform.rotation = Quaternion.Euler(0, (warriorConf.uiDirection - 105), 0);
        LogicObjFactory.SuitWarriorEffect(go, warriorConf.effectDetailList);

        // A hero whose unlocked third skill has this exact id is enlarged by another 30 percent.
        if (CurHero != null && CurHero.skill3Gid == 40000223
            && CurHero.skill3Level != -1)
        {
            go.transform.localScale *= 1.3f;
        }

        heroCameraController.UpdateSetting(hasNormalMap);
    }

    /// <summary>
    /// The model turns about the up axis opposite to the horizontal drag.
    /// </summary>
    void Drag(Vector2 delta)
    {
        HeroRoot.transform.Rotate(Vector3.up, -delta.x);
    }

    void PlayAnimation(string Anim)
    {
        if (null != heroGo)
        {
            Animator anim = heroGo.GetComponent<Animator>();
            // Nothing happens unless the animator is in its idle state, so a running action is not
            // interrupted.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                return;
            }
            anim.SetTrigger("idle");
            GameLogicUtil.PlayHeroSound(CurHero.gid, -1, true);
            // The "play" action also spawns the hero's configured play effect at the root; the
            // attached Deleter component is left to handle its lifetime.
            if (Anim.Equals("play"))
            {
                PBWarriorItemConf heroConf = App.Game.ConfigureMgr.GetWarriorConf(CurHero.gid);
                if (heroConf != null)
                {
                    PBWarriorItemConf heroEffect = App.Game.ConfigureMgr.GetWarriorConf(heroConf.gid);
                    if (!string.IsNullOrEmpty(heroEffect.playEffect))
                    {
                        playEffect = Instantiate(App.ResourceMgr.LoadRes(heroEffect.playEffect)) as GameObject;
                        playEffect.transform.position = HeroRoot.transform.position;
                        playEffect.AddComponent<Deleter>();
                    }
                }
            }
        }
    }

    void ShowShadow()
    {
        Shadow.SetActive(true);
    }

    /// <summary>
    /// Returns the hero to idle, destroys its start effects, hides the target and resets the
    /// camera.
    /// </summary>
    void ResetHeroState()
    {
        if (null != heroGo)
        {
            heroGo.GetComponent<Animator>().SetTrigger("idle");
            LittleEmpire2.SkillPlayer.StartEffectPlayer[] sep = heroGo.GetComponents<LittleEmpire2.SkillPlayer.StartEffectPlayer>();
            if (sep != null)
            {
                foreach (LittleEmpire2.SkillPlayer.StartEffectPlayer s in sep)
                {
                    s.DestoryEffect();
                }
            }
        }
        if (targetGo != null)
        {
            targetGo.SetActive(false);
        }
        heroCameraController.ResetCamera();
    }

    /// <summary>
    /// The ShowSkill1-4 methods only forward a slot whose skill gid is above 0.
    /// </summary>
    public void ShowSkill1()
    {
        if (CurHero.skill1Gid > 0)
        {
            ShowSkill(CurHero.skill1Gid);
        }
    }

    public void ShowSkill2()
    {
        if (CurHero.skill2Gid > 0)
        {
            ShowSkill(CurHero.skill2Gid);
        }
    }

    public void ShowSkill3()
    {
        if (CurHero.skill3Gid > 0)
        {
            ShowSkill(CurHero.skill3Gid);
        }
    }

    public void ShowSkill4()
    {
        if (CurHero.skill4Gid > 0)
        {
            ShowSkill(CurHero.skill4Gid);
        }
    }

    /// <summary>
    /// Plays only on the skill tab once the target has loaded. Before the camera has moved, the
    /// target is shown, the transfer starts after 0.1 s, and the skill plays after 2 s as a
    /// fallback; once the camera has moved, the skill plays at once.
    /// </summary>
    void ShowSkill(int skillId)
    {
        if (currentTab != 1)
        {
            return;
        }

        if (null == targetGo)
        {
            return;
        }

        currentSkillId = skillId;
        if (!heroCameraController.Transfered)
        {
            targetGo.SetActive(true);
            Invoke("StartTransferInvoke", 0.1f);
            Invoke("ShowSkillWithoutTransDelay", 2f);
        }
        else
        {
            ShowSkillWithoutTrans(true);
        }
    }

    // Show skill effect when camera transition is done or timeout.
    void ShowSkillWithoutTransDelay()
    {
        ShowSkillWithoutTrans(true);
    }

    void StartTransferInvoke()
    {
        heroCameraController.StartTransfer();
    }

    /// <summary>
    /// The whole list is scanned; a duplicate gid does not change the result.
    /// </summary>
    public bool HasMaterItem(int Gid)
    {
        bool Ret = false;
        foreach (MasterItemInfo Item in MasterItemInfos)
        {
            if (Item.Gid == Gid)
            {
                Ret = true;
            }
        }
        return Ret;
    }

    /// <summary>
    /// Adds a new entry with count 1 or increments an existing one, then recomputes the preview. If
    /// UpdateMaterItem refuses, the count is rolled back; a new entry then stays in the list with
    /// count 0.
    /// </summary>
    public bool AddMasterItem(int Gid)
    {
        bool Ret = true;
        if (!HasMaterItem(Gid))
        {
            MasterItemInfo Item = new MasterItemInfo();
            Item.Gid = Gid;
            Item.Count = 1;
            MasterItemInfos.Add(Item);
            Ret = UpdateMaterItem();
            if (!Ret)
            {
                Item.Count = 0;
            }
        }
        else
        {
            foreach (MasterItemInfo Item1 in MasterItemInfos)
            {
                if (Item1.Gid == Gid)
                {
                    Item1.Count += 1;
                    Ret = UpdateMaterItem();
                    if (!Ret)
                    {
                        Item1.Count -= 1;
                    }
                    break;
                }
            }
        }
        return Ret;
    }

    /// <summary>
    /// Decrements the matching entry and rolls the change back if UpdateMaterItem refuses. A gid
    /// not in the list changes nothing and returns true.
    /// </summary>
    public bool SubMasterItem(int Gid)
    {
        bool Ret = true;
        foreach (MasterItemInfo Item in MasterItemInfos)
        {
            if (Item.Gid == Gid)
            {
                Item.Count -= 1;

                Ret = UpdateMaterItem();
                if (!Ret)
                {
                    Item.Count += 1;
                }
                break;
            }
        }
        return Ret;
    }

    /// <summary>
    /// Converts the hero's mastery into cumulative experience. Example: exp[0] = 100, level 1 and
    /// masteryXp 40 give 140.
    /// </summary>
    public int GetCurTotalExp()
    {
        int CurExp = 0;
        if (CurHero.masteryLevel == 0)
        {
            CurExp = CurHero.masteryXp;
        }
        else
        {
            CurExp = App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[CurHero.masteryLevel - 1];
            CurExp += CurHero.masteryXp;
        }
        return CurExp;
    }

    /// <summary>
    /// TempMasteryLv is the level the preview would reach. DeltaExp is the amount animated so far,
    /// and TotalAddExp is the target amount. MaterProgressDone is false while animation steps are
    /// still pending.
    /// </summary>
    public int TempMasteryLv = 0;
    private int DeltaExp;
    private int TotalAddExp;
    private bool MaterProgressDone = true;
    public void UpdateMaterItemProgress()
    {
        // Clamping also covers a target that shrank after items were removed, which makes the
        // animation jump straight down to it.
        if (DeltaExp >= TotalAddExp)
        {
            DeltaExp = TotalAddExp;
        }

        int CurTotalExp = GetCurTotalExp() + DeltaExp;
        int CurTempLvExp;
        GetLvAndCurExpByTotalExp(CurTotalExp, out TempMasteryLv, out CurTempLvExp);

        float all;
        if (TempMasteryLv == 0)
        {
            all = App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[TempMasteryLv];
        }
        else
        {
            all = App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[TempMasteryLv] - App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[TempMasteryLv - 1];
        }
        float p = CurTempLvExp / all;
        MasterXp.gameObject.transform.localScale = new Vector3(p, 1, 1);
        MasterXpVal.text = CurTempLvExp.ToString() + "/" + all.ToString();

        // The displayed gold cost equals the experience being added, one gold per point.
        LabMasterGold.text = DeltaExp.ToString();
        DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (User.ViewUser.gold < DeltaExp)
        {
            LabMasterGold.color = Color.red;
        }
        else
        {
            LabMasterGold.color = Color.white;
        }
        MasterGold = DeltaExp;
        MasterLv.text = TempMasteryLv.ToString();

        // Each step adds 50 and schedules the next call 0.04 s later. Example: with a target of
        // 120, successive calls show 0, 50 and 100, then the amount clamps to 120 and the
        // animation finishes.
        if (DeltaExp < TotalAddExp)
        {
            DeltaExp += 50;

            Invoke("UpdateMaterItemProgress", 0.04f);
            MaterProgressDone = false;
        }
        else
        {
            MaterProgressDone = true;
        }
    }

    /// <summary>
    /// Sums the experience of all selected items, multiplied by their counts, caps the total, and
    /// either refuses with a toast (returning false so the caller undoes the change) or starts the
    /// progress animation.
    /// </summary>
    public bool UpdateMaterItem()
    {
        TotalAddExp = 0;
        foreach (MasterItemInfo Item in MasterItemInfos)
        {
            PBItemConf conf = App.Game.ConfigureMgr.GetItemConf(Item.Gid);
            TotalAddExp += conf.exp * Item.Count;
        }

        int CurTotalExp = GetCurTotalExp() + TotalAddExp;

        // If the sum would pass exp[CurHero.level + 1], the target is cut so that the total lands
        // one point below that table entry.
        if (CurTotalExp > App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[CurHero.level + 1])
        {
            CurTotalExp = App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[CurHero.level + 1];
            TotalAddExp = CurTotalExp - GetCurTotalExp() - 1;
        }

        int CurTempLvExp;
        GetLvAndCurExpByTotalExp(CurTotalExp, out TempMasteryLv, out CurTempLvExp);
        float all;
        if (TempMasteryLv == 0)
        {
            all = App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[TempMasteryLv];
        }
        else
        {
            all = App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[TempMasteryLv] - App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[TempMasteryLv - 1];
        }

        // Refused when the hero's level is below the required heroLevel entry for the preview
        // level minus one, and the current mastery level has already reached the hero level.
        if (CurHero.level < App.Game.ConfigureMgr.Cfg.heroMasterConf.heroLevel[TempMasteryLv] - 1 && CurHero.masteryLevel >= CurHero.level)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1379"));
            return false;
        }
        else
        {
            UpdateMaterItemProgress();
        }

        return true;
    }

    /// <summary>
    /// Scans the first 150 entries of the cumulative table for the first one greater than the
    /// total. Example: with exp = [100, 250, 450], a total of 300 gives level 2 with 50 into it,
    /// and a total of 100 gives level 1 with 0. If no entry qualifies, the result is level 0 with
    /// 0.
    /// </summary>
    void GetLvAndCurExpByTotalExp(int TotalExp, out int Lv, out int CurExp)
    {
        int Temp = 0;
        int CurTempExp = 0;
        Lv = 0;
        CurExp = 0;
        for (int i = 0; i < 150; i++)
        {
            Temp = App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[i];
            if (Temp > TotalExp)
            {
                Lv = i;
                CurExp = CurTempExp;
                if (i > 0)
                {
                    CurTempExp = TotalExp - App.Game.ConfigureMgr.Cfg.heroMasterConf.exp[i - 1];
                }
                else
                {
                    CurTempExp = TotalExp;
                }
                break;
            }
        }
        CurExp = CurTempExp;
    }

    /// <summary>
    /// The pending 2-second fallback is cancelled first. Forcing destroys the current start effects
    /// and clears the target's idle trigger. Without forcing, the call returns while a SkillPlayer
    /// is still running.
    /// </summary>
    void ShowSkillWithoutTrans(bool forceSwitch = false)
    {
        CancelInvoke("ShowSkillWithoutTransDelay");

        if (forceSwitch)
        {
            LittleEmpire2.SkillPlayer.StartEffectPlayer[] sep = heroGo.GetComponents<LittleEmpire2.SkillPlayer.StartEffectPlayer>();
            foreach (LittleEmpire2.SkillPlayer.StartEffectPlayer s in sep)
            {
                s.DestoryEffect();
            }

            targetGo.GetComponent<Animator>().ResetTrigger("idle");
        }
        else if(heroGo)
        {
            SkillPlayer player = heroGo.GetComponent<SkillPlayer>();
            if (player && !player.Finished)
            {
                return;
            }
        }

        ShowSkillEffect();
    }

    /// <summary>
    /// Requires a chosen skill, a finished camera transfer and a loaded hero model.
    /// </summary>
    void ShowSkillEffect()
    {
        if (currentSkillId != -1
        && heroCameraController.Transfered
        && heroGo != null)
        {
            PBSkillConf skillConf = App.Game.ConfigureMgr.GetSkillConf(currentSkillId);

            // The trigger type is parsed by name from the config enum, ignoring case. Passive-buff
            // skills have nothing to play.
            SpellConfig.TriggerType triggerType = (SpellConfig.TriggerType)Enum.Parse(typeof(SpellConfig.TriggerType), skillConf.triggerTypeEnum.ToString(), true);

            if (triggerType == SpellConfig.TriggerType.TRIGGERTYPE_PassiveBuff)
            {
                return;
            }

            // The root turns back to 90 degrees over 1 s. The existing SkillPlayer is reused if
            // present, and one StartEffectPlayer is added per effect detail.
            iTween.RotateTo(HeroRoot, new Vector3(0.0f, 90.0f, 0.0f), 1.0f);
            SkillPlayer combatSkillPlayer = heroGo.GetComponent<SkillPlayer>();
            if (combatSkillPlayer == null)
            {
                combatSkillPlayer = heroGo.AddComponent<SkillPlayer>();
            }
            combatSkillPlayer.StartSkill(skillConf, targetGo, false);

            foreach (PBSkillEffectDetailConf bd in skillConf.effectDetailList)
            {
                LittleEmpire2.SkillPlayer.StartEffectPlayer sep = heroGo.AddComponent<LittleEmpire2.SkillPlayer.StartEffectPlayer>();
                sep.Execute(bd);
            }
        }
    }

    /// <summary>
    /// Copies references from the XData component when it exists and mirrors its enabled state. The
    /// camera controller and GUIShowAnim are looked up on the XData objects' own GameObjects and
    /// added there when missing. Without XData, the fields keep their own values and baseType stays
    /// unset.
    /// </summary>
    void Awake()
    {
        XDataHeroInformationFrameWapper xData = this.GetComponent<XDataHeroInformationFrameWapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;

            this.baseType = xData;
            this.Desc = xData.Desc;
            this.Name = xData.Name;
            this.Lv = xData.Lv;
            this.IconView = xData.IconView;

            this.AttrTab = xData.AttrTab;
            this.SkillTab = xData.SkillTab;
            this.GroupTab = xData.GroupTab;
            this.Shadow = xData.Shadow;

            this.BattlePower = xData.BattlePower;
            this.Hp = xData.Hp;
            this.Atk = xData.Atk;
            this.Fq = xData.Fq;
            this.Def = xData.Def;
            this.Mk = xData.Mk;
            this.AtkDistance = xData.AtkDistance;

            this.SoulLabel = xData.SoulLabel;
            this.Xp = xData.Xp;
            this.XpLabel = xData.XpLabel;

            this.Soul = xData.Soul;

            this.HeroEquips = xData.HeroEquips;
			if (xData.heroCameraController != null) {
				this.heroCameraController = xData.heroCameraController.gameObject.GetComponent<HeroCameraController>();
				if (this.heroCameraController == null) {
					this.heroCameraController = xData.heroCameraController.gameObject.AddComponent<HeroCameraController>();
				}
			}

            this.Skill1 = xData.Skill1;
            this.Icon1 = xData.Icon1;
            this.Hit1 = xData.Hit1;

            this.Skill2 = xData.Skill2;
            this.Icon2 = xData.Icon2;
            this.Hit2 = xData.Hit2;

            this.Skill3 = xData.Skill3;
            this.Icon3 = xData.Icon3;
            this.Hit3 = xData.Hit3;

            this.Skill4 = xData.Skill4;
            this.Icon4 = xData.Icon4;
            this.Hit4 = xData.Hit4;

            this.LvSkill = xData.LvSkill;
            this.LvNextSkill = xData.LvNextSkill;
            this.NameSkill = xData.NameSkill;
            this.DescSkill = xData.DescSkill;
            this.NextDescSkill = xData.NextDescSkill;
            this.BtnUpgradeSkill = xData.BtnUpgradeSkill;
            this.Gold = xData.Gold;
            this.SkillFrag = xData.SkillFrag;
            this.NeedLv = xData.NeedLv;

            this.UpgradeGroup = xData.UpgradeGroup;

            this.HeroRoot = xData.HeroRoot;
			this.TargetRoot = xData.TargetRoot;
            this.effect = xData.effect;
            this.innerPanel = xData.innerPanel;
			if (xData.guiShowAnim != null) {
				this.guiShowAnim = xData.guiShowAnim.gameObject.GetComponent<GUIShowAnim>();
				if (this.guiShowAnim == null) {
					this.guiShowAnim = xData.guiShowAnim.gameObject.AddComponent<GUIShowAnim>();
				}
			}

            this.HeroTypeIcon = xData.HeroTypeIcon;
            this.SkillUpgradeEffect = xData.SkillUpgradeEffect;

            this.WeaponAttTweens = xData.WeaponAttTweens;
            this.ClothAttTweens = xData.ClothAttTweens;
            this.ArmetAttTweens = xData.ArmetAttTweens;
            this.DecorationLeftAttTweens = xData.DecorationLeftAttTweens;
            this.DecorationRightAttTweens = xData.DecorationRightAttTweens;

            this.AllEquipUp = xData.AllEquipUp;

            this.PanelObj = xData.PanelObj;
            this.MasterPanelObj = xData.MasterPanelObj;
            this.GlyphPanelObj = xData.GlyphPanelObj;

            this.MasterHp = xData.MasterHp;
            this.MasterAtk = xData.MasterAtk;
            this.MasterFq = xData.MasterFq;
            this.MasterDef = xData.MasterDef;
            this.MasterMk = xData.MasterMk;
            this.MasterLv = xData.MasterLv;
            this.MasterXp = xData.MasterXp;

            this.Grid = xData.Grid;
            this.MasterItem = xData.MasterItem;

            this.MasterXpVal = xData.MasterXpVal;

            this.LabMasterGold = xData.LabMasterGold;
            this.InfoMasterLv = xData.InfoMasterLv;

            this.glyphItems = xData.glyphItems;
            this.glyphFightVal = xData.glyphFightVal;
            this.glyphInfoIcon = xData.glyphInfoIcon;

            this.NextAddVal = xData.NextAddVal;
            this.NextSprite = xData.NextSprite;
            this.NextAttrName = xData.NextAttrName;

            this.Star = xData.Star;

            this.UpgradeDesc = xData.UpgradeDesc;

            this.AdvBtnEffect = xData.AdvBtnEffect;
            this.ImpBtnEffect = xData.ImpBtnEffect;

            this.SkillIndicator = xData.SkillIndicator;
            this.GotoShop = xData.GotoShop;

            this.AtkAttTweens = xData.AtkAttTweens;
            this.DefAttTweens = xData.DefAttTweens;
            this.HpAttTweens = xData.HpAttTweens;
            this.FqAttTweens = xData.FqAttTweens;
            this.MkAttTweens = xData.MkAttTweens;

            this.HeroInfo = xData.HeroInfo;
        }
    }
}
