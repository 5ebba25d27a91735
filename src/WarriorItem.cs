/*
 * Drives one NGUI slot that shows a soldier type, an own hero or a friend's hero for battle, and
 * lets the player pick it by click or drag. One of three Init methods fills the view and sets the
 * identity fields (ID, GID, FriendId and the hero flags). RefreshNum later recolours hero slots as
 * carried counts change. OnClick and OnDrag read those fields to write the shared
 * DataSysCharacter.CurrentActiveCharacterGID. Greying, the dead mask and the HP and energy bars
 * depend on Battle3DState.CurrentBattleType, with crusade and abyss battles reading stored
 * per-hero state, and Awake runs CopyField first so the view references can come from an
 * XDataWarriorItem on the same object.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using view;
using LBE;
using LittleEmpire2;
using LBE.Data;

public class WarriorItem : MonoBehaviour {
	/// <summary>
	/// View references assigned in the inspector; CopyField overwrites them when an
	/// XDataWarriorItem sits on the same GameObject.
	/// </summary>
	public GameObject BackGround;
	public GameObject BackTex;
	public GameObject WarriorIcon;
	public UISprite IconDecoration;
	public GameObject NameLabel;
	public GameObject NumberLabel;
	/// <summary>
	/// Template object that AddStar clones once per quality star under StarParent.
	/// </summary>
	public GameObject Star;
	public GameObject StarParent;
	public GameObject DeadMask;
	public ProgressBarView hpProgress;
	public ProgressBarView energyProgress;

    public GameObject FriendMark;

    /// <summary>
    /// A single sprite whose name comes from the hero's star value, separate from the cloned
    /// quality stars.
    /// </summary>
    public UISprite StarSprite;

    #region item
    //英雄标记
    bool isHero;
    
    //英雄ID
    long ID;

    //兵种gid
    int GID;

    //是否可被选中
    bool soldierSelected;

    /// <summary>
    /// Set only by InitFriendHero; it makes selection and ownership checks use FriendId instead of
    /// ID.
    /// </summary>
    bool isFriendHero;

    /// <summary>
    /// User id of the friend who owns the hero, used as the first half of SelectCharacterIDs for
    /// friend slots.
    /// </summary>
    long FriendId;
    #endregion

    #region Fubenhero
    /// <summary>
    /// Read by OnClick and OnDrag to decide whether a dead crusade slot also shows the text_1105
    /// toast; InitFriendHero resets it to false.
    /// </summary>
    bool IsFriendHeroUsedTimeFull;
    #endregion
    
    private void Start() {

    }

    // Update is called once per frame
    void Update() {
    }

	/// <summary>
	/// Resets only the identity fields, so OnClick's empty check then ignores the slot; sprites,
	/// masks, stars and IsFriendHeroUsedTimeFull keep their previous state.
	/// </summary>
	public void ClearItem()
	{
		ID = 0;
		GID = 0;
        FriendId = 0;
        isFriendHero = false;
        isHero = false;
	}

    /// <summary>
    /// Shows a plain soldier type: no friend mark, no dead mask, no bars, quality-1 frame and
    /// background, and no stars.
    /// </summary>
    public void InitWarriorID(int gid)
    {
        // FriendMark is optional, so every Init method null-checks it before toggling it.
        if (null != FriendMark)
            FriendMark.SetActive(false);
        isHero = false;
		GID = gid;
        isFriendHero = false;

        DeadMask.SetActive(false);
        hpProgress.gameObject.SetActive(false);
        energyProgress.gameObject.SetActive(false);

        // The icon comes from the warrior config looked up by type id, the same lookup the hero
        // Init methods use.
        config.PBWarriorItemConf itemConf = App.Game.ConfigureMgr.GetWarriorConf(GID);
        
        UISprite sprite = WarriorIcon.GetComponent<UISprite>();
        sprite.spriteName = itemConf.icon;

		//英雄类型
		BackGround.GetComponent<UISprite>().spriteName = UIUtils.GetSpriteNameByQuality(1);
        //大小
		BackTex.GetComponent<UISprite>().spriteName = UIUtils.GetBackgroundNameByQuality(1);
        //光圈
        IconDecoration.spriteName = "null";
        // Soldier slots show no quality stars, so any stars left from an earlier hero are removed.
        ClearStar();
    }


    /// <summary>
    /// Shows a friend's hero from a crusade record: decodes the hero data, sets the icon, frame and
    /// stars, then picks the dead, injured or fresh look by friendHero.status.
    /// </summary>
    public void InitFriendHero(PBViewCrusade.PBFriendHero friendHero)
    {
        if (null != FriendMark)
            FriendMark.SetActive(true);
        isFriendHero = true;
        isHero = true;
        FriendId = friendHero.user.id;
        // heroinfo is turned into a jagged int array and read from index 0; the cast needs the
        // decoded record to be a HeroInfo, otherwise as gives null and the next line throws.
        int[][] heroinfo = PlaybackElem.ToIntsInts(friendHero.heroinfo.ToArray());
        int index = 0;
        HeroInfo warrior = WarriorInfo.Create(heroinfo, ref index, 5) as HeroInfo;
        GID = warrior.Type;
        config.PBWarriorItemConf itemConf = App.Game.ConfigureMgr.GetWarriorConf(warrior.Type);
        UILabel numberLabel = NumberLabel.GetComponent<UILabel>();
        UISprite sprite = WarriorIcon.GetComponent<UISprite>();
        // The stars must be rebuilt before the colour branches below, because they tint the star
        // objects that exist under StarParent at that moment.
        RefreshStar(itemConf.quality);
        numberLabel.text = string.Empty; 
        
        sprite.spriteName = itemConf.icon;
        
        //英雄类型
        BackGround.GetComponent<UISprite>().spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(warrior.Config.upgrade);
        //大小
        BackTex.GetComponent<UISprite>().spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(warrior.Config.upgrade);

        IconDecoration.spriteName = UIUtils.GetFrameDecorationByHeroGrade(warrior.Config.upgrade);

        StarSprite.spriteName = UIUtils.GetStarSpriteByHeroStar(warrior.star);

        // Cleared on every call so a reused slot does not keep the toast behaviour of a previous
        // friend hero.
        IsFriendHeroUsedTimeFull = false;
        // Status 2 shows the hero as dead: mask on, bars hidden, and icon, frame and stars tinted
        // to half brightness.
        if (friendHero.status == 2)
        {

            if (friendHero.status == 1)
            {
                IsFriendHeroUsedTimeFull = true;
            }
            DeadMask.SetActive(true);
            hpProgress.gameObject.SetActive(false);
            energyProgress.gameObject.SetActive(false);
            // Multiplying by (0.5, 0.5, 0.5) halves each colour channel; Color.white is the
            // untinted state used when the hero is available.
            sprite.color = new Color(0.5f, 0.5f, 0.5f);
            BackGround.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
            UISprite[] stars = StarParent.GetAllComponentsInChildren<UISprite>();
            foreach (UISprite st in stars)
            {
                st.color = new Color(0.5f, 0.5f, 0.5f);
            }
            
        }
        else if (friendHero.status == 1)
        {
            // Status 1 shows the bars with the friend's stored HP and energy, and greys the slot
            // when BattleMainFrame reports the hero as not available.
            DeadMask.SetActive(false);
            hpProgress.gameObject.SetActive(true);
            energyProgress.gameObject.SetActive(true);

            // If the abilities list has no HP entry, 100 is used as the maximum health.
            float maxHP = 100.0f;
            // The maximum comes from the first HP ability of a battle warrior built from the
            // decoded hero; later HP entries are ignored.
            LBE.Warrior heroWarrior = GameLogicUtil.CreateWarrior(warrior);
            for(int j = 0; j < heroWarrior.Abilities.Length; j++)
            {
                if (heroWarrior.Abilities[j].type == AbilityType.HP)
                {
					maxHP = heroWarrior.Abilities[j].value;
                    break;
                }
            }

            // The rate is capped at 1 for the bar; for example hp 150 with maxHP 100 gives 1.5,
            // shown as 1.0, while hp 60 with maxHP 200 shows 0.3.
            float hpRate = friendHero.hp / maxHP;
            hpProgress.SetProgress(hpRate > 1.0f ? 1.0f : hpRate);
            energyProgress.SetProgress(friendHero.energy / warrior.config.maxEnergy);


            // The availability key is (FriendId, GID), the same pair OnClick and OnDrag check
            // before selecting a friend hero.
            if (!BattleMainFrame.HaveThisWarrior(new SelectCharacterIDs(FriendId, GID)))
            {
                sprite.color = new Color(0.5f, 0.5f, 0.5f);
                BackGround.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                UISprite[] stars = StarParent.GetAllComponentsInChildren<UISprite>();
                foreach (UISprite st in stars)
                {
                    st.color = new Color(0.5f, 0.5f, 0.5f);
                }
            }
            else
            {
                sprite.color = Color.white;
                BackGround.GetComponent<UISprite>().color = Color.white;
                UISprite[] stars = StarParent.GetAllComponentsInChildren<UISprite>();
                foreach (UISprite st in stars)
                {
                    st.color = Color.white;
                }
            }
        }
        else
        {
            // Any other status shows a fresh hero: bars visible at full HP and zero energy, tinted
            // by availability as above.
            DeadMask.SetActive(false);
            hpProgress.gameObject.SetActive(true);
            energyProgress.gameObject.SetActive(true);

            if (!BattleMainFrame.HaveThisWarrior(new SelectCharacterIDs(FriendId, GID)))
            {
                sprite.color = new Color(0.5f, 0.5f, 0.5f);
                BackGround.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                UISprite[] stars = StarParent.GetAllComponentsInChildren<UISprite>();
                foreach (UISprite st in stars)
                {
                    st.color = new Color(0.5f, 0.5f, 0.5f);
                }
            }
            else
            {
                sprite.color = Color.white;
                BackGround.GetComponent<UISprite>().color = Color.white;
                UISprite[] stars = StarParent.GetAllComponentsInChildren<UISprite>();
                foreach (UISprite st in stars)
                {
                    st.color = Color.white;
                }
            }

            hpProgress.SetProgress(1.0f);
            energyProgress.SetProgress(0.0f);
        }
    }

    /// <summary>
    /// Shows one of the player's own heroes by instance id, tints it by its carried count and sets
    /// the dead mask and bars for crusade and abyss battles.
    /// </summary>
    public void InitHeroID(long id)
    {
        if (null != FriendMark)
            FriendMark.SetActive(false);
        isHero = true;
        isFriendHero = false;

        ID = id;
        // The hero normally comes from the warrior data system; in both cross arena battle types
        // it is replaced by the cross-arena hero record for the same id.
        DataSysWarrior warriors = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        PBViewHero hero = warriors.GetHero(ID);
        if (Battle3DState.CurrentBattleType == EBattle3DType.eCrossArena || Battle3DState.CurrentBattleType == EBattle3DType.eCrossArenaDef)
        {
            hero = DataSysBattleList.GetCrossHero(id);
            Debug.LogError("heroid" + id);
        }
        // With no hero record the method returns after setting only the flags and ID, so GID and
        // all visuals keep their previous values.
        if (hero == null)
        {
            return;
        }
		GID = hero.gid;

        config.PBWarriorItemConf itemConf = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
        
        UILabel numberLabel = NumberLabel.GetComponent<UILabel>();
        UISprite sprite = WarriorIcon.GetComponent<UISprite>();

        // Rebuilding stars here must come before the carried-count tint, which recolours the star
        // children.
        RefreshStar(itemConf.quality);

        // A carried count of 0 greys the slot and any other count shows it in white; a hero
        // missing from CarryedHeros keeps whatever tint it already had.
        if (BattleMainFrame.CarryedHeros.ContainsKey(ID))
        {
            numberLabel.text = string.Empty; 
            
            if(BattleMainFrame.CarryedHeros[ID] == 0)
            {
                sprite.color = new Color(0.5f,0.5f,0.5f);
                BackGround.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                UISprite[] stars = StarParent.GetAllComponentsInChildren<UISprite>();
                foreach (UISprite st in stars)
                {
                    st.color = new Color(0.5f, 0.5f, 0.5f);
                }
            }
            else
            {
                sprite.color = Color.white;
                BackGround.GetComponent<UISprite>().color = Color.white;
                UISprite[] stars = StarParent.GetAllComponentsInChildren<UISprite>();
                foreach (UISprite st in stars)
                {
                    st.color = Color.white;
                }
            }
        }
        else
        {
            numberLabel.text = string.Empty;        
        }

        sprite.spriteName = itemConf.icon;
        
        //英雄类型
        BackGround.GetComponent<UISprite>().spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
        //大小
        BackTex.GetComponent<UISprite>().spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(hero.upgrade);

        StarSprite.spriteName = UIUtils.GetStarSpriteByHeroStar(hero.star);

        IconDecoration.spriteName = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);

        // Crusade battles read the user's crusade view: heroes whose type id is in deadHeros get
        // the dead mask, others show stored HP and energy rates.
        if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
        {
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            PBViewCrusade crusade = dataSysUser.ViewUser.crusade;

            if (crusade.deadHeros.Contains(GID))
            {
                DeadMask.SetActive(true);
                hpProgress.gameObject.SetActive(false);
                energyProgress.gameObject.SetActive(false);
            }
            else
            {
                DeadMask.SetActive(false);

                hpProgress.gameObject.SetActive(true);
                energyProgress.gameObject.SetActive(true);

                // When no stored crusade entry exists for this type, the bars show full HP and
                // zero energy.
                PBViewCrusade.PBHero crusadeHero = CrusadeFrame.GetInCrusadeHero(GID);
                if (crusadeHero != null)
                {
                    hpProgress.SetProgress(crusadeHero.hpRate);
                    energyProgress.SetProgress(crusadeHero.energyRate);
                }
                else
                {
                    hpProgress.SetProgress(1.0f);
                    energyProgress.SetProgress(0.0f);
                }
            }
        }
        else if (Battle3DState.CurrentBattleType == EBattle3DType.eAbyss)
        {
            // Abyss battles take the dead list from the prepare frame's parameter, which must be a
            // PBViewUserAbyssInstance for this cast to succeed.
            var prepareParam = (view.PBViewUserAbyssInstance)FightHeroPrepareFrame.Instance.PrepareParam;
            if (prepareParam.deadHero.Contains(GID))
            {
                DeadMask.SetActive(true);
                hpProgress.gameObject.SetActive(false);
                energyProgress.gameObject.SetActive(false);
            }
            else
            {
                DeadMask.SetActive(false);

                hpProgress.gameObject.SetActive(true);
                energyProgress.gameObject.SetActive(true);

                DataSysAbyss dataSysAbyss = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
                // Live abyss state is looked up by type id; a missing entry again means full HP
                // and zero energy.
                PBViewCrusade.PBHero abyssHero = dataSysAbyss.GetAbyssHeroData(hero.gid);
                if (abyssHero != null)
                {
                    hpProgress.SetProgress(abyssHero.hpRate);
                    energyProgress.SetProgress(abyssHero.energyRate);
                }
                else
                {
                    hpProgress.SetProgress(1.0f);
                    energyProgress.SetProgress(0.0f);
                }
            }
        }
        else
        {
            // Other battle types show neither the dead mask nor any bars.
            DeadMask.SetActive(false);
            hpProgress.gameObject.SetActive(false);
            energyProgress.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Retints hero slots after carried or available state changes; soldier slots are left
    /// untouched, and the number label is always cleared for heroes.
    /// </summary>
    public void RefreshNum()
    {
        // RefreshNum can run before Awake has filled the references; CopyField does nothing if it
        // has already run.
        if (NumberLabel == null)
        {
            CopyField();
        }

        UILabel numberLabel = NumberLabel.GetComponent<UILabel>();
        UISprite sprite = WarriorIcon.GetComponent<UISprite>();

        if (isHero)
        {
            // In crusade battles the tint follows BattleMainFrame availability, keyed by
            // (FriendId, GID) for friend heroes and (ID, GID) for own heroes.
            if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
            {
                bool haveWarrior = false;
                if (isFriendHero)
                {
                    haveWarrior = BattleMainFrame.HaveThisWarrior(new SelectCharacterIDs(FriendId,GID));
                }
                else
                {
                    haveWarrior = BattleMainFrame.HaveThisWarrior(new SelectCharacterIDs(ID,GID));
                }

                if (!haveWarrior)
                {
                    sprite.color = new Color(0.5f, 0.5f, 0.5f);
                    BackGround.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                    UISprite[] stars = StarParent.GetAllComponentsInChildren<UISprite>();
                    foreach (UISprite st in stars)
                    {
                        st.color = new Color(0.5f, 0.5f, 0.5f);
                    }
                }
                else
                {
                    sprite.color = Color.white;
                    BackGround.GetComponent<UISprite>().color = Color.white;
                    UISprite[] stars = StarParent.GetAllComponentsInChildren<UISprite>();
                    foreach (UISprite st in stars)
                    {
                        st.color = Color.white;
                    }
                }

                numberLabel.text = string.Empty;
            }
            else if (BattleMainFrame.CarryedHeros.ContainsKey(ID))
            {
                // Outside crusade only heroes listed in CarryedHeros are retinted: a count of 0
                // greys them, any other count restores white.
                numberLabel.text = string.Empty;

                if (BattleMainFrame.CarryedHeros[ID] == 0)
                {
                    sprite.color = new Color(0.5f, 0.5f, 0.5f);
                    BackGround.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                    UISprite[] stars = StarParent.GetAllComponentsInChildren<UISprite>();
                    foreach (UISprite st in stars)
                    {
                        st.color = new Color(0.5f, 0.5f, 0.5f);
                    }
                }
                else
                {
                    sprite.color = Color.white;
                    BackGround.GetComponent<UISprite>().color = Color.white;
                    UISprite[] stars = StarParent.GetAllComponentsInChildren<UISprite>();
                    foreach (UISprite st in stars)
                    {
                        st.color = Color.white;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Selects this slot's warrior as the active character when no other character is active and
    /// the warrior is available, then restarts the alpha tween on this icon only.
    /// </summary>
    void OnClick()
    {

        // A slot reset by ClearItem, or never initialised, has both ids 0 and ignores clicks.
        if (ID == 0 && GID == 0)
        {
            return;
        }

        if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
        {
            // In crusade a dead slot cannot be picked; the toast is shown only when
            // IsFriendHeroUsedTimeFull is set.
            if (DeadMask.activeSelf)
            {
                if (IsFriendHeroUsedTimeFull)
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1105"), 0);
                }
                return;
            }

            // For friend heroes, any entry of 0 in CarryedFriendHeros blocks the pick and shows
            // the one-friend-hero toast.
            if (isFriendHero)
            {
                bool isAllCarryedHasBeenChoosen = false;
                foreach (int value in BattleMainFrame.CarryedFriendHeros.Values)
                {
                    if (value == 0)
                    {
                        isAllCarryedHasBeenChoosen = true;
                        break;
                    }
                }
                if (isAllCarryedHasBeenChoosen)
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("crusade_friend_can_only_one_hero_inbattle"),0);
                    return;
                }
            }

        }
        else if (Battle3DState.CurrentBattleType == EBattle3DType.eAbyss)
        {
            // In abyss battles dead slots are silently ignored.
            if (DeadMask.activeSelf)
            {
                return;
            }
        }

        // A pick is only taken while no active character is set, so an existing selection is never
        // replaced here.
        if (!DataSysCharacter.CurrentActiveCharacterGID.HaveNoData())
        {
            return;
        }

        // Friend heroes are checked under (FriendId, GID), everything else under (ID, GID).
        if (isFriendHero)
        {
            if (!BattleMainFrame.HaveThisWarrior(new SelectCharacterIDs(FriendId, GID)))
            {
                return;
            }
        }
        else if (!BattleMainFrame.HaveThisWarrior(new SelectCharacterIDs(ID, GID)))
        {
            return;
        }
        
        

        // Soldiers are selected with instance id 0, own heroes with ID and friend heroes with
        // FriendId.
        if (isHero)
        {
            if (isFriendHero)
            {
                DataSysCharacter.CurrentActiveCharacterGID = new SelectCharacterIDs(FriendId, GID);
            }
            else
            { 
                DataSysCharacter.CurrentActiveCharacterGID = new SelectCharacterIDs(ID, GID);
            }
        }
        else
        {
            DataSysCharacter.CurrentActiveCharacterGID = new SelectCharacterIDs(0, GID);
        }

        // Every TweenAlpha under the parent, this slot's included, is reset to full alpha and
        // stopped, so only the icon tween enabled next runs.
        TweenAlpha[] alphaTweens = transform.parent.GetComponentsInChildren<TweenAlpha>();
        foreach (TweenAlpha tween in alphaTweens)
        {
            tween.alpha = 1.0f;
            tween.enabled = false;
        }
        WarriorIcon.GetComponent<TweenAlpha>().enabled = true;
        
    }

    /// <summary>
    /// Runs the same checks as OnClick, including the abyss dead check. IsToastShowing keeps
    /// repeated drag events from stacking toasts.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        // Unlike OnClick, there is no early return for a slot whose ID and GID are both 0.
        if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
        {
            if (DeadMask.activeSelf)
            {
                if (IsFriendHeroUsedTimeFull && !UICommon.IsToastShowing())
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1105"), 0);
                }
                return;
            }

            if (isFriendHero)
            {
                bool isAllCarryedHasBeenChoosen = false;
                foreach (int value in BattleMainFrame.CarryedFriendHeros.Values)
                {
                    if (value == 0)
                    {
                        isAllCarryedHasBeenChoosen = true;
                        break;
                    }
                }
                if (isAllCarryedHasBeenChoosen)
                {
                    if (!UICommon.IsToastShowing())
                    {
                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("crusade_friend_can_only_one_hero_inbattle"), 0);
                    }
                    return;
                }
            }
        }
        else if (Battle3DState.CurrentBattleType == EBattle3DType.eAbyss)
        {
            if (DeadMask.activeSelf)
            {
                return;
            }
        }

        if (!DataSysCharacter.CurrentActiveCharacterGID.HaveNoData())
        {
            return;
        }

        if (isFriendHero)
        {
            if (!BattleMainFrame.HaveThisWarrior(new SelectCharacterIDs(FriendId, GID)))
            {
                return;
            }
        }
        else if (!BattleMainFrame.HaveThisWarrior(new SelectCharacterIDs(ID, GID)))
        {
            return;
        }

        soldierSelected = true;
        
        // Stays true until DragOver sets it back to false.
        InputMgr.ForceUIPenerate = true;
        
        // Records this slot as the last dragged NGUI object on the shared input manager.
        InputMgr.LastDragedNGUIObject = this.gameObject;

        // The selection is built exactly as in OnClick: 0, ID or FriendId as the first id, paired
        // with GID.
        if (isHero)
        {
            if (isFriendHero)
            {
                DataSysCharacter.CurrentActiveCharacterGID = new SelectCharacterIDs(FriendId, GID);
            }
            else
            {
                DataSysCharacter.CurrentActiveCharacterGID = new SelectCharacterIDs(ID, GID);
            }
        }
        else
        {
            DataSysCharacter.CurrentActiveCharacterGID = new SelectCharacterIDs(0, GID);
        }
    }

    /// <summary>
    /// Ends the drag state that OnDrag started by clearing ForceUIPenerate.
    /// </summary>
    void DragOver()
    {
        InputMgr.ForceUIPenerate = false;
    }

    /// <summary>
    /// Unlike RefreshStar, this does not null-check StarParent.
    /// </summary>
    void ClearStar()
    {
        StarParent.RemoveAllChildren();
    }

    /// <summary>
    /// Rebuilds the quality stars: quality 1 to 3 give 2 to 4 stars, 4 and 5 give five, and any
    /// other value leaves none.
    /// </summary>
    void RefreshStar(int Quality)
    {
        // With no template or parent the method returns before clearing, so existing stars stay.
        if (null == Star || null == StarParent)
        {
            return;
        }
        StarParent.RemoveAllChildren();
        // Offsets are 20 units apart and centred on 0; quality 2, for example, places stars at
        // -20, 0 and 20 before AddStar scales them.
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
        }
    }

    /// <summary>
    /// Clones the Star template, activates it, parents it under StarParent at unit scale and places
    /// it at the scaled x offset.
    /// </summary>
    void AddStar(Vector3 pos)
    {
        GameObject s = Object.Instantiate(Star);
        s.SetActive(true);
        s.transform.parent = StarParent.transform;
        s.transform.localScale = Vector3.one;
        // Only x is scaled, by GameItem.starDisRate times 0.9; an offset of 20 becomes 18 times
        // starDisRate, while y and z stay unchanged.
        s.transform.localPosition = new Vector3(pos.x* GameItem.starDisRate*0.9f, pos.y, pos.z);
    }

    #region convert

    /// <summary>
    /// Copying the references in Awake lets Init calls made right after instantiation use them.
    /// </summary>
    private void Awake()
    {
        CopyField();
    }

    /// <summary>
    /// Guards CopyField so the references are copied at most once per component.
    /// </summary>
    bool hasAssignField = false;
    /// <summary>
    /// Copies view references from an XDataWarriorItem on the same GameObject when one exists;
    /// otherwise the inspector values stay as they are.
    /// </summary>
    private void CopyField()
    {
        if(hasAssignField)
        {
            return;
        }
        XDataWarriorItem beginData = GetComponent<XDataWarriorItem>();
        if(beginData != null)
        {
            // The enabled state is copied too, so this component starts enabled or disabled like
            // the data component.
            this.enabled          = beginData.enabled;
            BackGround            = beginData.BackGround;
            BackTex               = beginData.BackTex;
            WarriorIcon           = beginData.WarriorIcon;
            IconDecoration        = beginData.IconDecoration;
            NameLabel             = beginData.NameLabel;
            NumberLabel           = beginData.NumberLabel;
            Star                  = beginData.Star;
            StarParent            = beginData.StarParent;
            DeadMask              = beginData.DeadMask;
            // The bars must be ProgressBarView components, so one is found on the source bar's
            // GameObject or added there if missing; a null source leaves the existing field
            // unchanged.
            if (beginData.hpProgress != null)
            {
                hpProgress = (beginData.hpProgress.gameObject.GetComponent<ProgressBarView>() == null)
                           ? beginData.hpProgress.gameObject.AddComponent<ProgressBarView>()
                           : beginData.hpProgress.gameObject.GetComponent<ProgressBarView>();
            }
            if (beginData.energyProgress != null)
            {
                energyProgress        =  (beginData.energyProgress.gameObject.GetComponent<ProgressBarView>() == null)
                                       ? beginData.energyProgress.gameObject.AddComponent<ProgressBarView>()
                                       : beginData.energyProgress.gameObject.GetComponent<ProgressBarView>();
            }
            FriendMark            = beginData.FriendMark;
            StarSprite            = beginData.StarSprite;
        }
        // Set even when no XDataWarriorItem was found, so later calls from RefreshNum do not look
        // again.
        hasAssignField = true;
    }
    #endregion

}
