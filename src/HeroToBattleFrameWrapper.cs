/*
 * Drives a hero detail and lineup panel: it fills labels and sprites with a hero's stats, power,
 * equipment slots and runes, and spawns list items for heroes, hero groups and 3D models. Data
 * comes from the user's own data systems, or from the other player's lists on
 * HeroToBattleFrame.Instance when its ViewOthersHeros flag is set. Awake copies every scene
 * reference from a sibling XDataHeroToBattleFrameWrapper and records the sub-camera viewport,
 * which Start then widens for narrow iPad ratios and Update keeps enabled in step with the main
 * camera. Stats come from Warrior objects, either the static LBEHeros array rebuilt by
 * CreateAllLBEHeroInfos or a single warrior built from the other army's engine data. The static
 * CurEquipId is read by PlayHeroAttTween.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using config;
using LBE;
using LBE.Data;
using LBE.Ralrorex;
using LBE.Utils;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using view;


/// <summary>
/// A MonoBehaviour whose inspector fields can be left empty, because Awake overwrites them from a
/// sibling data component whenever one is present.
/// </summary>
public class HeroToBattleFrameWrapper : MonoBehaviour
{

    /// <summary>
    /// "Add" markers for each slot. SetHeroEquip hides them all, then shows one only on an empty
    /// slot of the user's own hero when HasEquip (or HasArt for the artifact) reports an item for
    /// it.
    /// </summary>
    public UISprite ArmetAdd;
    public UISprite ArtifactAdd;
    public UISprite DecorationLeftAdd;
    public UISprite DecorationRightAdd;
    public UISprite ClothAdd;
    public UISprite WeaponAdd;

    /// <summary>
    /// Shown by SetHeroEquip when UIUtils.GetEquipState returns 2 for the equipped item. Opponents'
    /// heroes never show them.
    /// </summary>
    public UISprite ArmetIndicator;
    public UISprite DecorationLeftIndicator;
    public UISprite DecorationRightIndicator;
    public UISprite ClothIndicator;
    public UISprite WeaponIndicator;

    /// <summary>
    /// Shown by SetHeroEquip when UIUtils.GetEquipState returns 1 for the equipped item.
    /// </summary>
    public UISprite ArmetGem;
    public UISprite DecorationLeftGem;
    public UISprite DecorationRightGem;
    public UISprite ClothGem;
    public UISprite WeaponGem;

    /// <summary>
    /// Each array needs at least two entries: index 0 shows an equipment's first attribute and
    /// index 1 its second. PlayAttTween picks the array through its slot index.
    /// </summary>
    public TweenPosition[] WeaponAttTweens;
    public TweenPosition[] ClothAttTweens;
    public TweenPosition[] ArmetAttTweens;
    public TweenPosition[] DecorationLeftAttTweens;
    public TweenPosition[] DecorationRightAttTweens;
    /// <summary>
    /// Used by PlayHeroAttTween for the hero-level attribute gain or loss, with the same two-entry
    /// layout as the slot arrays.
    /// </summary>
    public TweenPosition[] HeroAttTweens;

    /// <summary>
    /// Each slot has an icon, a level label, a quality frame, a quality background and a decoration
    /// sprite (the "Qua" fields). The artifact slot has no decoration sprite, so SetHeroEquip and
    /// SetNullHero skip it there.
    /// </summary>
    public UISprite Armet;
    public UILabel ArmetLv;
    public UISprite ArmetQuality;
    public UISprite ArmetQualityBack;
	public UISprite ArmetQua;
    public UISprite Artifact;
    public UIAtlas ArtifactAtlas;
    public UILabel ArtifactLv;
    public UISprite ArtifactQuality;
    public UISprite ArtifactQualityBack;
    public UILabel Atk;
    public UILabel AtkDistance;
    public UILabel BattlePower;
    public UILabel BattlePowerAll;
    public GameObject ChangeHeroBtn;
    public UISprite Cloths;
    public UILabel ClothsLv;
    public UISprite ClothsQuality;
    public UISprite ClothsQualityBack;
	public UISprite ClothsQua;
    public UISprite DecorationLeft;
    public UILabel DecorationLeftLv;
    public UISprite DecorationLeftQuality;
    public UISprite DecorationLeftQualityBack;
	public UISprite DecorationLeftQua;
    public UISprite DecorationRight;
    public UILabel DecorationRightLv;
    public UISprite DecorationRightQuality;
    public UISprite DecorationRightQualityBack;
	public UISprite DecorationRightQua;
    public UILabel Def;
    public UILabel Desc;
    public UIAtlas EquipAtlas;
    public UILabel Fq;
    public GameObject Grid;
    public GameObject GridHeroGroup;
    public GameObject HeroAttr;
    public UILabel HeroCom1;
    public UILabel HeroCom2;
    public UILabel HeroCom3;
    public UILabel HeroCom4;
    public GameObject HeroDesc;
    public GameObject HeroEquip;
    public GameObject HeroGroupDesc;
    public GameObject HeroGroupItem;
    public GameObject HeroItem;
    public GameObject HeroModel;
    public GameObject HeroModelItem;
    public GameObject HeroModelPanel;
    public GameObject HeroRoot;
    public UILabel Hp;

    public GameObject IconViewArmet;
    public GameObject IconViewArt;
    public GameObject IconViewCloths;
    public GameObject IconViewDL;
    public GameObject IconViewDR;
    public GameObject IconViewWeapon;
    public UILabel Lv;
    public UILabel Mk;
    public GameObject ModelGrid;
    public UILabel Name;
    public UISprite Weapon;
    public UILabel WeaponLv;
    public UISprite WeaponQuality;
    public UISprite WeaponQualityBack;
	public UISprite WeaponQua;

    /// <summary>
    /// Update copies mainCamera's enabled state onto subCamera and subCameraGui. ShowGroup turns
    /// subCamera's GameObject on and off.
    /// </summary>
    public Camera mainCamera;
    public Camera subCamera;
    public Camera subCameraGui;

    /// <summary>
    /// The sub-camera viewport as it was in Awake, before Start scales its width. Start computes
    /// from this stored value rather than from the live rect.
    /// </summary>
    private Rect originSubCameraRect;

    /// <summary>
    /// Hero to spawned item maps. Dictionary.Add throws if the same key is added twice, so a Clear
    /// method must run before a list is rebuilt.
    /// </summary>
    public Dictionary<PBViewHero, GameObject> HeroGroupObjs = new Dictionary<PBViewHero, GameObject>();
    public Dictionary<PBViewHero, GameObject> HeroModelObjs = new Dictionary<PBViewHero, GameObject>();
	
	public UISprite HeroTypeIcon;

	public GameObject AllEquipUp;

    /// <summary>
    /// Keys are BattleHeroInfo objects. SetHeroSelected changes their IsSelected flags in place and
    /// re-sends them to the spawned items.
    /// </summary>
    public Dictionary<BattleHeroInfo, GameObject> HeroObjs = new Dictionary<BattleHeroInfo, GameObject>();

    /// <summary>
    /// Static, so it is shared by every instance. PlayHeroAttTween reads it, and values of zero or
    /// below make that method do nothing.
    /// </summary>
    public static long CurEquipId;

    /// <summary>
    /// Rune display slots. ShowRune fills as many slots as there are runes and hides the rest.
    /// </summary>
    public LotteryItem[] SelectedRunes;

    public UILabel MasterLv;

    /// <summary>
    /// Static warrior list shared by all instances and by the static helpers. CreateAllLBEHeroInfos
    /// replaces it wholesale; until then it holds a single unset slot.
    /// </summary>
    private static Warrior[] LBEHeros = new Warrior[1];

    /// <summary>
    /// Runs before Start, so every reference and originSubCameraRect is in place before Start reads
    /// them.
    /// </summary>
    void Awake()
    {
        XDataHeroToBattleFrameWrapper xDataOwner = this.GetComponent<XDataHeroToBattleFrameWrapper>();
        if (xDataOwner != null)
        {
            // The enabled flag is copied as well, so disabling the data component disables this
            // one too.
            enabled = xDataOwner.enabled;
            ArmetAdd = xDataOwner.ArmetAdd;
            ArtifactAdd = xDataOwner.ArtifactAdd;
            DecorationLeftAdd = xDataOwner.DecorationLeftAdd;
            DecorationRightAdd = xDataOwner.DecorationRightAdd;
            ClothAdd = xDataOwner.ClothAdd;
            WeaponAdd = xDataOwner.WeaponAdd;

            ArmetIndicator = xDataOwner.ArmetIndicator;
            DecorationLeftIndicator = xDataOwner.DecorationLeftIndicator;
            DecorationRightIndicator = xDataOwner.DecorationRightIndicator;
            ClothIndicator = xDataOwner.ClothIndicator;
            WeaponIndicator = xDataOwner.WeaponIndicator;
            ArmetGem = xDataOwner.ArmetGem;
            DecorationLeftGem = xDataOwner.DecorationLeftGem;
            DecorationRightGem = xDataOwner.DecorationRightGem;
            ClothGem = xDataOwner.ClothGem;
            WeaponGem = xDataOwner.WeaponGem;

            WeaponAttTweens = xDataOwner.WeaponAttTweens;
            ClothAttTweens = xDataOwner.ClothAttTweens;
            ArmetAttTweens = xDataOwner.ArmetAttTweens;
            DecorationLeftAttTweens = xDataOwner.DecorationLeftAttTweens;
            DecorationRightAttTweens = xDataOwner.DecorationRightAttTweens;
            HeroAttTweens = xDataOwner.HeroAttTweens;

            Armet = xDataOwner.Armet;
            ArmetLv = xDataOwner.ArmetLv;
            ArmetQuality = xDataOwner.ArmetQuality;
            ArmetQualityBack = xDataOwner.ArmetQualityBack;
	     ArmetQua = xDataOwner.ArmetQua;
            Artifact = xDataOwner.Artifact;
            ArtifactAtlas = xDataOwner.ArtifactAtlas;
            ArtifactLv = xDataOwner.ArtifactLv;
            ArtifactQuality = xDataOwner.ArtifactQuality;
            ArtifactQualityBack = xDataOwner.ArtifactQualityBack;
            Atk = xDataOwner.Atk;
            AtkDistance = xDataOwner.AtkDistance;
            BattlePower = xDataOwner.BattlePower;
            BattlePowerAll = xDataOwner.BattlePowerAll;
            ChangeHeroBtn = xDataOwner.ChangeHeroBtn;
            Cloths = xDataOwner.Cloths;
            ClothsLv = xDataOwner.ClothsLv;
            ClothsQuality = xDataOwner.ClothsQuality;
            ClothsQualityBack = xDataOwner.ClothsQualityBack;
	     ClothsQua = xDataOwner.ClothsQua;
            DecorationLeft = xDataOwner.DecorationLeft;
            DecorationLeftLv = xDataOwner.DecorationLeftLv;
            DecorationLeftQuality = xDataOwner.DecorationLeftQuality;
            DecorationLeftQualityBack = xDataOwner.DecorationLeftQualityBack;
	     DecorationLeftQua = xDataOwner.DecorationLeftQua;
            DecorationRight = xDataOwner.DecorationRight;
            DecorationRightLv = xDataOwner.DecorationRightLv;
            DecorationRightQuality = xDataOwner.DecorationRightQuality;
            DecorationRightQualityBack = xDataOwner.DecorationRightQualityBack;
	     DecorationRightQua = xDataOwner.DecorationRightQua;
            Def = xDataOwner.Def;
            Desc = xDataOwner.Desc;
            EquipAtlas = xDataOwner.EquipAtlas;
            Fq = xDataOwner.Fq;
            Grid = xDataOwner.Grid;
            GridHeroGroup = xDataOwner.GridHeroGroup;
            HeroAttr = xDataOwner.HeroAttr;
            HeroCom1 = xDataOwner.HeroCom1;
            HeroCom2 = xDataOwner.HeroCom2;
            HeroCom3 = xDataOwner.HeroCom3;
            HeroCom4 = xDataOwner.HeroCom4;
            HeroDesc = xDataOwner.HeroDesc;
            HeroEquip = xDataOwner.HeroEquip;
            HeroGroupDesc = xDataOwner.HeroGroupDesc;
            HeroGroupItem = xDataOwner.HeroGroupItem;
            HeroItem = xDataOwner.HeroItem;
            HeroModel = xDataOwner.HeroModel;
            HeroModelItem = xDataOwner.HeroModelItem;
            HeroModelPanel = xDataOwner.HeroModelPanel;
            HeroRoot = xDataOwner.HeroRoot;
            Hp = xDataOwner.Hp;

            IconViewArmet = xDataOwner.IconViewArmet;
            IconViewArt = xDataOwner.IconViewArt;
            IconViewCloths = xDataOwner.IconViewCloths;
            IconViewDL = xDataOwner.IconViewDL;
            IconViewDR = xDataOwner.IconViewDR;
            IconViewWeapon = xDataOwner.IconViewWeapon;
            Lv = xDataOwner.Lv;
            Mk = xDataOwner.Mk;
            ModelGrid = xDataOwner.ModelGrid;
            Name = xDataOwner.Name;
            Weapon = xDataOwner.Weapon;
            WeaponLv = xDataOwner.WeaponLv;
            WeaponQuality = xDataOwner.WeaponQuality;
            WeaponQualityBack = xDataOwner.WeaponQualityBack;
	     WeaponQua = xDataOwner.WeaponQua;

            mainCamera = xDataOwner.mainCamera;
            subCamera = xDataOwner.subCamera;
            subCameraGui = xDataOwner.subCameraGui;

            HeroTypeIcon = xDataOwner.HeroTypeIcon;
		
		    AllEquipUp = xDataOwner.AllEquipUp;

            MasterLv = xDataOwner.MasterLv;

            // The new array has the same length as the source. A null source entry stays null
            // here, and ShowRune would then fail if it reached that slot.
            SelectedRunes = new LotteryItem[xDataOwner.SelectedRunes.Length];
            for(int i=0; i < xDataOwner.SelectedRunes.Length; i++)
            {
                if (xDataOwner.SelectedRunes[i] != null)
                {
                    // Reuses a LotteryItem already on the rune object and adds one only when none
                    // is present, so no object ends up with two.
                    SelectedRunes[i] = xDataOwner.SelectedRunes[i].gameObject.GetComponent<LotteryItem>();
                    if (SelectedRunes[i] == null)
                    {
                        SelectedRunes[i] = xDataOwner.SelectedRunes[i].gameObject.AddComponent<LotteryItem>();
                    }
                }
            }
        }

        // Runs whether or not the data component existed, so subCamera must be assigned one way or
        // the other.
        originSubCameraRect = subCamera.rect;
    }

    /// <summary>
    /// Animates up to two floating "+value" labels for one equipment slot after an upgrade from
    /// startLevel to toLevel. Slot indexes are 0 weapon, 1 cloth, 2 armet, 3 left decoration and 4
    /// right decoration.
    /// </summary>
    public void PlayAttTween(int index, long equipId, int startLevel, int toLevel)
    {
        // No equipment, or a level that did not rise (for example 5 to 5), means nothing is shown.
        if (equipId <= 0 || startLevel >= toLevel)
        {
            return;
        }
        TweenPosition tweenPos1;
        TweenPosition tweenPos2;
        // Any index outside 0 to 4 falls back to the weapon labels.
        switch (index)
        {
            case 0:
                tweenPos1 = WeaponAttTweens[0];
                tweenPos2 = WeaponAttTweens[1];
                break;
            case 1:
                tweenPos1 = ClothAttTweens[0];
                tweenPos2 = ClothAttTweens[1];
                break;
            case 2:
                tweenPos1 = ArmetAttTweens[0];
                tweenPos2 = ArmetAttTweens[1];
                break;
            case 3:
                tweenPos1 = DecorationLeftAttTweens[0];
                tweenPos2 = DecorationLeftAttTweens[1];
                break;
            case 4:
                tweenPos1 = DecorationRightAttTweens[0];
                tweenPos2 = DecorationRightAttTweens[1];
                break;
            default:
                tweenPos1 = WeaponAttTweens[0];
                tweenPos2 = WeaponAttTweens[1];
                break;
        }
        // Only the growth gained across the upgraded levels is shown, not the total. For example,
        // going from level 3 to 5 gives a deltaLevel of 2.
        int deltaLevel = toLevel - startLevel;
        DataSysUser UserDta = (DataSysUser) App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        // The equipment is looked up in the user's own equipment list, so this only applies to the
        // user's own items.
        PBViewEquip viewEquip = UserDta.ViewUser.equips.Find(e => e.id == equipId);
        PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
        // Counts attributes. Only the first two get a label, and any further attributes are
        // iterated but not displayed.
        int pIndex = 0;
        foreach (PBEquipAttributeConf equipAttributeConf in equipConf.attrList)
        {
            string text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(equipAttributeConf.attrType).nameId);
            text += " +";
            // Percentage attributes divide by 100 as a double: growth 150 with delta 2 gives 300 /
            // 100 = "3%". Other attributes give growth × delta, so growth 15 with delta 2 gives
            // "30".
            text += (DataSysUser.IsAbilityTypePercentageShow(equipAttributeConf.attrType) ? ((equipAttributeConf.attrGrowth*deltaLevel) / 100d + "%") : (equipAttributeConf.attrGrowth*deltaLevel + ""));
            if (pIndex == 0)
            {
                tweenPos1.gameObject.SetActive(true);
                tweenPos1.GetComponent<UILabel>().text = text;
                tweenPos1.ResetToBeginning();
                tweenPos1.PlayForward();
            }
            else if (pIndex == 1)
            {
                tweenPos2.gameObject.SetActive(true);
                tweenPos2.GetComponent<UILabel>().text = text;
                // The second label starts 0.3 s after the first so the two appear staggered.
                // ResetToBeginning rewinds each tween so that replaying it restarts the motion.
                tweenPos2.delay = 0.3f;
                tweenPos2.ResetToBeginning();
                tweenPos2.PlayForward();
            }
            pIndex++;
        }
    }

    /// <summary>
    /// Shows the full attribute value of the equipment identified by CurEquipId as a gain ("+")
    /// when equip is true or a loss ("-") when it is false.
    /// </summary>
    public void PlayHeroAttTween(bool equip)
    {
        if (CurEquipId <= 0)
        {
            return;
        }
        TweenPosition tweenPos1 = HeroAttTweens[0];
        TweenPosition tweenPos2 = HeroAttTweens[1];
        DataSysUser UserDta = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        // Only the user's own equipment list is searched. If nothing is found, the id is handed to
        // PlayHeroArtAttTween instead.
        PBViewEquip viewEquip = UserDta.ViewUser.equips.Find(e => e.id == CurEquipId);
        if(viewEquip == null)
        {
            PlayHeroArtAttTween(equip);
            return;
        }
        int level = viewEquip.level;
        PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
        int pIndex = 0;
        foreach (PBEquipAttributeConf equipAttributeConf in equipConf.attrList)
        {
            string text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(equipAttributeConf.attrType).nameId);
            if (equip)
            {
                text += " +";
            }
            else
            {
                text += " -";
            }
            // The right-hand sum is computed numerically before being appended. For example,
            // initValue 100, growth 10 and level 3 appends "130".
            text += equipAttributeConf.initValue + equipAttributeConf.attrGrowth * level; ;
            if (pIndex == 0)
            {
                tweenPos1.gameObject.SetActive(true);
                tweenPos1.GetComponent<UILabel>().text = text;
                tweenPos1.ResetToBeginning();
                tweenPos1.PlayForward();
            }
            else if (pIndex == 1)
            {
                tweenPos2.gameObject.SetActive(true);
                tweenPos2.GetComponent<UILabel>().text = text;
                tweenPos2.delay = 0.3f;
                tweenPos2.ResetToBeginning();
                tweenPos2.PlayForward();
            }
            pIndex++;
        }
    }

    public void PlayHeroArtAttTween(bool equip)
    {
        if (CurEquipId <= 0)
        {
            return;
        }
    }   

    /// <summary>
    /// Widens the sub-camera viewport around its original center. On screens at the iPad
    /// width-to-height ratio or narrower the factor is 736/640 = 1.15; otherwise it is 1.
    /// </summary>
    void Start()
    {
        Rect r = originSubCameraRect;
        Vector2 originCenter = r.center;

		float baseiPadLandscapeWidth = DeviceUtil.Is_iPadWidthHeightRatioOrNarrower() ? 736 : 640;
			
        // For example, a width of 0.5 becomes 0.575. Setting center again afterwards moves x back
        // so the viewport grows evenly on both sides instead of only to the right.
        r.width *= baseiPadLandscapeWidth / 640;
        r.center = originCenter;
        subCamera.rect = r;
	
    }
	
    /// <summary>
    /// Runs every frame, so any change to mainCamera.enabled reaches both sub-cameras within one
    /// frame.
    /// </summary>
    void Update()
    {
        // 两个3d摄像机开启状态和主摄像机保持一致
        if (subCamera.enabled != mainCamera.enabled)
        {
            subCamera.enabled = mainCamera.enabled;
        }
        if (subCameraGui.enabled != mainCamera.enabled)
        {
            subCameraGui.enabled = mainCamera.enabled;
        }
    }

    /// <summary>
    /// Switches between the single-hero view (Flag false) and the hero-group view (Flag true). It
    /// also records the choice on HeroToBattleFrame.Instance.ClkChangeToHeroGroup.
    /// </summary>
    private void ShowGroup(bool Flag)
    {
        if (Flag)
        {
            HeroToBattleFrame.Instance.ClkChangeToHeroGroup = true;
            // Panels are hidden by scaling them to zero rather than deactivating them, so their
            // GameObjects and components stay active while hidden.
            HeroAttr.transform.localScale = Vector3.zero;
            HeroDesc.transform.localScale = Vector3.zero;
            HeroModel.transform.localScale = Vector3.zero;
            HeroEquip.transform.localScale = Vector3.zero;
            HeroModelPanel.transform.localScale = Vector3.zero;
            ChangeHeroBtn.transform.localScale = Vector3.zero;
            HeroTypeIcon.gameObject.transform.localScale = Vector3.zero;
            AllEquipUp.transform.localScale = Vector3.zero;
            HeroGroupDesc.transform.localScale = Vector3.one;
            // The sub-camera GameObject is switched off in group view, so the 3D hero model is not
            // rendered there.
            subCamera.gameObject.SetActive(false);
        }
        else
        {
            HeroToBattleFrame.Instance.ClkChangeToHeroGroup = false;
            HeroAttr.transform.localScale = Vector3.one;
            HeroDesc.transform.localScale = Vector3.one;
            HeroModel.transform.localScale = Vector3.one;
            HeroEquip.transform.localScale = Vector3.one;
            HeroModelPanel.transform.localScale = Vector3.one;
            ChangeHeroBtn.transform.localScale = Vector3.one;
            HeroTypeIcon.gameObject.transform.localScale = Vector3.one;
            AllEquipUp.transform.localScale = Vector3.one;
            HeroGroupDesc.transform.localScale = Vector3.zero;
            subCamera.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys every spawned model item and empties the map. GameObject.Destroy takes effect at
    /// the end of the frame, but the map is cleared at once so the same keys can be added again.
    /// </summary>
    private void ClearHeroModelObjs()
    {
        if (HeroModelObjs.Count != 0)
        {
            foreach (GameObject Object in HeroModelObjs.Values)
            {
                GameObject.Destroy(Object);
            }
        }
        HeroModelObjs.Clear();
    }

    private void ClearHeroToBattleObjs()
    {
        if (HeroObjs.Count != 0)
        {
            foreach (GameObject Object in HeroObjs.Values)
            {
                GameObject.Destroy(Object);
            }
        }
        HeroObjs.Clear();
    }

    private void ClearHeroGroupObjs()
    {
        if (HeroGroupObjs.Count != 0)
        {
            foreach (GameObject Object in HeroGroupObjs.Values)
            {
                GameObject.Destroy(Object);
            }
        }
        HeroGroupObjs.Clear();
    }

    private void AddHeroModelObjs(BattleHeroInfo heroInfo)
    {
        // Clones the HeroModelItem template and parents it under ModelGrid.
        GameObject Object = Instantiate(this.HeroModelItem);
        Object.SetActive(true);
        Object.transform.parent = ModelGrid.transform;
        // Assigning transform.parent keeps the world transform, so the local position and scale
        // are reset to make the clone sit at the grid origin at unit size.
        Object.transform.localPosition = Vector3.zero;
        Object.transform.localScale = Vector3.one;
        // RequireReceiver makes Unity log an error if no component on the clone handles
        // InitHeroModelItem.
        Object.SendMessage("InitHeroModelItem", heroInfo, SendMessageOptions.RequireReceiver);
        // The UIGrid re-lays out its children on its next update, which covers the new child.
        ModelGrid.GetComponent<UIGrid>().repositionNow = true;		
        // Keyed by the hero inside the info. Adding the same hero twice without ClearHeroModelObjs
        // throws.
        HeroModelObjs.Add(heroInfo.Hero, Object);
    }

    private void AddHeroModelObjsAsync(PBViewHero Hero)
    {
    }

    /// <summary>
    /// Spawns one battle hero list item under Grid and registers it in HeroObjs.
    /// </summary>
    private void AddHeroObjs(BattleHeroInfo Info)
    {

        GameObject Object = Instantiate(HeroItem);
        Object.SetActive(true);
        // Empty entries get a fixed name in place of Unity's default "(Clone)" name, so that entry
        // can be found by name.
        if(Info.IsEmpty)
        {
			 Object.name = "HeroItemNewbieGuide";
        }
        Object.transform.parent = Grid.transform;
        Object.transform.localPosition = Vector3.zero;
        Object.transform.localScale = Vector3.one;
        Object.SendMessage("InitBattleHeroItem", Info, SendMessageOptions.RequireReceiver);
        UIGrid grid = Grid.GetComponent<UIGrid>();
        grid.repositionNow = true;
        HeroObjs.Add(Info, Object);
		
        // Grid's direct parent must carry a UIScrollView. Resetting it scrolls the list back to
        // its start after each addition.
        UIScrollView view = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        view.ResetPosition();
    }

    /// <summary>
    /// Same spawn pattern as AddHeroObjs, but for the hero-group list under GridHeroGroup. The item
    /// is keyed by hero in HeroGroupObjs.
    /// </summary>
    private void AddHeroGroupObjs(PBViewHero Hero)
    {
        GameObject Object = Instantiate(HeroGroupItem);
        Object.SetActive(true);
        Object.transform.parent = GridHeroGroup.transform;
        Object.transform.localPosition = Vector3.zero;
        Object.transform.localScale = Vector3.one;
        Object.SendMessage("InitHeroGroupItem", Hero, SendMessageOptions.RequireReceiver);
        HeroGroupObjs.Add(Hero, Object);
        UIGrid grid = GridHeroGroup.GetComponent<UIGrid>();
        grid.repositionNow = true;
		
        UIScrollView view = GridHeroGroup.transform.parent.gameObject.GetComponent<UIScrollView>();
        view.ResetPosition();
		
    }

    /// <summary>
    /// Marks only the entries whose Hero equals the given hero as selected and clears all the
    /// others. Each item is then re-initialized so it redraws its selection state.
    /// </summary>
    private void SetHeroSelected(PBViewHero Hero)
    {
        foreach (BattleHeroInfo Info in HeroObjs.Keys)
        {
            Info.IsSelected = false;
            if (Hero == Info.Hero)
            {
                Info.IsSelected = true;
            }
            // Changing IsSelected on a key does not modify the dictionary itself, so iterating
            // Keys while doing so is allowed.
            HeroObjs[Info].SendMessage("InitBattleHeroItem", Info, SendMessageOptions.RequireReceiver);
        }
    }

    /// <summary>
    /// Rebuilds the static LBEHeros array. For the user it uses the carried heroes; when viewing
    /// someone else it uses HeroToBattleFrame.Instance.OthersHeros.
    /// </summary>
    private static void CreateAllLBEHeroInfos()
    {
        List<PBViewHero> Heros = new List<PBViewHero>();
        if (!HeroToBattleFrame.Instance.ViewOthersHeros)
        {
            DataSysUser UserData = (DataSysUser) App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            DataSysWarrior WarriorData = (DataSysWarrior) App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
            // The order of CarryedHeros is kept. An id with no matching entry in the user's heroes
            // is skipped, so the result can be shorter than the carried list.
            foreach (long heroId in WarriorData.CarryedHeros)
            {
                // The lambda captures its own copy of the id instead of the loop variable.
                long tempHeroId = heroId;
                PBViewHero Hero = UserData.ViewUser.heroes.Find(e => e.id == tempHeroId);
                if (Hero != null)
                {
                    Heros.Add(Hero);
                }

            }
        }
        else
        {
            foreach (PBViewHero Hero in HeroToBattleFrame.Instance.OthersHeros)
            {
                Heros.Add(Hero);
            }
        }
        // The whole array is replaced, so warriors returned earlier by GetLBEHero are not updated
        // by later rebuilds.
        LBEHeros = GameLogicUtil.CreateWarriors(Heros.ToArray());
    }

    /// <summary>
    /// Returns the first warrior whose Type equals the hero's gid, or null when none matches. The
    /// match is on gid, not on the hero's instance id.
    /// </summary>
    private static Warrior GetLBEHero(PBViewHero Hero)
    {
        Warrior LBEHero = null;
        for (int i = 0; i < LBEHeros.Length; i++)
        {
            if (LBEHeros[i].Type == Hero.gid)
            {
                LBEHero = LBEHeros[i];
                break;
            }
        }
        return LBEHero;
    }

    /// <summary>
    /// Reads one ability value from an ability array. A type that is absent yields 0.
    /// </summary>
    private static int GetValue(AbilityType Type, Ability[] Abi)
    {
        float value = 0;
        for (int i = 0; i < Abi.Length; i++)
        {
            if (Type == Abi[i].type)
            {
                // There is no break, so if a type appears more than once the last entry wins.
                value = Abi[i].value;
            }
        }
        // The cast truncates toward zero, so 152.9 becomes 152 and -0.5 becomes 0.
        return (int)value;
    }

    /// <summary>
    /// Copies the hero's star level, abilities, range, combat rates and localized description into
    /// the HeroAttrDetailFrame singleton, then opens that frame.
    /// </summary>
    private void ShowHeroDetailAttr(PBViewHero Hero)
    {
        PBWarriorItemConf Conf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
        Warrior LBEHero = getHeroWarrior(Hero);
        Ability[] Abis = LBEHero.Abilities;

        HeroAttrDetailFrame.Instance.Star = Hero.upgrade;
        HeroAttrDetailFrame.Instance.HeroGid = Hero.gid;
        HeroAttrDetailFrame.Instance.Abi = Abis;
        HeroAttrDetailFrame.Instance.AtkRange = Conf.attackRange;
        HeroAttrDetailFrame.Instance.Shoot = LBEHero.Shoot;
        HeroAttrDetailFrame.Instance.Miss = LBEHero.Miss;
        HeroAttrDetailFrame.Instance.Critical = LBEHero.Critical;
        HeroAttrDetailFrame.Instance.Tenacity = LBEHero.Tenacity;
        HeroAttrDetailFrame.Instance.HeroDesc = MultilanguageMgr.GetMutiText(Conf.descId);
        // The frame is activated only after all of its fields are set, so they are in place when
        // it opens.
        App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroAttrDetailFrame);
    }

    /// <summary>
    /// Returns the gid (Type) of every warrior in LBEHeros whose Id differs from CurHeroId. The
    /// comparison uses Id, but the returned values are Type.
    /// </summary>
    private int[] GetFriends(int CurHeroId)
    {
        List<int> FriendGids = new List<int>();
        foreach (Warrior Hero in LBEHeros)
        {
            if (Hero.Id != CurHeroId)
            {
                FriendGids.Add(Hero.Type);
            }
        }
        return FriendGids.ToArray();
    }

    /// <summary>
    /// Sums the float power of every warrior in LBEHeros and truncates the total once at the end,
    /// not per hero.
    /// </summary>
    private int GetBattlePowerAll()
    {
        float PowerAll = 0;
        foreach (Warrior Hero in LBEHeros)
        {
            float HeroPower = PowerRankManager.Instance.ComputeHero((HeroInfo)Hero.WarriorInfo);
            PowerAll += HeroPower;
        }
        return (int)PowerAll;
    }

    /// <summary>
    /// Static helper usable without an instance. It rebuilds LBEHeros on every call, then builds a
    /// standalone warrior for a hero that is not in that list.
    /// </summary>
    public static int GetHeroHp(PBViewHero viewHero)
    {
        CreateAllLBEHeroInfos();
        Warrior Hero = GetLBEHero(viewHero);
        if (Hero == null)
        {
            Hero = GameLogicUtil.CreateWarrior(viewHero);
        }
        Ability[] Abi = null;
        Abi = Hero.Abilities;
        return GetValue(AbilityType.HP, Abi);
    }

    /// <summary>
    /// Maps type codes 1 to 6 to icon sprite names. Any other code gives an empty string.
    /// </summary>
    private string GetTypeIcon(int i)
    {
        string text = string.Empty;
        switch (i)
        {
            case 1:
                text = "icon_sinker";
                break;
            case 2:
                text = "icon_dagger";
                break;
            case 3:
                text = "icon_shield";
                break;
            case 4:
                text = "icon_rod";
                break;
            case 5:
                text = "icon_quarterstaff";
                break;
            case 6:
                text = "icon_arrow01";
                break;
        }
        return text;
    }

    // equipId 对应装备槽的那个装备
    private bool CanUpgradeEquip(long equipId)
    {
        // Zero or negative ids mean an empty slot.
        if (equipId <= 0)
        {
            return false;
        }
        DataSysUser UserData = (DataSysUser) App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        PBViewEquip viewEquip = UserData.ViewUser.equips.Find(e => e.id == equipId);
        if (viewEquip == null)
        {
            return false;
        }
        // Upgradeable while the equipment level is below the player's level: level 9 with player
        // level 10 gives true, and 10 with 10 gives false.
        return viewEquip.level < UserData.ViewUser.level;
    }


    /// <summary>
    /// Builds the hero's warrior in the context of the other player's army, so its stats are the
    /// ones that army produces.
    /// </summary>
    Warrior getHeroWarrior(PBViewHero Hero)
    {
        Warrior LBEHero = null;

        // 代表另一个玩家的阵型
        ArmyInfo Army = new ArmyInfo();
        // The army is rebuilt from HeroToBattleFrame.Instance's stored engine data and engine
        // version on every call.
        Army.Initiate(PlaybackElem.ToIntsInts(HeroToBattleFrame.Instance.OtherArmyEngineData.ToArray()), HeroToBattleFrame.Instance.OtherArmyEngineVersion);
        for (int i = 0; i < Army.GetHeroCount(); i++)
        {
            HeroInfo heroInfo = Army.GetHero(i);
            // The first army hero with the same type as the hero's gid is used, and CreateSingle
            // builds it together with its army.
            if (heroInfo.Type == Hero.gid)
            {
                LBEHero = ArmyHelper.CreateSingle(heroInfo, Army);
                break;
            }
        }
        // 不在阵型里
        if (LBEHero == null)
        {
            // A hero missing from that army gets a warrior built from its own view data alone.
            LBEHero = GameLogicUtil.CreateWarrior(Hero);
        }
        return LBEHero;
    }

    /// <summary>
    /// Reads a per-hero power from HeroToBattleFrame.Instance.PowerList, a flat list of gid and
    /// power pairs.
    /// </summary>
    float GetHeroPowerByGid(int Gid)
    {
        float Power = 0;
        // The index steps by 2, so only even positions are compared as gids. With [101, 3500, 102,
        // 4200], gid 102 matches at index 2 and returns 4200. A gid that is not found returns 0.
        for (int i = 0; i < HeroToBattleFrame.Instance.PowerList.Count; i += 2)
        {
            if (HeroToBattleFrame.Instance.PowerList[i] == Gid)
            {
                Power = HeroToBattleFrame.Instance.PowerList[i + 1];
                break;
            }
        }
        return Power;
    }
    /// <summary>
    /// Fills the stat labels for one hero: total army power, hero power, HP, attack, the two
    /// armors, action speed, range, type icon and mastery level.
    /// </summary>
    private void SetHeroData(PBViewHero Hero)
    {
        PBWarriorItemConf Conf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
        Warrior LBEHero = getHeroWarrior(Hero);
        ArmyInfo Army = new ArmyInfo();
        Army.Initiate(PlaybackElem.ToIntsInts(HeroToBattleFrame.Instance.OtherArmyEngineData.ToArray()), HeroToBattleFrame.Instance.OtherArmyEngineVersion);
        // The all-equipment upgrade button is hidden in this view.
        AllEquipUp.SetActive(false);

        Ability[] Abis = LBEHero.Abilities;
        // The total is computed over the whole other army, not over LBEHeros.
        BattlePowerAll.text = PowerRankManager.Instance.Compute(Army).ToString();
        // Precomputed powers win whenever the list has any entries. The hero is then looked up by
        // gid, and a gid not in the list shows 0. With an empty list the power is computed from
        // the warrior.
        if (HeroToBattleFrame.Instance.PowerList.Count > 0)
        {
            BattlePower.text = ((int)GetHeroPowerByGid(Hero.gid)).ToString();
        }
        else
        {
            float HeroPower = PowerRankManager.Instance.ComputeHero((HeroInfo)LBEHero.WarriorInfo);
            BattlePower.text = ((int)HeroPower).ToString();
        }
        Hp.text = GetValue(AbilityType.HP, Abis).ToString();
        Atk.text = GetValue(AbilityType.ATTACK, Abis).ToString();
        Def.text = GetValue(AbilityType.PHYSICAL_ARMOR, Abis).ToString();
        Fq.text = GetValue(AbilityType.ACTIONSPEED, Abis).ToString();
        Mk.text = GetValue(AbilityType.MAGIC_ARMOR, Abis).ToString();
        AtkDistance.text = Conf.attackRange.ToString();
        HeroTypeIcon.spriteName = UIUtils.GetHeroNewTypeIcon(Conf.type);
        MasterLv.text = Hero.masteryLevel.ToString();
    }

    private Color GetQualityColor(int Quality)
    {
        return UIUtils.GetQualityColor(Quality);
    }

    /// <summary>
    /// Shows the change-hero button only for the user's own heroes, and sets the name (with its
    /// grade) and the level label.
    /// </summary>
    private void ShowHeroModel(PBViewHero Hero)
    {
        if (HeroToBattleFrame.Instance.ViewOthersHeros)
        {
            ChangeHeroBtn.SetActive(false);
        }
        else
        {
            ChangeHeroBtn.SetActive(true);
        }
        PBWarriorItemConf Conf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);

        Name.text = UIUtils.GetHeroNameWithGrade(MultilanguageMgr.GetMutiText(Conf.nameId), Hero.upgrade);
        // Stored levels are zero-based, so level 0 is shown as "Lv1".
        Lv.text = "Lv" + (Hero.level + 1);

        Name.color = UIUtils.GetTextColorByHeroGrade(Hero.upgrade);
        Lv.color = UnityEngine.Color.white;
    }

    /// <summary>
    /// Linear search of the other player's heroes by instance id. Returns null when there is no
    /// match.
    /// </summary>
    public static PBViewHero GetHero(long Id)
    {
        PBViewHero Hero = null;
        foreach (PBViewHero OtherHero in HeroToBattleFrame.Instance.OthersHeros)
        {
            if (OtherHero.id == Id)
            {
                Hero = OtherHero;
                break;
            }
        }
        return Hero;
    }
    /// <summary>
    /// Linear search of the other player's equipment by instance id. Returns null when there is no
    /// match, and SetHeroEquip uses the result when viewing an opponent.
    /// </summary>
    public static PBViewEquip GetEquip(long Id)
    {
        PBViewEquip Equip = null;
        foreach (PBViewEquip OtherEquip in HeroToBattleFrame.Instance.OtherEquips)
        {
            if (OtherEquip.id == Id)
            {
                Equip = OtherEquip;
                break;
            }
        }
        return Equip;
    }

    /// <summary>
    /// Blanks every slot and stat label when there is no hero to show. BattlePowerAll, MasterLv and
    /// the type icon are left as they were.
    /// </summary>
    private void SetNullHero()
    {
        ChangeHeroBtn.SetActive(false);
        Weapon.spriteName = string.Empty;
        Cloths.spriteName = string.Empty;
        DecorationLeft.spriteName = string.Empty;
        DecorationRight.spriteName = string.Empty;
        Armet.spriteName = string.Empty;
        Artifact.spriteName = string.Empty;

        WeaponLv.text = string.Empty;
        ClothsLv.text = string.Empty;
        DecorationLeftLv.text = string.Empty;
        DecorationRightLv.text = string.Empty;
        ArmetLv.text = string.Empty;
        ArtifactLv.text = string.Empty;

        WeaponQuality.spriteName = string.Empty;
        ClothsQuality.spriteName = string.Empty;
        DecorationLeftQuality.spriteName = string.Empty;
        DecorationRightQuality.spriteName = string.Empty;
        ArmetQuality.spriteName = string.Empty;
        ArtifactQuality.spriteName = string.Empty;

        WeaponQualityBack.spriteName = string.Empty;
        ClothsQualityBack.spriteName = string.Empty;
        DecorationLeftQualityBack.spriteName = string.Empty;
        DecorationRightQualityBack.spriteName = string.Empty;
        ArmetQualityBack.spriteName = string.Empty;
        ArtifactQualityBack.spriteName = string.Empty;

		WeaponQua.spriteName = string.Empty;
		ClothsQua.spriteName = string.Empty;
		DecorationLeftQua.spriteName = string.Empty;
		DecorationRightQua.spriteName = string.Empty;
		ArmetQua.spriteName = string.Empty;

        Name.text = string.Empty;
        Lv.text = string.Empty;
        Hp.text = string.Empty;
        Atk.text = string.Empty;
        Def.text = string.Empty;
        Fq.text = string.Empty;
        Mk.text = string.Empty;
        AtkDistance.text = string.Empty;
        BattlePower.text = string.Empty;
    }

    /// <summary>
    /// Runes are shown only when viewing another player. For the user's own heroes the rune slots
    /// are left as they are.
    /// </summary>
    private void ShowRune()
    {
        if (!HeroToBattleFrame.Instance.ViewOthersHeros)
        {
            return;
        }
        List<view.PBViewUserRune> list = HeroToBattleFrame.Instance.OtherRunes;
        for (int i = 0; i < list.Count; i++)
        {
            // Needs at least as many rune slots as runes. Each filled slot gets the rune's gid and
            // quality, and is made visible.
            SelectedRunes[i].RefreshRuneItem(list[i].runeGid, list[i].quality);
            SelectedRunes[i].gameObject.SetActive(true);
        }
        // Slots past the last rune are hidden, so runes from a previously viewed player do not
        // remain on screen.
        for (int i = list.Count; i < SelectedRunes.Length;i++)
        {
            SelectedRunes[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the five equipment slots and the artifact slot. Own heroes get their items from the
    /// item data system along with state markers. Opponents get their items from GetEquip and no
    /// markers.
    /// </summary>
    private void SetHeroEquip(PBViewHero Hero)
    {
        // Every marker is hidden first, so markers left from the previously shown hero cannot
        // remain on screen.
        ArmetAdd.gameObject.SetActive(false);
        ArtifactAdd.gameObject.SetActive(false);
        DecorationLeftAdd.gameObject.SetActive(false);
        DecorationRightAdd.gameObject.SetActive(false);
        ClothAdd.gameObject.SetActive(false);
        WeaponAdd.gameObject.SetActive(false);

        ArmetIndicator.gameObject.SetActive(false);
        DecorationLeftIndicator.gameObject.SetActive(false);
        DecorationRightIndicator.gameObject.SetActive(false);
        ClothIndicator.gameObject.SetActive(false);
        WeaponIndicator.gameObject.SetActive(false);

        ArmetGem.gameObject.SetActive(false);
        DecorationLeftGem.gameObject.SetActive(false);
        DecorationRightGem.gameObject.SetActive(false);
        ClothGem.gameObject.SetActive(false);
        WeaponGem.gameObject.SetActive(false);

        DataSysItem ItemData = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);

        // A zero id means the weapon slot is empty.
        if (Hero.weaponId != 0)
        {
            PBViewEquip viewEquip;
            if (!HeroToBattleFrame.Instance.ViewOthersHeros)
            {
                viewEquip = ItemData.GetEquip(Hero.weaponId);
                // State 1 shows the gem marker and state 2 the indicator marker. Any other state
                // shows neither.
                int state = UIUtils.GetEquipState(viewEquip);
                if (state == 1)
                {
                    WeaponGem.gameObject.SetActive(true);
                }
                else if (state == 2)
                {
                    WeaponIndicator.gameObject.SetActive(true);
                }
            }
            else
            {
                // 获取对手的装备
                viewEquip = GetEquip(Hero.weaponId);
            }
            // The icon and level come from the config and the item. The frame and background then
            // follow quality: 1 white, 2 green, 3 blue, and 4 or higher purple. A quality of 0 or
            // below matches no branch, so those two sprites keep their previous names.
            PBEquipConf Conf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);//获取装备信息
            if (Conf == null)
            {
                UICommon.ShowMessageBox("error Equip conf");
            }
            Weapon.spriteName = Conf.icon;
            // The zero-based item level is shown one higher, so level 4 reads "Lv5".
            WeaponLv.text = "Lv" + (viewEquip.level + 1);
            int temp = Conf.quality;
            if (temp > 4)
            {
                temp = 4;
            }
            //判断武器的品质 并设置UI显示的边框和底框
            if (Conf.quality == 1)
            {
                WeaponQuality.spriteName = "panel_white";
				WeaponQualityBack.spriteName = "icon_baidi";
            }
            else if (Conf.quality == 2)
            {
				WeaponQuality.spriteName = "panel_green";
				WeaponQualityBack.spriteName = "icon_lvdi";
            }
            if (Conf.quality == 3)
            {
				WeaponQuality.spriteName = "panel_blue";
				WeaponQualityBack.spriteName = "icon_landi";
            }
            else if (Conf.quality >= 4)
            {
				WeaponQuality.spriteName = "panel_purple";
				WeaponQualityBack.spriteName = "icon_zidi";
            }
			// The decoration sprite depends on both quality and distinction level and is set for
			// every quality.
			WeaponQua.spriteName = UIUtils.GetFrameDecorationForEquip(Conf.quality, Conf.distinctionLevel);
        }
        else
        {
            // The empty-slot path blanks the icon, frame, background, level and decoration
            // sprites.
            Weapon.spriteName = string.Empty;
            WeaponQuality.spriteName = string.Empty;
            WeaponQualityBack.spriteName = string.Empty;

            WeaponLv.text = string.Empty;
	        WeaponQua.spriteName = string.Empty;
            
            // The add marker appears only for the user's own hero and only when HasEquip reports
            // an item for slot index 1, the weapon.
            if (!HeroToBattleFrame.Instance.ViewOthersHeros && HasEquip(1))
            {
                WeaponAdd.gameObject.SetActive(true);
            }
        }
        // The cloth slot follows the same steps as the weapon, using HasEquip index 2 when empty.
        if (Hero.clothId != 0)
        {
            PBViewEquip viewEquip;
            if (!HeroToBattleFrame.Instance.ViewOthersHeros)
            {
                viewEquip = ItemData.GetEquip(Hero.clothId);
                int state = UIUtils.GetEquipState(viewEquip);
                if (state == 1)
                {
                    ClothGem.gameObject.SetActive(true);
                }
                else if (state == 2)
                {
                    ClothIndicator.gameObject.SetActive(true);
                }
            }
            else
            {
                // 获取对手的装备
                viewEquip = GetEquip(Hero.clothId);
            }
            PBEquipConf Conf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
            Cloths.spriteName = Conf.icon;
            ClothsLv.text = "Lv" + (viewEquip.level + 1);
            int temp = Conf.quality;
            if (temp > 4)
            {
                temp = 4;
            }
            if (Conf.quality == 1)
            {
                ClothsQuality.spriteName = "panel_white";
				ClothsQualityBack.spriteName = "icon_baidi";
            }
            else if (Conf.quality == 2)
            {
				ClothsQuality.spriteName = "panel_green";
				ClothsQualityBack.spriteName = "icon_lvdi";
            }
            if (Conf.quality == 3)
            {
                ClothsQuality.spriteName = "panel_blue";
				ClothsQualityBack.spriteName = "icon_landi";
            }
            else if (Conf.quality >= 4)
            {
				ClothsQuality.spriteName = "panel_purple";
				ClothsQualityBack.spriteName = "icon_zidi";
            }
			ClothsQua.spriteName = UIUtils.GetFrameDecorationForEquip(Conf.quality, Conf.distinctionLevel);
        }
        else
        {
            Cloths.spriteName = string.Empty;
            ClothsQuality.spriteName = string.Empty;
            ClothsQualityBack.spriteName = string.Empty;
            ClothsLv.text = string.Empty;
	        ClothsQua.spriteName = string.Empty;
            if (!HeroToBattleFrame.Instance.ViewOthersHeros && HasEquip(2))
            {
                ClothAdd.gameObject.SetActive(true);
            }
        }
        // The left decoration follows the same steps, using HasEquip index 5 when empty.
        if (Hero.decorationLeftId != 0)
        {
            PBViewEquip viewEquip;
            if (!HeroToBattleFrame.Instance.ViewOthersHeros)
            {
                viewEquip = ItemData.GetEquip(Hero.decorationLeftId);
                int state = UIUtils.GetEquipState(viewEquip);
                if (state == 1)
                {
                    DecorationLeftGem.gameObject.SetActive(true);
                }
                else if (state == 2)
                {
                    DecorationLeftIndicator.gameObject.SetActive(true);
                }
            }
            else
            {
                // 获取对手的装备
                viewEquip = GetEquip(Hero.decorationLeftId);
            }
               
            PBEquipConf Conf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
            DecorationLeft.spriteName = Conf.icon;
            DecorationLeftLv.text = "Lv" + (viewEquip.level + 1);
            int temp = Conf.quality;
            if (temp > 4)
            {
                temp = 4;
            }
            if (Conf.quality == 1)
            {
                DecorationLeftQuality.spriteName = "panel_white";
				DecorationLeftQualityBack.spriteName = "icon_baidi";
            }
            else if (Conf.quality == 2)
            {
				DecorationLeftQuality.spriteName = "panel_green";
				DecorationLeftQualityBack.spriteName = "icon_lvdi";
            }
            if (Conf.quality == 3)
            {
                DecorationLeftQuality.spriteName = "panel_blue";
				DecorationLeftQualityBack.spriteName = "icon_landi";
            }
            else if (Conf.quality >= 4)
            {
				DecorationLeftQuality.spriteName = "panel_purple";
				DecorationLeftQualityBack.spriteName = "icon_zidi";
            }
			DecorationLeftQua.spriteName = UIUtils.GetFrameDecorationForEquip(Conf.quality, Conf.distinctionLevel);
        }
        else
        {
            DecorationLeft.spriteName = string.Empty;
            DecorationLeftQuality.spriteName = string.Empty;
            DecorationLeftQualityBack.spriteName = string.Empty;

            DecorationLeftLv.text = string.Empty;
	        DecorationLeftQua.spriteName = string.Empty;
            // Index 5 is the left decoration, and HasEquip checks it against the shared decoration
            // list.
            if (!HeroToBattleFrame.Instance.ViewOthersHeros && HasEquip(5))
            {
                DecorationLeftAdd.gameObject.SetActive(true);
            }
        }
        // The right decoration follows the same steps, using HasEquip index 4 when empty.
        if (Hero.decorationRightId != 0)
        {
            PBViewEquip viewEquip;
            if (!HeroToBattleFrame.Instance.ViewOthersHeros)
            {
                viewEquip = ItemData.GetEquip(Hero.decorationRightId);
                int state = UIUtils.GetEquipState(viewEquip);
                if (state == 1)
                {
                    DecorationRightGem.gameObject.SetActive(true);
                }
                else if (state == 2)
                {
                    DecorationRightIndicator.gameObject.SetActive(true);
                }
            }
            else
            {
                // 获取对手的装备
                viewEquip = GetEquip(Hero.decorationRightId);
            }
            PBEquipConf Conf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
            DecorationRight.spriteName = Conf.icon;
            DecorationRightLv.text = "Lv" + (viewEquip.level + 1);
            int temp = Conf.quality;
            if (temp > 4)
            {
                temp = 4;
            }
            if (Conf.quality == 1)
            {
                DecorationRightQuality.spriteName = "panel_white";
				DecorationRightQualityBack.spriteName = "icon_baidi";
            }
            else if (Conf.quality == 2)
            {
				DecorationRightQuality.spriteName = "panel_green";
				DecorationRightQualityBack.spriteName = "icon_lvdi";
            }
            if (Conf.quality == 3)
            {
                DecorationRightQuality.spriteName = "panel_blue";
				DecorationRightQualityBack.spriteName = "icon_landi";
            }
            else if (Conf.quality >= 4)
            {
				DecorationRightQuality.spriteName = "panel_purple";
				DecorationRightQualityBack.spriteName = "icon_zidi";
            }
			DecorationRightQua.spriteName = UIUtils.GetFrameDecorationForEquip(Conf.quality, Conf.distinctionLevel);
        }
        else
        {
            DecorationRight.spriteName = string.Empty;
            DecorationRightQuality.spriteName = string.Empty;
            DecorationRightQualityBack.spriteName = string.Empty;
            DecorationRightLv.text = string.Empty;
	        DecorationRightQua.spriteName = string.Empty;
            if (!HeroToBattleFrame.Instance.ViewOthersHeros && HasEquip(4))
            {
                DecorationRightAdd.gameObject.SetActive(true);
            }
        }
        // The armet follows the same steps, using HasEquip index 3 when empty.
        if (Hero.armetId != 0)
        {
            PBViewEquip viewEquip;
            if (!HeroToBattleFrame.Instance.ViewOthersHeros)
            {
                viewEquip = ItemData.GetEquip(Hero.armetId);
                int state = UIUtils.GetEquipState(viewEquip);
                if (state == 1)
                {
                    ArmetGem.gameObject.SetActive(true);
                }
                else if (state == 2)
                {
                    ArmetIndicator.gameObject.SetActive(true);
                }
            }
            else
            {
                // 获取对手的装备
                viewEquip = GetEquip(Hero.armetId);
            }
                
            PBEquipConf Conf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
            Armet.spriteName = Conf.icon;
            ArmetLv.text = "Lv" + (viewEquip.level + 1);
            int temp = Conf.quality;
            if (temp > 4)
            {
                temp = 4;
            }
            if (Conf.quality == 1)
            {
                ArmetQuality.spriteName = "panel_white";
				ArmetQualityBack.spriteName = "icon_baidi";
            }
            else if (Conf.quality == 2)
            {
				ArmetQuality.spriteName = "panel_green";
				ArmetQualityBack.spriteName = "icon_lvdi";
            }
            if (Conf.quality == 3)
            {
                ArmetQuality.spriteName = "panel_blue";
				ArmetQualityBack.spriteName = "icon_landi";
            }
            else if (Conf.quality >= 4)
            {
				ArmetQuality.spriteName = "panel_purple";
				ArmetQualityBack.spriteName = "icon_zidi";
            }
			ArmetQua.spriteName = UIUtils.GetFrameDecorationForEquip(Conf.quality, Conf.distinctionLevel);
        }
        else
        {
            Armet.spriteName = string.Empty;
            ArmetQuality.spriteName = string.Empty;
            ArmetQualityBack.spriteName = string.Empty;
            ArmetLv.text = string.Empty;
	        ArmetQua.spriteName = string.Empty;
            if (!HeroToBattleFrame.Instance.ViewOthersHeros && HasEquip(3))
            {
                ArmetAdd.gameObject.SetActive(true);
            }
        }
        // Artifacts are identified by config gid rather than by item id, and they have no state
        // markers.
        if (Hero.artifactGid != 0)
        {
            PBArtifactConf Conf = App.Game.ConfigureMgr.GetArtifactConf(Hero.artifactGid);
            if (Conf != null)
            {
                // Artifact icons live in their own atlas, so the atlas is switched before the
                // sprite name is set.
                Artifact.atlas = this.ArtifactAtlas;
                Artifact.spriteName = Conf.icon;
                
                int level = 0;
                // The level comes from the other player's artifact data. When there is none, it
                // stays 0 and is shown as "Lv1".
                PBViewUserArtifactSkill viewArtifactSkill = HeroToBattleFrame.Instance.GetOtherArtifact(Hero.artifactGid);
                if (viewArtifactSkill != null)
                {
                    level = viewArtifactSkill.level;
                }

                ArtifactLv.text = "Lv" + (level+ 1);
                // Frame and background names come from RichIconView by quality rather than from
                // the per-slot names used above. If the artifact config is missing, all artifact
                // sprites keep their previous values.
                ArtifactQuality.spriteName = RichIconView.GetIconFrameNameOfQulity(Conf.quality);
                ArtifactQualityBack.spriteName = RichIconView.GetIconBgNameOfQuality(Conf.quality);
            }
        }
        else
        {
            // The add marker for an empty artifact slot depends on HasArt.
            Artifact.spriteName = string.Empty;
            ArtifactQuality.spriteName = string.Empty;
            ArtifactQualityBack.spriteName = string.Empty;
            ArtifactLv.text = string.Empty;
            if (!HeroToBattleFrame.Instance.ViewOthersHeros && HasArt())
            {
                ArtifactAdd.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns true if any equipped item of the user's own hero has a state above 0, which covers
    /// both gem (1) and indicator (2) states. Unequipped slots count as state 0.
    /// </summary>
    public static bool CanEquipUpgrade(PBViewHero Hero)
    {
        bool CanUpgrade = false;
        DataSysItem ItemData = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
        PBViewEquip viewEquip;

        int armetState = 0;
        int wearState = 0;
        int caestusLeft = 0;
        int caestusRight = 0;
        int hoseState = 0;
        // Slots are treated as equipped only for positive ids here, whereas SetHeroEquip checks
        // for ids other than zero.
        if (Hero.armetId > 0)
        {
            viewEquip = ItemData.GetEquip(Hero.armetId);
            armetState = UIUtils.GetEquipState(viewEquip);
        }
        if (Hero.weaponId > 0)
        {
            viewEquip = ItemData.GetEquip(Hero.weaponId);
            wearState = UIUtils.GetEquipState(viewEquip);
        }
        if (Hero.decorationLeftId > 0)
        {
            viewEquip = ItemData.GetEquip(Hero.decorationLeftId);
            caestusLeft = UIUtils.GetEquipState(viewEquip);
        }
        if (Hero.decorationRightId > 0)
        {
            viewEquip = ItemData.GetEquip(Hero.decorationRightId);
            caestusRight = UIUtils.GetEquipState(viewEquip);
        }
        if (Hero.clothId > 0)
        {
            viewEquip = ItemData.GetEquip(Hero.clothId);
            hoseState = UIUtils.GetEquipState(viewEquip);
        }
        CanUpgrade = armetState > 0 || wearState > 0 || caestusLeft > 0 || caestusRight > 0 || hoseState > 0;
        return CanUpgrade;
    }
    /// <summary>
    /// Decides whether a hero should carry an attention marker. The checks are an empty slot with a
    /// usable item for it, an empty artifact slot when HasArt is true, or any upgradeable
    /// equipment.
    /// </summary>
    public static bool GetIndicatorFlag(PBViewHero Hero)
    {
        // Heroes at level 0 never get the marker, whatever their equipment.
        if (Hero.level == 0)
        {
            return false;
        }
        // The slot indexes match SetHeroEquip: 1 weapon, 2 cloth, 3 armet, 4 right decoration and
        // 5 left decoration. The || chain stops at the first true condition, so CanEquipUpgrade
        // runs only if no empty slot qualified.
        if (((Hero.weaponId == 0 && HasEquip(1)) || (Hero.clothId == 0 && HasEquip(2)) ||
             (Hero.armetId == 0 && HasEquip(3)) ||
             (Hero.decorationRightId == 0 && HasEquip(4)) || (Hero.decorationLeftId == 0 && HasEquip(5)) ||
             (Hero.artifactGid == 0 && HasArt()) || CanEquipUpgrade(Hero)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps a slot index to the matching list in the item data system and asks GetCanUseEquip
    /// whether it holds a usable item.
    /// </summary>
    public static bool HasEquip(int ChangeEquipIndex)
    {
        DataSysItem ItemData = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
        bool HasEquip = false;
        if (ChangeEquipIndex == 1)
        {
            HasEquip = GetCanUseEquip(ItemData.GetWeaponList());
        }
        else if (ChangeEquipIndex == 2)
        {
            HasEquip = GetCanUseEquip(ItemData.GetArmorList());
        }
        else if (ChangeEquipIndex == 3)
        {
            HasEquip = GetCanUseEquip(ItemData.GetHelmetList());
        }
        else if (ChangeEquipIndex == 4)
        {
            // Both decoration slots, 4 and 5, check the same decoration list.
            HasEquip = GetCanUseEquip(ItemData.GetDecorationList());
        }
        else if (ChangeEquipIndex == 5)
        {
            HasEquip = GetCanUseEquip(ItemData.GetDecorationList());
        }
        // Any index outside 1 to 5 gives false.
        return HasEquip;
    }

    public static bool HasArt()
    {
        bool HasArt = false;
        return HasArt;
    }
    public static bool GetCanUseEquip(List<UIGameItem> equipList)
    {
        bool HasEquip = false;
        DataSysItem ItemData = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
        ItemData.ReBuildBagList();

        return HasEquip;
    }
    /// <summary>
    /// Opens the glyph frame through the GUI frame manager.
    /// </summary>
    public void OnGlyphClick()
    {
        App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroGlyphFrame);
    }
}
