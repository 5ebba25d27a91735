/*
 * Gathers every reference the recruit result screen uses as public Inspector fields. These are
 * three atlases plus an item atlas, the reward icon, name and star widgets, soul and fragment
 * icons, the main, UI and building cameras, effect objects and button roots. It also holds timing
 * and shake tuning values for the ten-recruit reveal. Nothing is computed here: Awake registers
 * the GameObject with the CodeUpdateManager singleton keyed by class name, and Start is empty.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
using UnityEngine.UI;

public class XDataBistroLotteryFrameWrapper : MonoBehaviour
{
    #region Components
    public UIAtlas RalrorexAtlas;
    public UIAtlas ArtifactAtlas;
    public UILabel ChangeToSoul;
    public UILabel ContinueLabel;
    public GameObject recruitButton;
    public UILabel GetHeroLeftTime;
    public UIAtlas HeroAtlas;
    public GameObject HeroRoot;
    public GameObject HeroStar;
    public GameObject HeroStarParent;
    public UISprite Icon;
    public GameObject SoulIcon;
    public GameObject EquipFragmentIcon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;
    public UISprite IconDecoration;
    public UILabel ItemNum;
    public GameObject IconGameObject;
    public UIAtlas ItemAtlas;
    public GameObject Mojo;
    public UILabel MojoNum;
    public GameObject RewardGrid;
    public GameObject RewardItem;
    public UILabel RewardName;
    public UILabel RewardDesc;
    public GameObject Star;
    public GameObject StarFlag;
    public GameObject StarParent;
    public GameObject oneShootEffect;
    public GameObject TenRecruitEffect1;
    public GameObject TenRecruitEffect2;
    public GameObject soulDes;
    public UILabel soulNum;
    public GameObject ArtifactBoarder;
    public UILabel UserGoldLabel;
    public UILabel UserMojoLabel;
    public GameObject leftPanel;
    public UISprite HeroStarLevel;
    public UISprite RewardIcon;
    public UISprite RewardIconBackground;
    #endregion
    void Awake()
    {
        // Awake runs once, before any Start, so the registration under this class's name happens
        // before the first frame of this component.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {
    }
    #region Variables
    /// <summary>
    /// By default the model delay is 4 and the UI delay is 5, one apart. Both are serialized, so
    /// the saved prefab values are the ones actually in effect if they differ from these.
    /// </summary>
    public float HeroShowHeroModelTimeDelay = 4f;
    public float HeroShowUITimeDelay = 5f;
    /// <summary>
    /// Each camera is a plain field that must be wired in the Inspector, and an unassigned one is
    /// null at runtime.
    /// </summary>
    public Camera mainCamera;
    public Camera uiCamera;
    public Camera buildingCamera;
    public UIPanel maskPanel;
    public GameObject lightObj;
    public GameObject skipButton;
    public GameObject rightPanel;
    public GameObject confirmButton;
    public GameObject buttonsRoot;
    public GameObject heroTavernAdvanceEffect;
    public GameObject heroGo;
    public GameObject FragmentPieceIcon;
    public GameObject SoulPieceIcon;
    public GameObject ArtifactFrame;
    public GameObject IconLight;
    public UILabel BuyItemDesc;
    public UILabel BuyItemCongratulationText;
    public GameObject ShareBtn;
    public float TenRecruitIconShowDelay = 0.3f;
    public float TenRecruitIconTransDuration = 0.3f;
    public float TenRecruitIconShakeDuration = 0.3f;
    /// <summary>
    /// Vector3 is serializable, so the (0.1, 0.1, 0.1) shake default can be overridden per prefab
    /// just like the three 0.3f floats above.
    /// </summary>
    public Vector3 TenRecruitIconShakeAmount = new Vector3(0.1f, 0.1f, 0.1f);
    #endregion
}
