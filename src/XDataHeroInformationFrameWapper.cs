/*
 * Holds the inspector-assigned references for a large hero information frame: hero labels, tabs,
 * equipment objects, tween arrays, skill groups, soldier displays, master and glyph panels, and
 * effect objects. The class contains no logic that reads these fields. Awake passes the runtime
 * type name and this GameObject to CodeUpdateManager's bind. The two public parameterless methods
 * have empty bodies. Because every field is public, Unity serializes it, and its inspector value
 * is what the field holds at runtime.
 */
using UnityEngine;

public class XDataHeroInformationFrameWapper : MonoBehaviour
{
    public UILabel Desc;
    public UILabel Name;
    public UILabel Lv;

    public GameObject IconView;

    public GameObject AttrTab;
    public GameObject SkillTab;
    public GameObject GroupTab;
    public GameObject Shadow;
	public GameObject[] HeroEquips;
	
	/// <summary>
	/// One TweenPosition array for each of five equipment slots and five stat names, each ordered
	/// as set in the inspector. The lengths of these arrays are independent of each other.
	/// </summary>
	public TweenPosition[] WeaponAttTweens;
	public TweenPosition[] ClothAttTweens;
	public TweenPosition[] ArmetAttTweens;
	public TweenPosition[] DecorationLeftAttTweens;
	public TweenPosition[] DecorationRightAttTweens;
    public TweenPosition[] AtkAttTweens;
    public TweenPosition[] DefAttTweens;
    public TweenPosition[] HpAttTweens;
    public TweenPosition[] FqAttTweens;
    public TweenPosition[] MkAttTweens;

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

	public XDataHeroCameraController heroCameraController;

    /// <summary>
    /// Four skill groups repeat the same shape: a GameObject, an icon sprite and a Hit sprite,
    /// numbered 1 to 4 as separate fields rather than an array.
    /// </summary>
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
    public XDataGUIShowAnim guiShowAnim;

    public UISprite HeroTypeIcon;

    public GameObject SkillUpgradeEffect;

	public GameObject AllEquipUp;

    /// <summary>
    /// The soldier arrays are parallel by index as far as the inspector makes them.
    /// Soldier0AttributeNameLabels pairs with Solider0AttributeValueLabels, and
    /// Soldier1AttributeNameLabels pairs with Soldier1AttributeValueLabels.
    /// </summary>
    public UILabel[] SoldierNameLabels;
    public UILabel[] SoldierDescriptionLabels;
    public UILabel[] Soldier0AttributeNameLabels;
    public UILabel[] Solider0AttributeValueLabels;
    public UILabel[] Soldier1AttributeNameLabels;
    public UILabel[] Soldier1AttributeValueLabels;
    public GameObject[] SoldierAttributeGroups;
    public GameObject[] SoldierOpenLevelPrompts;
    public UISprite[] SoldierAvatars;
    public UILabel SoldierLevelLabel;
    public UILabel SoldierPriceValueLabel;
    public GameObject[] SoldierUpgradeObjs;
    public GameObject SoldierTrainButton;

    /// <summary>
    /// Three panel objects; the class itself never switches between them.
    /// </summary>
    public GameObject PanelObj;
    public GameObject MasterPanelObj;
    public GameObject GlyphPanelObj;

    /// <summary>
    /// The Master labels are separate from the hero stat labels Hp to Mk above.
    /// </summary>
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
    public GameObject SoldierIndicator;
    public GameObject GotoShop;  
    public GameObject HeroInfo;
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }

    void Start()
    {
    }

  
    /// <summary>
    /// A public parameterless method, a shape that an NGUI EventDelegate can target by name from
    /// the inspector. Its body is empty.
    /// </summary>
    public void OnSoldierUpgrade()
    {
    }

    public void OnHeroMaster()
    {
    }
}
