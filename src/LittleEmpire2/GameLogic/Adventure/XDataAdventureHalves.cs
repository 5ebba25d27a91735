/*
 * Unity components for the adventure screens: chapter and level buttons, the chest info board, the
 * level canvas, list items, the menu button and sweep results. Each one's Awake registers its
 * GameObject with the CodeUpdateManager singleton, keyed by the runtime class name, and every
 * Start is empty. Apart from that, most of the classes only hold references assigned in the
 * inspector. The exceptions are the chest board, which forwards a button press to a sibling
 * component, and the level canvas, which records itself in a static field. The key from
 * GetType().Name has no namespace, so the two close-button classes declared in
 * LittleEmpire2.GameLogic.Adventure bind under their bare class names.
 */
using ProtoBuf;

using ProtoBuf.Meta;

using ProtoBuf.Serializers;

using UnityEngine;



public class XDataAdventureChapterButton : MonoBehaviour

{

  public GameObject LockedObj;

  public GameObject OpenObj;

  public GameObject IndicatorObj;

  public GameObject EliteIndicatorObj;

  public UILabel StarLabel;

  public UILabel NameLabel;

  public UISprite StarSprite;

  public UISprite FrameSprite;

  public UISprite LockSprite;

  public UISprite EliteAvatar;

  public UILabel LockedLabel;

  public GameObject ChestIndicator;

  public GameObject RankingGroupObj;

  public GameObject EliteGroupObj;

  public UILabel LockLabel;


  /// <summary>
  /// Awake runs once per component instance, before its Start, and only after its GameObject is
  /// active. GetType() returns the runtime type, so a subclass attached instead would bind under
  /// its own name, not XDataAdventureChapterButton.
  /// </summary>
  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}




namespace LittleEmpire2.GameLogic.Adventure

{
  public class XDataAdventureChapterCloseBtn : MonoBehaviour

  {

    void Awake()

    {

              // The enclosing namespace does not reach the key: GetType().Name yields only
              // XDataAdventureChapterCloseBtn, the same string a global class with that name would
              // produce.
              SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

    }


    void Start()

    {


    }

  }

}


public class XDataAdventureChestInfoBoard : MonoBehaviour

{

  public UILabel EarnedStarLabel;

  public UILabel TotalStarLabel;

  public GameObject[] GlowObjs;

  public UISprite[] ChestIcons;

  public UILabel[] StarCountLabels;

  public UISprite StarProgressBar;


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  /// <summary>
  /// It is public so a UI event can target it. It looks up AdventureChestInfoBoard on this same
  /// GameObject at each press and hands the press to it. If no such component is attached,
  /// GetComponent yields null and the call throws.
  /// </summary>
  public void OnChestButton()

  {

            GetComponent<AdventureChestInfoBoard>().OnChestButton();

  }


  void Start()

  {


  }

}



public class XDataAdventureHost : MonoBehaviour

{

  public Transform WorldTransform;


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}


public class XDataAdventureLevelButton : MonoBehaviour

{

  public UILabel LevelLabel;

  public UISprite AvatarSprite;

  public UISprite FrameSprite;

  public UISprite BackgroundSprite;

  public UISprite DotSprite;

  public GameObject LockObj;

  public GameObject QuestionObj;

  public GameObject IndicatorObj;

  public GameObject IndicatorEffectObj;

  public GameObject NormalLevelGroup;

  public GameObject NonNormalLevelGroup;

  public UISprite NonNormalLevelSprite;

  public GameObject NonNormalLevelGlowObj;

  public GameObject EliteLevelGroup;

  public GameObject BossLevelGroup;

  public GameObject NonBossLevelGroup;

  public GameObject NonBossGlowObj;

  public GameObject BossGlowObj;

  public UITweener NonBossLevelTweener;

  public UITweener BossLevelTweener;

  public Transform ArrowWidgetTrans;

  public UISprite[] Stars;

  public GameObject StarGroupObj;

  public GameObject NavigateIndicatorObj;


  /// <summary>
  /// Unity creates components itself, so this constructor and the static one below run when the
  /// type is instantiated or first used, before Awake. Both are empty, so setup for each instance
  /// happens in Awake.
  /// </summary>
  public XDataAdventureLevelButton()

  {

  }

  static XDataAdventureLevelButton()

  {

  }


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}



public class XDataAdventureLevelCanvas : MonoBehaviour

{

  /// <summary>
  /// Being static, it is one reference shared by all canvases. The constructor sets it, so it names
  /// the most recently constructed instance. Nothing here clears it when that instance is
  /// destroyed.
  /// </summary>
  public static XDataAdventureLevelCanvas XDataActiveCanvas;

  public XDataAdventureLevelButton LevelButton;

  public UILabel ChapterTitleLabel;

  public GameObject LevelEdgeGroup;

  public LineRenderer LevelEdgeRenderer;

  public LineRenderer UnpassedLevelEdgeRenderer;


  public XDataAdventureLevelCanvas()

  {

    XDataActiveCanvas = this;

  }


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}




namespace LittleEmpire2.GameLogic.Adventure

{

  public class XDataAdventureLevelCloseBtn : MonoBehaviour

  {

    void Awake()

    {

              SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

    }


    void Start()

    {


    }

  }

}



public class XDataAdventureListItem : MonoBehaviour

{

  public UILabel TitleLabel;

  public UILabel OpenLevelLabel;

  public UILabel DifficultLabel;

  public UISprite BossIcon;

  public UISprite BossFrame;

  public UISprite BossBg;

  public UIButton GoFightButton;

  public GameObject LockGroupObj;

  public GameObject UnopenLabelObj;

  public GameObject[] BackgroundObjs;


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}


public class XDataAdventureMenuButton : MonoBehaviour

{

  public Transform ButtonGroup;


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}



public class XDataAdventureSweepRewardItem : MonoBehaviour

{

  public XDataItemIcon RewardIcon;

  public XDataItemFrame FrameSprite;

  public XDataItemBackground BackgroundSprite;

  public UILabel RewardLabel;

  public UISprite SpecialGlyphFrame;

  public UISprite SpecialGlyphIcon;

  public GameObject SoulIndicatorObj;

  public GameObject EquipFragmentIndicatorObj;

  public GameObject ArtifactIndicatorObj;


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}



public class XDataAdventureSweepRound : MonoBehaviour

{

  /// <summary>
  /// Because this is a public const, the value 100 is copied into the code that reads it when that
  /// code is built. Other assemblies keep the old value until they are rebuilt, and the same holds
  /// for BottomBackgroundOffset.
  /// </summary>
  public const float HeaderHeight = 100f;

  public const float BottomBackgroundOffset = 120f;

  public UILabel TitleLabel;

  public UILabel EXLabel;

  public UILabel GoldLabel;

  public GameObject RewardItemObj;

  public UIGrid Grid;

  public Transform BottomBackgroundTrans;

  public UITweener HeaderTweener;

  public GameObject NoRewardIndicatorObj;


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}
