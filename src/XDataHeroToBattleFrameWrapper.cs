/*
 * Holds the references for a hero-to-battle frame: per-slot equipment sprites and labels,
 * attribute tweens, hero stat labels, models, grids and three cameras. Nothing in this class reads
 * the fields; Awake passes the runtime type name and this GameObject to CodeUpdateManager's bind.
 */
using UnityEngine;

public class XDataHeroToBattleFrameWrapper : MonoBehaviour
{
	/// <summary>
	/// Artifact has an Add sprite but no Indicator or Gem sprite. The other five slots have all
	/// three.
	/// </summary>
	public UISprite ArmetAdd;
    public UISprite ArtifactAdd;
    public UISprite DecorationLeftAdd;
    public UISprite DecorationRightAdd;
    public UISprite ClothAdd;
    public UISprite WeaponAdd;
    public UISprite ArmetIndicator;
    public UISprite DecorationLeftIndicator;
    public UISprite DecorationRightIndicator;
    public UISprite ClothIndicator;
    public UISprite WeaponIndicator;

    public UISprite ArmetGem;
    public UISprite DecorationLeftGem;
    public UISprite DecorationRightGem;
    public UISprite ClothGem;
    public UISprite WeaponGem;

	/// <summary>
	/// One tween array for each of five equipment slots plus HeroAttTweens; the artifact has no
	/// tween array.
	/// </summary>
	public TweenPosition[] WeaponAttTweens;
	public TweenPosition[] ClothAttTweens;
	public TweenPosition[] ArmetAttTweens;
	public TweenPosition[] DecorationLeftAttTweens;
	public TweenPosition[] DecorationRightAttTweens;
	public TweenPosition[] HeroAttTweens;
	
	/// <summary>
	/// Each equipment slot repeats the same set of fields: an icon sprite, a Lv label, and Quality
	/// and QualityBack sprites. Armet, Cloths, the decorations and Weapon also have a Qua sprite;
	/// Artifact has no Qua sprite but has its own ArtifactAtlas.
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
	/// <summary>
	/// UnityEngine.GameObject is the same type as GameObject under the using directive; the
	/// qualified form changes nothing.
	/// </summary>
	public UnityEngine.GameObject Grid;
	public UnityEngine.GameObject GridHeroGroup;
	public UnityEngine.GameObject HeroAttr;
	public UILabel HeroCom1;

	public UILabel HeroCom2;

	public UILabel HeroCom3;

	public UILabel HeroCom4;

	public UnityEngine.GameObject HeroDesc;

	public UnityEngine.GameObject HeroEquip;

	public UnityEngine.GameObject HeroGroupDesc;
	public UnityEngine.GameObject HeroGroupItem;
	public UnityEngine.GameObject HeroItem;

	public UnityEngine.GameObject HeroModel;

	public UnityEngine.GameObject HeroModelItem;

	public UnityEngine.GameObject HeroModelPanel;
	public UnityEngine.GameObject HeroRoot;

	public UILabel Hp;
	public UnityEngine.GameObject IconViewArmet;
	public UnityEngine.GameObject IconViewArt;
	public UnityEngine.GameObject IconViewCloths;
	public UnityEngine.GameObject IconViewDL;
	public UnityEngine.GameObject IconViewDR;
	public UnityEngine.GameObject IconViewWeapon;
	public UILabel Lv;
	public UILabel Mk;
	
	public UnityEngine.GameObject ModelGrid;

	public UILabel Name;
	public UISprite Weapon;
	public UILabel WeaponLv;
	public UISprite WeaponQuality;
	public UISprite WeaponQualityBack;
	public UISprite WeaponQua;

	/// <summary>
	/// Three separate Camera references; nothing in this class relates them to each other.
	/// </summary>
	public UnityEngine.Camera mainCamera;
	public UnityEngine.Camera subCamera;
	public UnityEngine.Camera subCameraGui;

    public UISprite HeroTypeIcon;

	public UnityEngine.GameObject AllEquipUp;

    /// <summary>
    /// An array of XDataLotteryItem, indexed in the order set in the inspector.
    /// </summary>
    public XDataLotteryItem[] SelectedRunes;
    public UILabel MasterLv;

	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
