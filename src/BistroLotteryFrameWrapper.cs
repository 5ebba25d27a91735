/*
 * Drives the tavern recruit result screen. InitUI reads BistroLotteryFrame.Instance.rewards and
 * picks a mode from the reward count. A single reward goes to ShowReward, which either plays a 2D
 * icon reveal (StartIconShow, then FinishIconShow one second later) or a 3D hero reveal
 * (StartHeroShow loads a mesh and a texture asynchronously, then timed Invoke calls show the model
 * and bring the UI back). Several rewards build a grid in StartTenRecruit and reveal it one slot
 * at a time, each slot started from the previous tween's finish callback; a hero slot pauses the
 * chain until CloseUI resumes it through ContinueTenRecruit. eTenRecruitState,
 * tenRecruitShowIndex, cameraInCenter and the asset-loaded flags are the state these steps share,
 * and CloseUI tears down the camera, model and frames.
 */
using System;
using System.Collections.Generic;
using config;
using view;
using userconfigs;
using LittleEmpire2.Base;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.UnityEx;
using UnityEngine;
using _T = LittleEmpire2.MultilanguageMgr;
using GameApp = LittleEmpire2.App;

/// <summary>
/// The inspector references can be filled from an XDataBistroLotteryFrameWrapper on the same
/// GameObject through CopyField, which runs once, starting from Awake.
/// </summary>
public class BistroLotteryFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Atlas used for rewards that pass DataSysUser.IsItem, for both the large reveal icon and
    /// RewardIcon.
    /// </summary>
    public UIAtlas RalrorexAtlas; // 策划条

    /// <summary>
    /// Atlas used for artifacts, scrolls and artifact fragments.
    /// </summary>
    public UIAtlas ArtifactAtlas; // 饰品图集
    public UILabel ChangeToSoul; // 转化为将魂
    public UILabel ContinueLabel; // 继续  
    public GameObject recruitButton;
    public UILabel GetHeroLeftTime; // 再招募的次数
    /// <summary>
    /// Atlas used for hero rewards and for soul rewards, which show the icon of the hero the soul
    /// recruits.
    /// </summary>
    public UIAtlas HeroAtlas; // 英雄图集
    /// <summary>
    /// StartHeroShow parents the instantiated model under this object, and Drag rotates it; its
    /// position, rotation and scale are rewritten every time a model is placed.
    /// </summary>
    public GameObject HeroRoot; // 3D英雄的父亲
    /// <summary>
    /// Seconds from StartHeroShow until ShowHeroModelInHeroShow first runs; CopyField may overwrite
    /// the default with the companion component's value.
    /// </summary>
    public float HeroShowHeroModelTimeDelay = 4f; // 英雄模型出现的延时
    /// <summary>
    /// Seconds from StartHeroShow until ShowUIAfterHeroShow; with the defaults of 4 and 5, the
    /// panels fade back one second after the first attempt to place the model.
    /// </summary>
    public float HeroShowUITimeDelay = 5f; // UI延时出现
    public GameObject HeroStar; // 英雄品质边框
    public GameObject HeroStarParent; // 英雄品质计算
    public UISprite Icon; // 图标
    public GameObject SoulIcon; // 将魂碎片图标
    public GameObject EquipFragmentIcon; // 装备碎片图标

    public UISprite IconBackGound; // 背景图片
    public UISprite IconBackGoundTex; // 背景图片  
    public UISprite IconDecoration; // 边框饰品
    public UILabel ItemNum; // 物品数量
    /// <summary>
    /// FinishIconShow animates this object from local (0, 80, 0) at zero scale to (0, 300, 0) at
    /// full scale.
    /// </summary>
    public GameObject IconGameObject; // 物品复合体
    public UIAtlas ItemAtlas; // 物品图集
    public GameObject Mojo; // 魔晶消耗
    public UILabel MojoNum; // 魔晶数量
    /// <summary>
    /// Parent of the multi-reward items; PrepareUIforTenRecruit empties it before each new
    /// multi-reward run.
    /// </summary>
    public GameObject RewardGrid; // 奖励列表
    /// <summary>
    /// Template cloned once per reward in StartTenRecruit; each clone must carry a
    /// RecruitLotteryItem component and is sent a RefreshItem message with its reward.
    /// </summary>
    public GameObject RewardItem; // 一个奖励
    public UILabel RewardName; // 奖励名称
    public UILabel RewardDesc; // 奖励描述
    public UISprite RewardIcon; // 奖励图标
    public UISprite RewardIconBackground; // 奖励背景
    public GameObject Star; // 普通边框
    public GameObject StarFlag; // 英雄判断变量
    public GameObject StarParent; // 普通计算
    public GameObject oneShootEffect; // 招募某一个的时候的动画
    public GameObject TenRecruitEffect1; // 十连招募动画
    public GameObject TenRecruitEffect2; // 十连招募动画
    public GameObject soulDes; // label 将魂描述
    public UILabel soulNum; // label 将魂数量

    public GameObject ArtifactBoarder;
    public UILabel UserGoldLabel; // 用户金币
    public UILabel UserMojoLabel; // 用户魔晶


    public GameObject leftPanel;
    public Camera mainCamera;
    public Camera uiCamera;

    public Camera buildingCamera;
    public UIPanel maskPanel;
    public GameObject lightObj;
    public GameObject skipButton;
    public GameObject rightPanel;

    public GameObject confirmButton;
    public GameObject buttonsRoot; // receiveBtn、shareBtn、reacruitBtn的根目录
    public GameObject heroTavernAdvanceEffect;
    public UISprite HeroStarLevel;

    public GameObject FragmentPieceIcon; // 碎片左上角
    public GameObject SoulPieceIcon; // 将魂左上角
    public GameObject ArtifactFrame; // 饰品边框

    public UILabel BuyItemDesc; // 购买物品描述
    public GameObject IconLight; // 英雄图标背后转动的高亮
    public UILabel BuyItemCongratulationText; // 祝贺文字
    /// <summary>
    /// Delay before each grid slot starts to reveal, used by ShowNextItemInTen.
    /// </summary>
    public float TenRecruitIconShowDelay = 0.3F; // 十连招募每一个格子的显示间隔

    /// <summary>
    /// Length of the rotation, scale and position tweens for one grid slot; the rotation tween's
    /// finish starts the next slot, so this also paces the whole sequence.
    /// </summary>
    public float TenRecruitIconTransDuration = 0.3F; // 十连招募每一个格子的位移时间

    /// <summary>
    /// Camera shake length and strength for each grid slot revealed in ShowTenRecruitIcon.
    /// </summary>
    public float TenRecruitIconShakeDuration = 0.3F; // 十连招募每一个格子的震动时间

    public Vector3 TenRecruitIconShakeAmount = new Vector3(0.1f, 0.1f, 0.1f); // 震动强度
    /// <summary>
    /// Set by OnLoadAniPrefab and cleared by DestroyModel.
    /// </summary>
    bool aniLoaded;
    UnityEngine.Object aniObj;

    /// <summary>
    /// Renderer.material returns a per-renderer instance, and ShowHeroModelInHeroShow collects
    /// every such instance here so OnDestroy can destroy them.
    /// </summary>
    List<Material> materials = new List<Material>();
    float showItemDelay = 0.5f;
    float showItemDuration = 0.5f;
    float showNextItemDuration = 0.7f;

    /// <summary>
    /// Hero being shown. ShowReward sets it for hero and soul rewards, as do StartHeroShow and
    /// ShowTenRecruitHero; SetHeroModel and ShowHeroModelInHeroShow read it.
    /// </summary>
    private config.PBWarriorItemConf currentHeroConf;

    /// <summary>
    /// Set in InitUI from the reward count and advanced by the multi-reward steps; CloseUI,
    /// IsTenRecruit, OnClickGridItem and FadeUIInTenRecruit all branch on it.
    /// </summary>
    TenRecruitState eTenRecruitState;
    /// <summary>
    /// Gid of the hero whose model load has begun, or 0. While it is nonzero,
    /// ShowHeroModelInHeroShow keeps polling and HeroGoHome spawns that hero in the scene.
    /// </summary>
    private int heroType;
    /// <summary>
    /// Instantiated hero model, or null. CopyField may assign it from the companion component.
    /// </summary>
    public GameObject heroGo;
    bool meshLoaded;
    UnityEngine.Object meshObj;
    /// <summary>
    /// Index into both tenItems and BistroLotteryFrame.Instance.rewards of the slot being revealed;
    /// once it reaches tenItems.Count, ShowNextItemInTen ends the run.
    /// </summary>
    int tenRecruitShowIndex;
    /// <summary>
    /// Grid items in reward order, so tenItems[i] shows rewards[i].
    /// </summary>
    List<GameObject> tenItems = new List<GameObject>();

    /// <summary>
    /// Final local y used by UpdateIconTrans; at progress 0.5 the icon sits at 80 + (300 - 80) *
    /// 0.5 = 190.
    /// </summary>
    float targetIconY = 300f;
    bool texLoaded;
    UnityEngine.Object textureObj;

    private LogicObj heroTavern;

    /// <summary>
    /// World start and end points of the slot currently flying in; ShowTenRecruitIcon sets them and
    /// UpdateTenRecruitIcon reads them.
    /// </summary>
    Vector3 targetTenRecruitIconPos;
    Vector3 sourceTenRecruitIconPos;

    bool showTenRecruitItemDetails = false;

    /// <summary>
    /// True while the main camera is shifted +2 on x for the multi-reward layout. The lerp
    /// callbacks set and clear it, and the code that moves the camera back by 2 checks it.
    /// </summary>
    bool cameraInCenter = false;
    /// <summary>
    /// Once true, later CopyField calls return at once.
    /// </summary>
    private bool hasAssignField;
    /// <summary>
    /// Set when a grid click starts the camera lerp and cleared when the details are shown.
    /// </summary>
    bool prepareCameraInShowDetails = false;

    /// <summary>
    /// Single advance-effect instance that ShowTavernAdvanceEffect creates under the tavern;
    /// OnDestroy removes it.
    /// </summary>
    GameObject heroTavernAdvanceEffectGo;

    public GameObject ShareBtn;

    /// <summary>
    /// eSingleRecruit is one reward; eTenRecruiting means slots are still revealing; eShowHero
    /// means the sequence is paused on a hero show; eRecruitOver means every slot is shown;
    /// eShowDetails means the player is inspecting clicked slots.
    /// </summary>
    enum TenRecruitState
    {
        eSingleRecruit,
        eTenRecruiting,
        eShowHero,
        eRecruitOver,
        eShowDetails
    }

    /// <summary>
    /// Releases objects this component created that its own destruction does not remove: the
    /// advance effect instance and the material instances taken from the hero renderers.
    /// </summary>
    void OnDestroy()
    {
        if (heroTavernAdvanceEffectGo != null)
        {
            Destroy(heroTavernAdvanceEffectGo);
        }

        foreach (Material mat in materials)
        {
            Destroy(mat);
        }
        materials.Clear();
    }

    /// <summary>
    /// Keeps leftPanel over the tavern building. The building's world position is projected to
    /// screen space through the main camera, then back to world space through the UI camera, and z
    /// is zeroed to keep the panel on the UI plane. heroTavern must already be set, which InitUI
    /// does.
    /// </summary>
    void UpdateLeftUIPosition()
    {
        // Falls back to the camera tagged MainCamera when no reference was assigned.
        if (mainCamera == null)
        {
            mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        }
        Vector3 screenPosInMain = mainCamera.WorldToScreenPoint(heroTavern.Go.transform.position);

        // CopyField does nothing after its first run, so this only helps if it has not run yet.
        if (uiCamera == null)
            CopyField();
        Vector3 worldPosInUI = uiCamera.ScreenToWorldPoint(screenPosInMain);

        worldPosInUI.z = 0;
        leftPanel.transform.position = worldPosInUI;
    }

    void ShowHeroRoot()
    {
        HeroRoot.SetActive(true);
    }

    /// <summary>
    /// Closes the screen, unless a multi-reward sequence is still in eTenRecruiting or eShowHero.
    /// In that case the call resumes the sequence instead, so pressing confirm during a hero shown
    /// mid-run returns to the grid rather than leaving.
    /// </summary>
    public void CloseUI()
    {
        if (eTenRecruitState != TenRecruitState.eSingleRecruit
            && eTenRecruitState != TenRecruitState.eRecruitOver
            && eTenRecruitState != TenRecruitState.eShowDetails)
        {
            // close 时, 如果还没有重置完这次10连抽
            ContinueTenRecruit();
            return;
        }

        // Read before the frame closes: its DeActive clears the flag.
        bool returnToHeroList = BistroLotteryFrame.Instance.ReturnToHeroListOnClose;
        // Passing false as the second argument is the same call the frame manager receives in
        // every close path here.
        GameApp.Game.GUIFrameMgr.DeActive((int)GameFrameID.BistroLotteryFrame, false);
        if (heroTavern != null)
        {
            // Undoes InitUI, which moved the tavern to the HeroInfo layer.
            heroTavern.Go.SetLayerRecursively(LayerMask.NameToLayer("Default"));
        }
        // SetBuildingCamera made this camera a child of the main camera; it is detached and then
        // destroyed.
        buildingCamera.gameObject.transform.parent = null;
        Destroy(buildingCamera.gameObject);

        // DestroyModel first runs HeroGoHome, so a hero recruited in this show is spawned into the
        // scene before the model is removed.
        DestroyModel();

        if (!returnToHeroList)
        {
            // For score-exchange, item-card and adventure item-card recruits the bistro frame is
            // not reopened, because RestoreActivity opens the frames those recruits came from.
            if (! BistroFrame.Instance.IsScoreExchangeRecruit() && !BistroFrame.Instance.IsItemCardRecruit() && !BistroFrame.Instance.IsAdventureItemCardRecruit())
            {
                GameApp.Game.GUIFrameMgr.Active((int)GameFrameID.BistroFrame);
            }
            BistroFrame.fromBistroLottery = true;

            // Undoes the +2 x shift StartTenRecruit applied to the camera; cameraInCenter is
            // cleared only when the 0.5 second lerp completes.
            if (cameraInCenter)
            {
                Vector3 originPos = new Vector3(mainCamera.gameObject.transform.position.x - 2.0f,
                    mainCamera.gameObject.transform.position.y,
                    mainCamera.gameObject.transform.position.z);
                Quaternion originRotation = mainCamera.gameObject.transform.rotation;

                NormalCamAI cam = GameApp.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
                cam.LinearLerpTo(originPos, originRotation, 0.5f, () =>
                {
                    cameraInCenter = false;
                });
            }
        }
        else
        {
            // When returning to the hero list, the camera pose stored on BistroLotteryFrame is
            // applied at once rather than lerped.
            GameApp.Game.GUIFrameMgr.Active((int)GameFrameID.HeroListFrame);
            GameApp.Game.GUIFrameMgr.Active((int)GameFrameID.EquipFrame);
            NormalCamAI ai = GameApp.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            ai.Camera.UnityCamera.transform.position = BistroLotteryFrame.Instance.OriCamPos;
            ai.Camera.UnityCamera.transform.rotation = BistroLotteryFrame.Instance.OriCamRotation;
            ai.PinchBackFlag = true;
        }
        RestoreActivity();
    }

    /// <summary>
    /// Only one branch runs, checked in this order. Each branch closes hero recruit, sets the
    /// recruit mode back to normal and reopens the frames the recruit was started from; the score
    /// branch also shows a toast with the cached reward score appended to the localized text.
    /// </summary>
    void RestoreActivity()
    {
        if(BistroFrame.Instance.IsScoreExchangeRecruit())
        {
            BistroFrame.Instance.CloseHeroRecruit();
            BistroFrame.Instance.SetNormalRecruit();
            ActivityFrame.Instance.ActiveScoreLotteryActivity();
            GameApp.Game.GUIFrameMgr.Active((int)GameFrameID.IntegralShopUIFrame);
            UICommon.ShowToast(_T.GetMutiText("text_670") + ActivityFrame.Instance.CachedRewardScore.ToString(), 0);
        }
        else if(BistroFrame.Instance.IsItemCardRecruit())
        {
            BistroFrame.Instance.CloseHeroRecruit();
            BistroFrame.Instance.SetNormalRecruit();
            GameApp.Game.GUIFrameMgr.Active((int)GameFrameID.BagFrame);
        }
        else if(BistroFrame.Instance.IsAdventureItemCardRecruit())
        {
            BistroFrame.Instance.CloseHeroRecruit();
            BistroFrame.Instance.SetNormalRecruit();
            GameApp.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
            GameApp.Game.GUIFrameMgr.Active((int)GameFrameID.BagFrame);
        }
    }

    /// <summary>
    /// A visible skip button means a hero show is running, so back skips it. A visible result panel
    /// or confirm button means the result is on screen, so back closes. Otherwise, for example
    /// during icon animations, the press is only logged.
    /// </summary>
    public void OnAndroidBackButton()
    {
        if (skipButton != null && skipButton.activeInHierarchy)
        {
            SkipHeroShow();
        }
        else if ((rightPanel != null && rightPanel.activeInHierarchy) ||
            (confirmButton != null && confirmButton.activeInHierarchy))
        {
            CloseUI();
        }
        else
        {
            Logger.LogYellow("Ignore back button logic.");
        }
    }

    /// <summary>
    /// With zero local position and identity rotation under the main camera, this camera follows
    /// every move of the main camera.
    /// </summary>
    void SetBuildingCamera()
    {
        buildingCamera.gameObject.transform.parent = mainCamera.transform;
        buildingCamera.transform.localPosition = Vector3.zero;
        buildingCamera.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Resets the result panel before a new result is shown. The recruit button starts visible but
    /// is hidden again in the three special recruit modes, which offer no repeat recruit.
    /// </summary>
    void ClearUIData()
    {
        RewardGrid.SetActive(false);
        
        IconGameObject.SetActive(false);

        lightObj.SetActive(false);
        ChangeToSoul.text = string.Empty;
        RewardName.text = string.Empty;
        RewardDesc.text = string.Empty;
        HeroStarLevel.spriteName = "null";
        RewardIcon.spriteName = "null";
        RewardIconBackground.spriteName = "null";
        IconLight.SetActive(false);

        GetHeroLeftTime.gameObject.SetActive(false);
        Mojo.SetActive(true);
        recruitButton.SetActive(true);
        if(BistroFrame.Instance.IsScoreExchangeRecruit() || BistroFrame.Instance.IsItemCardRecruit() || BistroFrame.Instance.IsAdventureItemCardRecruit())
        {
            recruitButton.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the cost label for recruiting again. Mystery recruits show the global mystery cost.
    /// Otherwise tavern config 0 with a gold icon is used for NORMAL recruits and config 1 with a
    /// mojo icon for any other type; for example, a ten recruit of type NORMAL shows tavern 0's
    /// tenCost.count.
    /// </summary>
    void SetRecruitButtonData()
    {
        // When the screen will return to the hero list, no repeat recruit is offered and the cost
        // is left untouched.
        if (BistroLotteryFrame.Instance.ReturnToHeroListOnClose)
        {
            recruitButton.SetActive(false);
            return;
        }

        int cost = 0;
        if (BistroFrame.IsMysteryLottery)
        {
            MojoNum.text = GameApp.Game.ConfigureMgr.Cfg.globalConf.mysterySummonMojo.ToString();
        }
        else
        {
            config.PBTavernConf tavern;
            if (BistroFrame.RecruitType == (int)config.PBHeroRecruitType.NORMAL)
            {
                tavern = GameApp.Game.ConfigureMgr.GetTavernConf(0);
                Mojo.GetComponent<UISprite>().spriteName = "icon_gold";
            }
            else
            {
                Mojo.GetComponent<UISprite>().spriteName = "icon_mojo";
                tavern = GameApp.Game.ConfigureMgr.GetTavernConf(1);
            }

            cost = BistroFrame.IsTenRecruit ? tavern.tenCost.count : tavern.cost.count;
            MojoNum.text = cost.ToString();
        }

    }

    /// <summary>
    /// For a single non-normal, non-mystery recruit, shows how many elite recruits remain in the
    /// current block of ten. With ElitRecuritNum 1 it shows 10 - 0 = 10; with 7 it shows 10 - 6 =
    /// 4; with 10 it shows 1; with 11 it is back to 10. All other cases clear the text.
    /// </summary>
    void SetHeroLeftTimeLabelData()
    {
        if (BistroFrame.IsMysteryLottery)
        {
            GetHeroLeftTime.text = string.Empty;
        }
        else
        {
            if (BistroFrame.RecruitType != (int)config.PBHeroRecruitType.NORMAL && !BistroFrame.IsTenRecruit)
            {
                int nextRecruitCount = (DataSysHeroRecruit.ElitRecuritNum - 1) % 10;
                nextRecruitCount = 10 - nextRecruitCount;
                GetHeroLeftTime.text = string.Format(_T.GetMutiText("text_296"), nextRecruitCount);
            }
            else
            {
                GetHeroLeftTime.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// True in every state except eSingleRecruit, which includes eShowHero and eShowDetails, so
    /// ShowReward never starts its own reveal while a multi-reward run is active.
    /// </summary>
    bool IsTenRecruit()
    {
        return eTenRecruitState != TenRecruitState.eSingleRecruit;
    }

    /// <summary>
    /// Fills the right panel for one reward. The first matching type branch wins. In single mode
    /// each branch also starts the reveal (icon or hero show); in multi-reward mode it only colors
    /// the name, because the grid slot has its own animation.
    /// </summary>
    void ShowReward(PBViewUserReward reward)
    {
        rightPanel.GetComponent<UIPanel>().SetDirty();
        // Removes hero stars left by the previous reward.
        NGUITools.DestroyChildren(HeroStarParent.transform);
        int rewardType = reward.type;
        ContinueLabel.text = _T.GetMutiText("hero_lottery_continue");
        // soulDes shows only for soul rewards; ShowUIAfterHeroShow hides it again after a hero
        // show.
        soulDes.gameObject.SetActive(DataSysUser.IsSoul(rewardType));

        ArtifactBoarder.SetActive(false);
        ChangeToSoul.gameObject.SetActive(false);
        HeroStarLevel.gameObject.SetActive(false);

        FragmentPieceIcon.SetActive(false);
        SoulPieceIcon.SetActive(false);
        ArtifactFrame.SetActive(false);

        // A non-null item config means the recruit came with a purchase, and the header then
        // congratulates with the bought count and item name; otherwise a fixed header is chosen by
        // recruit mode.
        PBItemConf itemConf = GameApp.Game.ConfigureMgr.GetItemConf(BistroLotteryFrame.Instance.BuyItemGid);

        if (itemConf != null)
        {
            BuyItemDesc.text = string.Format(_T.GetMutiText("text_576"), BistroLotteryFrame.Instance.BuyItemCount.ToString(),
                _T.GetMutiText(itemConf.nameId));
            // The label's first child receives the same text, so BuyItemDesc must have at least
            // one child with a UILabel.
            BuyItemDesc.transform.GetChild(0).GetComponent<UILabel>().text = BuyItemDesc.text;
            BuyItemCongratulationText.gameObject.SetActive(true);
        }
        else
        {
            if (BistroFrame.Instance.IsScoreExchangeRecruit() || BistroFrame.Instance.IsItemCardRecruit() || BistroFrame.Instance.IsAdventureItemCardRecruit())
            {
                BuyItemDesc.text = _T.GetMutiText("text_820");
            }
            else
            {
                BuyItemDesc.text = _T.GetMutiText("text_1467");
            }
            
            BuyItemDesc.transform.GetChild(0).GetComponent<UILabel>().text = BuyItemDesc.text;
            BuyItemCongratulationText.gameObject.SetActive(false);
        }

        if (DataSysUser.IsEquip(rewardType))
        {
            PBEquipConf equipConf = GameApp.Game.ConfigureMgr.GetEquipConf(rewardType);

            RewardName.text = _T.GetMutiText(equipConf.nameId);
            RewardDesc.text = _T.GetMutiText(equipConf.information);
            if (!IsTenRecruit())
            {
                int distinctionLevel = equipConf.distinctionLevel;
                // Equipment passes its distinction level so StartIconShow picks a decorated frame;
                // all other callers pass -1 and get no decoration.
                StartIconShow(ItemAtlas, equipConf.icon, equipConf.quality, 0, reward.count, false, -1, distinctionLevel);
            }
            else
            {
                RewardName.color = GetQualityColor(equipConf.quality);
            }
            RewardIcon.atlas = ItemAtlas;
            RewardIcon.spriteName = equipConf.icon;
            RewardIconBackground.spriteName = UIUtils.GetSpriteNameByQuality(equipConf.quality);
        }
        else if (DataSysUser.IsEquipFragment(rewardType))
        {
            PBEquipFragmentConf equipFragConf = GameApp.Game.ConfigureMgr.GetEquipFragmentConf(rewardType);
            PBEquipConf equipConf = GameApp.Game.ConfigureMgr.GetEquipConf(equipFragConf.equipGid);

            RewardName.text = _T.GetMutiText(equipFragConf.nameId);
            RewardDesc.text = _T.GetMutiText(equipFragConf.info);
            if (!IsTenRecruit())
            {
                // leftPieceType 2 shows the equipment-fragment corner icon; the icon and quality
                // are those of the equipment the fragment belongs to.
                StartIconShow(ItemAtlas, equipConf.icon, equipConf.quality, 2, reward.count);
                ArtifactBoarder.SetActive(false);
            }
            else
            {
                RewardName.color = GetQualityColor(equipConf.quality);
            }
            RewardIcon.atlas = ItemAtlas;
            RewardIcon.spriteName = equipConf.icon;
            RewardIconBackground.spriteName = UIUtils.GetSpriteNameByQuality(equipConf.quality);
        }
        else if (DataSysUser.IsArtifact(rewardType))
        {
            PBArtifactConf artiConf = GameApp.Game.ConfigureMgr.GetArtifactConf(rewardType);

            RewardName.text = _T.GetMutiText(artiConf.nameId);
            RewardDesc.text = _T.GetMutiText(artiConf.info);
            if (!IsTenRecruit())
            {
                StartIconShow(ArtifactAtlas, artiConf.icon, artiConf.quality, 0, reward.count, true);
                ArtifactBoarder.SetActive(true);
            }
            else
            {
                RewardName.color = GetQualityColor(artiConf.quality);
            }
            RewardIcon.atlas = ArtifactAtlas;
            RewardIcon.spriteName = artiConf.icon;

            // Only items of type ARTIFACT get the extra artifact frame; other types keep it hidden
            // from the reset above.
            if (artiConf.type == (int)PBArtifactConf.PBArtifactType.ARTIFACT)
            {
                ArtifactFrame.SetActive(true);
            }

            RewardIconBackground.spriteName = UIUtils.GetSpriteNameByQuality(artiConf.quality);
            ChangeToSoul.gameObject.SetActive(true);
            ChangeToSoul.text = _T.GetMutiText("text_567");
        }
        else if (DataSysUser.IsScorll(rewardType))
        {
            PBScrollConf scrollConf = GameApp.Game.ConfigureMgr.GetScrollConf(rewardType);

            RewardName.text = _T.GetMutiText(scrollConf.nameId);
            RewardDesc.text = _T.GetMutiText(scrollConf.info);
            if (!IsTenRecruit())
            {
                StartIconShow(ArtifactAtlas, scrollConf.icon, scrollConf.quality, 0, reward.count);
                ArtifactBoarder.SetActive(true);
            }
            else
            {
                RewardName.color = GetQualityColor(scrollConf.quality);
            }
            RewardIcon.atlas = ArtifactAtlas;
            RewardIcon.spriteName = scrollConf.icon;
            RewardIconBackground.spriteName = UIUtils.GetSpriteNameByQuality(scrollConf.quality);
            ChangeToSoul.gameObject.SetActive(true);
            ChangeToSoul.text = _T.GetMutiText("text_1557");
                
        }
        else if (DataSysUser.IsArtifactFragment(rewardType))
        {
            FragmentPieceIcon.SetActive(true);
            PBArtifactFragmentConf artiFragConf = GameApp.Game.ConfigureMgr.GetArtifactFragmentConf(rewardType);
            // Quality stays 0 if the synthesized gid is neither an artifact nor a scroll, which
            // gives the quality-0 background and color.
            int quality = 0;
            if (DataSysUser.IsArtifact(artiFragConf.synthesisArtifactGid))
            {
                PBArtifactConf artiConf = GameApp.Game.ConfigureMgr.GetArtifactConf(artiFragConf.synthesisArtifactGid);
                quality = artiConf.quality;
            }
            else if (DataSysUser.IsScorll(artiFragConf.synthesisArtifactGid))
            {
                PBScrollConf scrollConf = GameApp.Game.ConfigureMgr.GetScrollConf(artiFragConf.synthesisArtifactGid);
                quality = scrollConf.quality;
            }

            RewardName.text = _T.GetMutiText(artiFragConf.nameId);
            ChangeToSoul.gameObject.SetActive(true);

            // Scroll fragments use their own description; artifact fragments build one from the
            // first synthesis entry's count and the artifact's name, so synConf must not be empty.
            if(((GlobalType)artiFragConf.synthesisArtifactGid).IsScroll())
            {
                RewardDesc.text = _T.GetMutiText(artiFragConf.desc);
                ChangeToSoul.text = _T.GetMutiText("text_1558");
            }
            else
            {
                PBArtifactConf synArtiConf = GameApp.Game.ConfigureMgr.GetArtifactConf(artiFragConf.synthesisArtifactGid);
                RewardDesc.text = string.Format(_T.GetMutiText("text_1125"),
                    synArtiConf.synConf[0].count, _T.GetMutiText(synArtiConf.nameId));
                ChangeToSoul.text = _T.GetMutiText("text_1144");
            }
            
            if (!IsTenRecruit())
            {
                UIUtils.ChangeArtifactIconByIndex(ref Icon, artiFragConf.cutId);
                StartIconShow(ArtifactAtlas, artiFragConf.icon, quality, 2, reward.count, true);
                ArtifactBoarder.SetActive(true);
            }
            else
            {
                RewardName.color = GetQualityColor(quality);
            }
            RewardIcon.atlas = ArtifactAtlas;
            RewardIcon.spriteName = artiFragConf.icon;
            RewardIconBackground.spriteName = UIUtils.GetSpriteNameByQuality(quality);
        }
        else if (DataSysUser.IsGem(rewardType))
        {
            PBGemConf gemConf = GameApp.Game.ConfigureMgr.GetGemConf(rewardType);

            RewardName.text = _T.GetMutiText(gemConf.nameId);
            config.PBAttributeConf attrConf = GameApp.Game.ConfigureMgr.GetAttributeConf(gemConf.ability);
            // Abilities shown as percentages are divided by 100, so an abilityValue of 250 prints
            // "2.5%"; others print the raw value.
            RewardDesc.text = string.Format(_T.GetMutiText("gem_020000"), _T.GetMutiText(attrConf.nameId), DataSysUser.IsAbilityTypePercentageShow(gemConf.ability) ? (gemConf.abilityValue / 100.0F).ToString() + "%" : gemConf.abilityValue.ToString());
            if (!IsTenRecruit())
            {
                StartIconShow(ItemAtlas, gemConf.icon, gemConf.quality, 0, reward.count, true);
            }
            else
            {
                RewardName.color = GetQualityColor(gemConf.quality);
            }
            RewardIcon.atlas = ItemAtlas;
            RewardIcon.spriteName = gemConf.icon;
            RewardIconBackground.spriteName = UIUtils.GetSpriteNameByQuality(gemConf.quality);
            ChangeToSoul.gameObject.SetActive(true);
            ChangeToSoul.text = _T.GetMutiText("text_128");
        }
        else if (((GlobalType)rewardType).IsGemFragment())
        {
            FragmentPieceIcon.SetActive(true);
            PBGemFragmentConf gemFragConf = GameApp.Game.ConfigureMgr.GetGemFragmentConf(rewardType);
            PBGemConf gemConf = GameApp.Game.ConfigureMgr.GetGemConf(gemFragConf.gemGid);

            RewardName.text = _T.GetMutiText(gemFragConf.nameId);
            RewardDesc.text = string.Format(_T.GetMutiText("text_1125"), gemFragConf.needCount,
                _T.GetMutiText(GameApp.Game.ConfigureMgr.GetGemConf(gemFragConf.gemGid).nameId));
            if (!IsTenRecruit())
            {
                StartIconShow(ItemAtlas, gemConf.icon, gemConf.quality, 2, reward.count, true);
            }
            else
            {
                RewardName.color = GetQualityColor(gemConf.quality);
            }
            RewardIcon.atlas = ItemAtlas;
            RewardIcon.spriteName = gemConf.icon;
            RewardIconBackground.spriteName = UIUtils.GetSpriteNameByQuality(gemConf.quality);
            ChangeToSoul.gameObject.SetActive(true);
            ChangeToSoul.text = _T.GetMutiText("text_1094");
        }
        else if (DataSysUser.IsItem(rewardType))
        {
            PBItemConf rewardItemConf = GameApp.Game.ConfigureMgr.GetItemConf(rewardType);
            RewardName.text = _T.GetMutiText(rewardItemConf.nameId);
            RewardDesc.text = _T.GetMutiText(rewardItemConf.descId);
            if (!IsTenRecruit())
            {
                StartIconShow(RalrorexAtlas, rewardItemConf.icon, rewardItemConf.quality, 0, reward.count, true);
            }
            else
            {
                RewardName.color = GetQualityColor(rewardItemConf.quality);
            }
            RewardIcon.atlas = RalrorexAtlas;
            RewardIcon.spriteName = rewardItemConf.icon;
            RewardIconBackground.spriteName = UIUtils.GetSpriteNameByQuality(rewardItemConf.quality);
            ChangeToSoul.gameObject.SetActive(true);
            ChangeToSoul.text = _T.GetMutiText("text_129");
        }
        else if (DataSysUser.IsHero(rewardType))
        {
            PBWarriorItemConf heroConf = GameApp.Game.ConfigureMgr.GetWarriorConf(rewardType);
            currentHeroConf = heroConf;
            var userData = GameApp.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            RewardName.text = _T.GetMutiText(heroConf.nameId);
            RewardDesc.text = _T.GetMutiText(heroConf.descId);

            HeroStarLevel.gameObject.SetActive(true);
            HeroStarLevel.spriteName = UIUtils.GetStarSpriteByHeroStar(userData.GetHeroStarByGid(rewardType));
            IconLight.SetActive(true);

            soulNum.text = string.Empty;
            if (!IsTenRecruit())
            {
                DataSysWarrior warrior = GameApp.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                Dictionary<long, PBViewHero> heroDic = warrior.GetHeroDic();
                // A single hero gets the full 3D show when its quality is at least 3 or the player
                // owns three or fewer heroes; quality 4 passes type 1 to SurroundHeroTavern. Other
                // heroes get the icon reveal with grade-based frame and star sprite.
                if (heroConf.quality >= 3 || heroDic.Count <= 3)
                {
                    if (heroConf.quality == 4)
                        StartHeroShow(heroConf, 1);
                    else
                    {
                        StartHeroShow(heroConf);
                    }
                }
                else
                {
                    int upgrade = userData.GetHeroUpgradeByGid(rewardType);
                    StartIconShow(HeroAtlas, heroConf.icon, heroConf.quality, 0, 0, false, upgrade, -1, userData.GetHeroStarByGid(rewardType));
                }
            }

            RewardIcon.atlas = HeroAtlas;
            RewardName.color = UIUtils.GetTextColorByHeroGrade(userData.GetHeroUpgradeByGid(rewardType));
            RewardIcon.spriteName = heroConf.icon;
            // Hero rewards always use the quality-1 background; their name color comes from the
            // hero's upgrade grade instead.
            RewardIconBackground.spriteName = UIUtils.GetSpriteNameByQuality(1);
            ChangeToSoul.gameObject.SetActive(true);
            ChangeToSoul.text = _T.GetMutiText("text_134");
        }
        else if (DataSysUser.IsSoul(rewardType))
        {
            SoulPieceIcon.SetActive(true);
            config.PBSoulFragmentConf soulConf = GameApp.Game.ConfigureMgr.GetSoulConf(rewardType);
            var warrior = GameApp.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            // The player's current soul count for this soul is shown, so GetSoul must return an
            // entry for the rewarded soul.
            PBViewSoulFragment viewSoul = warrior.GetSoul(soulConf.gid);
            PBWarriorItemConf conf = GameApp.Game.ConfigureMgr.GetWarriorConf(soulConf.recruitHeroId);
            currentHeroConf = conf;
            RewardName.text = _T.GetMutiText(soulConf.nameId);
            RewardDesc.text = string.Format(_T.GetMutiText("text_1124"), soulConf.recruitCost,
                _T.GetMutiText(GameApp.Game.ConfigureMgr.GetWarriorConf(soulConf.recruitHeroId).nameId));
            soulNum.text = viewSoul.count.ToString();
            if (!IsTenRecruit())
            {
                // A soul reward gets the hero show only when it came from a hero (reward.fromHero)
                // whose quality is at least 4; any other soul reward gets the icon reveal with the
                // soul corner icon.
                if (conf.quality >= 4 && reward.fromHero)
                {
                    if (conf.quality == 4)
                        StartHeroShow(conf, 1);
                    else
                    {
                        StartHeroShow(conf);
                    }
                }
                else
                {
                    StartIconShow(HeroAtlas, conf.icon, conf.quality, 1, reward.count, true);
                }
            }

            ChangeToSoul.gameObject.SetActive(true);

            // Souls that came from a hero use a format filled with the reward count; other souls
            // use a fixed text.
            if (reward.fromHero)
            {
                ChangeToSoul.text = string.Format(_T.GetMutiText("text_297"), reward.count);
            }
            else
            {
                ChangeToSoul.text = _T.GetMutiText("text_135");
            }


            RewardName.color = GetQualityColor(conf.quality);
            RewardIcon.atlas = HeroAtlas;
            RewardIcon.spriteName = conf.icon;
            RewardIconBackground.spriteName = UIUtils.GetSpriteNameByQuality(conf.quality);
        }
    }


    /// <summary>
    /// Shows the user's current gold and mojo; UpdateResourceUIValue does the same and is public.
    /// </summary>
    void SetResourceBarData()
    {
        var userData = GameApp.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        UserGoldLabel.text = userData.ViewUser.gold.ToString();
        UserMojoLabel.text = userData.ViewUser.mojo.ToString();
    }

    public void OnRussiaShare()
    {
        GameLogicUtil.FacebookShare(PBActivityConf.PBActivityType.ACT_NORMAL);
    }

    /// <summary>
    /// Prepares and starts one result display. The order matters: pending Invoke timers from a
    /// previous show are cancelled and the old model is removed before the panel is reset, so
    /// nothing from an earlier show fires into the new one.
    /// </summary>
    void InitUI()
    {
        // The share button shows only when the global share flag is on and a normal activity
        // config exists.
        if (ShareBtn != null)
        {
            this.ShareBtn.SetActive(false);
            if (GameApp.Game.ConfigureMgr.Cfg.globalConf.shareButton)
            {
                DataSysUser userData = (GameApp.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)) as DataSysUser;
                PBActivityConf normalActivity = userData.GetActivityConf((int)PBActivityConf.PBActivityType.ACT_NORMAL);
                if(normalActivity != null)
                {
                    ShareBtn.SetActive(true);
                }
            }
        }
        ItemNum.text = string.Empty;
        // The tavern is moved to the HeroInfo layer here and returned to Default in CloseUI.
        heroTavern = GameApp.Game.LogicSceneMgr.GetFirstBuildingByType((int) GlobalType.HeroTavern);
        heroTavern.Go.SetLayerRecursively(LayerMask.NameToLayer("HeroInfo"));

        UpdateLeftUIPosition();
        UpdateResourceUIValue();
        SetBuildingCamera();

        CancelInvoke("ShowHeroModelInHeroShow");
        CancelInvoke("ShowUIAfterHeroShow");
        CancelInvoke("CheckNextItemType");
        DestroyModel();

        ClearUIData();
        SetRecruitButtonData();
        SetResourceBarData();
        ShowTavernAdvanceEffect();
        SetHeroLeftTimeLabelData();

        // Fades the mask panel's alpha from 0 to 1 over one second through UpdateScreenMask.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1f, "onupdate",
            "UpdateScreenMask"));

        // Must run before eTenRecruitState is overwritten. If the previous run ended in
        // eRecruitOver, the camera is still shifted, so recruiting again skips the shift.
        cameraInCenter = (eTenRecruitState == TenRecruitState.eRecruitOver);

        eTenRecruitState = (BistroLotteryFrame.Instance.rewards.Count > 1) ? TenRecruitState.eTenRecruiting : TenRecruitState.eSingleRecruit;

        if (BistroLotteryFrame.Instance.rewards.Count > 1)
        {
            StartTenRecruit();
        }
        else
        {
            // With no rewards at all this index would be out of range; exactly one reward means
            // single mode.
            ShowReward(BistroLotteryFrame.Instance.rewards[0]);
        }
    }

    /// <summary>
    /// Creates the effect only once per component lifetime. It is placed at the tavern, parented to
    /// it so it stays with the building, and put on the HeroInfo layer.
    /// </summary>
    void ShowTavernAdvanceEffect()
    {
        if (heroTavernAdvanceEffect != null && heroTavernAdvanceEffectGo == null)
        {
            heroTavernAdvanceEffectGo = Instantiate(heroTavernAdvanceEffect);
            heroTavernAdvanceEffectGo.transform.position = new Vector3(heroTavern.Go.transform.position.x,
                heroTavern.Go.transform.position.y,
                heroTavern.Go.transform.position.z);

            heroTavernAdvanceEffectGo.transform.parent = heroTavern.Go.transform;

            heroTavernAdvanceEffectGo.SetLayerRecursively(LayerMask.NameToLayer("HeroInfo"));
        }
    }

    void PrepareUIforHeroShow()
    {
        // The skip button stays hidden while a newbie guide is active.
        if (GameApp.Game.NewbieGuideMgr.ActiveNewbieGuide == null)
        {
            skipButton.SetActive(true);
        }

        confirmButton.SetActive(false);
        recruitButton.SetActive(false);
        rightPanel.SetActive(false);

        // Fades both panels from alpha 1 to 0 over 0.5 seconds.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f, "onupdate",
            "FadeUIInHeroShow"));
    }

    /// <summary>
    /// Starts a 3D hero reveal. It hides the UI, begins the asynchronous model load, puts the
    /// camera 6 above and 8 behind the tavern (negative z) pitched down 30 degrees, then schedules
    /// model placement and UI return by the two configured delays.
    /// </summary>
    void StartHeroShow(PBWarriorItemConf heroConf, int type = 0)
    {
        currentHeroConf = heroConf;
        PrepareUIforHeroShow();

        //加载英雄模型
        SetHeroModel();

        mainCamera.transform.position = new Vector3(heroTavern.transform.position.x,
            heroTavern.transform.position.y + 6,
            heroTavern.transform.position.z - 8);
        mainCamera.transform.rotation = Quaternion.Euler(new Vector3(30, 0, 0));

        // Removes any running iTween shake on the camera, so an earlier shake does not move it
        // away from the pose just set.
        StopShake(mainCamera.gameObject);

        // 改变场景中的建筑效果.
        GameApp.Game.LogicSceneMgr.SurroundHeroTavern(type);

        Invoke("ShowHeroModelInHeroShow", HeroShowHeroModelTimeDelay);
        Invoke("ShowUIAfterHeroShow", HeroShowUITimeDelay);

        PlayHero1();
    }

    void PlayHero1()
    {
        GameApp.SoundMgr.Play(AudioResources.drawout_hero1, false, false, 1);
    }

    void PlayHero2()
    {
        GameApp.SoundMgr.Play(AudioResources.drawout_hero2, false, false, 1);
    }

    void PlayItem1()
    {
        GameApp.SoundMgr.Play(AudioResources.drawout_item1, false, false, 1);
    }

    void PlayItem2()
    {
        GameApp.SoundMgr.Play(AudioResources.drawout_item2, false, false, 1);
    }

    /// <summary>
    /// Placing the model gives each skinned renderer the HeroInfo layer and a material instance
    /// using the named shader, color and loaded texture; it then sizes, positions and animates the
    /// model under HeroRoot. While heroGo exists the method keeps rescheduling itself; the chain
    /// ends after DestroyModel has reset heroType and the loaded flags.
    /// </summary>
    void ShowHeroModelInHeroShow()
    {
        // Does nothing until both the mesh and the texture callbacks have fired. Until then it
        // polls every 0.2 s while the show lasts (DestroyModel clears heroType); SkipHeroShow also
        // waits for both.
        if (meshLoaded && texLoaded)
        {
            if (null == heroGo)
            {
                heroGo = Instantiate(meshObj) as GameObject;

                var texture = textureObj as Texture;
                var renderers = heroGo.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (var item in renderers)
                {
                    if (null != item)
                    {
                        item.gameObject.layer = LayerMask.NameToLayer("HeroInfo");
                        Material _mat = item.material;
                        _mat.shader = Shader.Find("Self-Illumin/Diffuse");
                        _mat.color = new Color(0.62f, 0.62f, 0.62f, 1.0f); // NGUI下的是1.5 * 0.4136 : 1.5 * 0.4136 : 1.5 * 0.4136
                        _mat.mainTexture = texture;
                        materials.Add(_mat);
                    }
                }
                // The config is looked up again by gid to read uiSize, recruitDirection and
                // effectDetailList.
                PBWarriorItemConf conf = GameApp.Game.ConfigureMgr.GetWarriorConf(currentHeroConf.gid);

                // The model's own scale times uiSize is moved onto HeroRoot, scaled by 1400, while
                // the model is reset to unit scale; for example a prefab scale of 0.001 and uiSize
                // 1 gives a root scale of 1.4.
                Vector3 heroScale = heroGo.transform.localScale;
                heroScale *= conf.uiSize;

                heroGo.transform.parent = HeroRoot.transform;
                heroGo.transform.localPosition = Vector3.zero;
                heroGo.transform.localRotation = Quaternion.identity;
                heroGo.transform.localScale = Vector3.one;

                HeroRoot.transform.position = heroTavern.transform.position + new Vector3(0, 1.1f, 0);
                // recruitDirection is the yaw in degrees the hero faces when it appears.
                HeroRoot.transform.rotation = Quaternion.Euler(0, conf.recruitDirection, 0);
                HeroRoot.transform.localScale = heroScale * 1400;

                var ani = heroGo.GetComponent<Animator>();
                ani.SetTrigger("play");

                // After the "play" trigger, PlayAniQueued is added and launched with "idle" and
                // 1.5.
                var comp = heroGo.AddComponent<PlayAniQueued>();
                comp.Launch("idle", 1.5f);
                LogicObjFactory.SuitWarriorEffect(heroGo, conf.effectDetailList);

                // Layer is applied again to the whole hierarchy, so objects added by
                // SuitWarriorEffect also render on HeroInfo.
                heroGo.SetLayerRecursively(LayerMask.NameToLayer("HeroInfo"));
                GameLogicUtil.PlayHeroSound(currentHeroConf.gid, 1, false);
            }
            else
            {
                Invoke("ShowHeroModelInHeroShow", 0.2f);
            }
        }
        else if (heroType != 0)
        {
            Invoke("ShowHeroModelInHeroShow", 0.2f);
        }
    }

    /// <summary>
    /// Spawns the hero that was loaded for this show into the building scene, passing the hero
    /// altar's and the tavern's server ids, and only while the active game state is a
    /// BuildingState. heroType is cleared in either case, so each show spawns at most once.
    /// </summary>
    void HeroGoHome()
    {
        if (heroType != 0)
        {
            BuildingState state = GameApp.Game.GameStateMgr.ActiveState as BuildingState;
            if (state != null)
            {
                LogicObj tavern = GameApp.Game.LogicSceneMgr.GetFirstBuildingByType((int) GlobalType.HeroAltar);
                LogicObjFactory.CreateBornHero(SysUtil.GenId(), heroType, tavern.ServerId,
                    heroTavern.ServerId, state.root);
            }

            heroType = 0;
        }
    }

    /// <summary>
    /// Returns the UI after a hero show. The recruit button is offered only for single recruits
    /// that do not return to the hero list and are not in a special recruit mode, and the left
    /// panel is hidden while a multi-reward run is paused on a hero.
    /// </summary>
    void ShowUIAfterHeroShow()
    {
        skipButton.SetActive(false);
        confirmButton.SetActive(true);
        soulDes.SetActive(false);
        
        recruitButton.SetActive(!IsTenRecruit() && !BistroLotteryFrame.Instance.ReturnToHeroListOnClose);
        if (BistroFrame.Instance.IsScoreExchangeRecruit() || BistroFrame.Instance.IsItemCardRecruit() || BistroFrame.Instance.IsAdventureItemCardRecruit())
        {
            recruitButton.SetActive(false);
        }
        rightPanel.SetActive(true);
        leftPanel.SetActive(!IsTenRecruit());


        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "onupdate",
            "FadeUIInHeroShow"));
    }

    /// <summary>
    /// Starts two asynchronous loads whose callbacks set meshLoaded and texLoaded;
    /// ShowHeroModelInHeroShow needs both. The texture's bundle name is the first 13 characters of
    /// the texture path plus "_tex", so that path must be at least 13 characters long.
    /// </summary>
    void SetHeroModel()
    {
        heroType = currentHeroConf.gid;
        GameApp.ResourceMgr.GetAsset(currentHeroConf.model + ".prefab", currentHeroConf.model + ".prefab",
            new ResListener(new ResListener.OnResLoaded(OnLoadMeshPrefab), string.Empty), false, 0, 0);

        string atlasPath = currentHeroConf.texture.Substring(0, 13);
        GameApp.ResourceMgr.GetAsset(currentHeroConf.texture + ".png", atlasPath + "_tex",
            new ResListener(new ResListener.OnResLoaded(OnLoadTexture), string.Empty), false, 0, 0);
    }

    /// <summary>
    /// HeroGoHome runs first even when no model exists. The cached assets and loaded flags are
    /// cleared only inside the heroGo check.
    /// </summary>
    void DestroyModel()
    {
        HeroGoHome();
        if (heroGo != null)
        {
            Destroy(heroGo);
            heroGo = null;
            meshObj = null;
            textureObj = null;
            aniObj = null;
            meshLoaded = false;
            texLoaded = false;
            aniLoaded = false;
        }
    }

    /// <summary>
    /// A null asset is ignored and the loaded flag stays false, so the model is not placed and
    /// SkipHeroShow does nothing.
    /// </summary>
    void OnLoadMeshPrefab(UnityEngine.Object Obj, string param)
    {
        if (null == Obj) { return; }

        meshObj = Obj;
        meshLoaded = true;
    }

    void OnLoadAniPrefab(UnityEngine.Object Obj, string param)
    {
        if (null == Obj) { return; }

        aniObj = Obj;
        aniLoaded = true;
    }

    /// <summary>
    /// Like the mesh callback, this must succeed before the hero model can be placed.
    /// </summary>
    void OnLoadTexture(UnityEngine.Object Obj, string param)
    {
        if (null == Obj) { return; }

        textureObj = Obj;
        texLoaded = true;

    }

    public void UpdateResourceUIValue()
    {
        DataSysUser userData = GameApp.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        UserGoldLabel.text = userData.ViewUser.gold.ToString();
        UserMojoLabel.text = userData.ViewUser.mojo.ToString();
    }

    /// <summary>
    /// Sends a new recruit request. The button's collider is disabled for 0.5 seconds so a double
    /// tap cannot send two requests.
    /// </summary>
    public void RecruitAgain()
    {
        recruitButton.GetComponent<BoxCollider>().enabled = false;
        // Disable RecruitButton for 0.5 sec to prevent repeated requests.
        Invoke("RestoreRecruitButton", 0.5f);
        if (BistroFrame.IsMysteryLottery)
        {
            recruitButton.SetActive(false);
            Http_HeroManagemnet_Sender.SendMysteryRecruitRequest();
        }
        else
        {
            config.PBTavernConf tavern = GameApp.Game.ConfigureMgr.GetTavernConf(BistroFrame.RecruitType);

            // For a NORMAL recruit, it is free only when the cooldown has ended and the daily
            // count is below the tavern's maximum; for example, cooldown 0, 4 used and a maximum
            // of 5 gives IsRecruitByCost false. Other types can be free only as a single recruit
            // under the same two conditions.
            if (BistroFrame.RecruitType == (int)config.PBHeroRecruitType.NORMAL)
                BistroFrame.IsRecruitByCost =
                    !(DataSysHeroRecruit.smallRecruitCDLeftSeconds <= 0 &&
                      DataSysHeroRecruit.DailyCustomRecuritNum < tavern.maxDailyCount);
            else
                BistroFrame.IsRecruitByCost =
                    !(!BistroFrame.IsTenRecruit && DataSysHeroRecruit.middleRecruitCDLeftSeconds <= 0 &&
                      DataSysHeroRecruit.DailyElitRecuritNum < tavern.maxDailyCount);
            // Ten recruits hide the button until the new run ends; TenRecruitOver shows it again.
            if (BistroFrame.IsTenRecruit)
                recruitButton.SetActive(false);

            Http_HeroManagemnet_Sender.SendHeroRecruitRequest();
        }
    }

    public void RestoreRecruitButton()
    {
        recruitButton.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Maps progress 0..1 onto the icon: scale 0 to 1, local y from 80 to targetIconY, and two full
    /// turns. At progress 0.5 that is scale 0.5, y 190 and 360 degrees.
    /// </summary>
    void UpdateIconTrans(float progress)
    {
        IconGameObject.transform.localScale = Vector3.one*progress;
        var temp = IconGameObject.transform.localPosition;
        IconGameObject.transform.localPosition = new Vector3(temp.x, 80 + (targetIconY - 80)*progress, temp.z);
        IconGameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 360*2*progress));
    }

    /// <summary>
    /// Starts the 2D reveal for a single reward. It hides the panel and buttons, shakes the camera
    /// for 1.5 seconds, and sets the icon sprites. heroUpgrade -1 picks quality-based frames; any
    /// other value picks hero-grade frames and, with heroStartLevel of 0 or more, a star sprite.
    /// FinishIconShow runs one second later.
    /// </summary>
    void StartIconShow(UIAtlas atlas, string iconSpriteName, int Quality, int leftPieceType, int num,
        bool notShowStar = false, int heroUpgrade = -1, int distinctionLevel = -1, int heroStartLevel = -1)
    {
        rightPanel.SetActive(false);

        buttonsRoot.SetActive(false);

        // 抖屏 1.5
        System.Collections.Hashtable args = new System.Collections.Hashtable();
        args["time"] = 1.5f;
        args["amount"] = new Vector3(0.1f, 0.1f, 0.1f);
        iTween.ShakePosition(mainCamera.gameObject, args);

        Icon.atlas = atlas;
        Icon.spriteName = iconSpriteName;

        if (heroUpgrade == -1)
        {
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(Quality);
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(Quality);

            if (distinctionLevel != -1)
            {
                IconDecoration.spriteName = UIUtils.GetFrameDecorationForEquip(Quality, distinctionLevel);
            }
            else
            {
                IconDecoration.spriteName = String.Empty;
            }

            RewardName.color = GetQualityColor(Quality);
        }
        else
        {
            IconBackGound.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(heroUpgrade);
            IconBackGoundTex.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(heroUpgrade);
            IconDecoration.spriteName = UIUtils.GetFrameDecorationByHeroGrade(heroUpgrade);
            RewardName.color =  UIUtils.GetTextColorByHeroGrade(heroUpgrade);
            if (heroStartLevel >= 0)
            {
                HeroStarLevel.gameObject.SetActive(true);
                HeroStarLevel.spriteName = UIUtils.GetStarSpriteByHeroStar(heroStartLevel);
            }
        }

        // A count of 3 shows "x 3"; counts of 1 or less show nothing.
        ItemNum.text = num > 1 ? "x " + num.ToString() : string.Empty;

        // leftPieceType 1 shows the soul corner icon, 2 the equipment-fragment corner icon, and
        // any other value neither.
        if (leftPieceType == 1)
        {
            SoulIcon.SetActive(true);
            EquipFragmentIcon.SetActive(false);
        }
        else if (leftPieceType == 2)
        {
            SoulIcon.SetActive(false);
            EquipFragmentIcon.SetActive(true);
        }
        else
        {
            SoulIcon.SetActive(false);
            EquipFragmentIcon.SetActive(false);
        }

        ShowOneShootEffect();

        Invoke("FinishIconShow", 1f);
    }

    void UpdateScreenMask(float progress)
    {
        maskPanel.alpha = progress;
    }

    void OnUpdateIconTransFinished()
    {
        lightObj.SetActive(true);
        rightPanel.SetActive(true);
        buttonsRoot.SetActive(true);
    }

    /// <summary>
    /// Animates the icon with three NGUI tweens of 0.5 seconds each, from local (0, 80, 0) at zero
    /// scale and rotation to (0, 300, 0) at full scale after two turns. The rotation tween's
    /// one-shot finish callback shows the light, panel and buttons again.
    /// </summary>
    void FinishIconShow()
    {
        IconGameObject.transform.localPosition = new Vector3(0, 80, 0);
        IconGameObject.transform.localScale = Vector3.zero;
        IconGameObject.SetActive(true);

        TweenRotation tweenRotation = IconGameObject.AddComponent<TweenRotation>();
        tweenRotation.from = Vector3.zero;
        tweenRotation.to = new Vector3(0, 0, 360*2);
        tweenRotation.duration = 0.5f;

        EventDelegate.Add(tweenRotation.onFinished, new EventDelegate.Callback(OnUpdateIconTransFinished), true);

        TweenScale tweenScale = IconGameObject.AddComponent<TweenScale>();
        tweenScale.from = Vector3.zero;
        tweenScale.to = Vector3.one;
        tweenScale.duration = 0.5f;

        TweenPosition tweenPosition = IconGameObject.AddComponent<TweenPosition>();
        tweenPosition.from = IconGameObject.transform.localPosition;
        tweenPosition.to = new Vector3(0, 300, 0);
        tweenPosition.duration = 0.5f;
    }

    /// <summary>
    /// A null prefab is skipped. Otherwise the effect is spawned 2 units above the tavern on the
    /// HeroInfo layer, with a Deleter component added.
    /// </summary>
    void ShowEffect(GameObject effect)
    {
        if (effect != null)
        {
            var effectObj = Instantiate(effect);
            effectObj.transform.position = new Vector3(heroTavern.Go.transform.position.x,
                heroTavern.Go.transform.position.y + 2,
                heroTavern.Go.transform.position.z);
            effectObj.SetActive(true);
            effectObj.AddComponent<Deleter>();
            effectObj.SetLayerRecursively(LayerMask.NameToLayer("HeroInfo"));
        }
    }

    void ShowOneShootEffect()
    {
        ShowEffect(oneShootEffect);
        PlayItem1();
    }

    public void ShowTenRecruitPrepareEffect()
    {
        ShowEffect(TenRecruitEffect1);
    }

    public void ShowTenRecruitEffect()
    {
        ShowEffect(TenRecruitEffect2);
    }

    /// <summary>
    /// Draws min(5, Quality + 1) plain stars centered on zero at 20-unit spacing. Quality 2 gives 3
    /// stars at x -20, 0 and 20 before AddStar scales them; quality 4 or more gives 5; quality 0
    /// draws none.
    /// </summary>
    void RefreshIconStar(int Quality)
    {
        NGUITools.DestroyChildren(StarParent.transform);
        if (Quality == 0) return;

        int StarCount = Mathf.Min(5, Quality + 1);
        int pivotX = (StarCount - 1)*-10;
        for (int i = 0; i < StarCount; i++)
        {
            AddStar(new Vector3(pivotX + (20*i), 0, 0), i, StarParent, Star, false);
        }
    }

    /// <summary>
    /// Same count and spacing as RefreshIconStar, but under HeroStarParent with the animated hero
    /// star, and the StarFlag object is shown even when quality is 0.
    /// </summary>
    void RefreshFlagStar(int Quality)
    {
        StarFlag.SetActive(true);
        NGUITools.DestroyChildren(HeroStarParent.transform);
        if (Quality == 0) return;

        int StarCount = Mathf.Min(5, Quality + 1);
        int pivotX = (StarCount - 1)*-10;
        for (int i = 0; i < StarCount; i++)
        {
            AddStar(new Vector3(pivotX + (20*i), 0, 0), i, HeroStarParent, HeroStar, true);
        }
    }

    /// <summary>
    /// Animated stars are placed at double x and fade from 0 to 1 alpha while shrinking from 7x to
    /// 1x in 0.2 seconds, staggered by index; stars 0, 1 and 2 start at 0.3, 0.5 and 0.7 seconds.
    /// Plain stars use GameItem.starDisRate for spacing.
    /// </summary>
    void AddStar(Vector3 pos, int index, GameObject StarParent, GameObject Star, bool enableTween)
    {
        var star = Instantiate(Star);
        star.SetActive(true);
        star.transform.parent = StarParent.transform;
        star.transform.localScale = enableTween ? Vector3.zero : Vector3.one;
        star.transform.localPosition = enableTween ? new Vector3(pos.x*2, 0, 0) : new Vector3(pos.x*GameItem.starDisRate, pos.y, pos.z);
        if (enableTween)
        {
            TweenAlpha tweenAlpha = star.AddComponent<TweenAlpha>();
            tweenAlpha.from = 0;
            tweenAlpha.to = 1;
            tweenAlpha.duration = 0.2F;
            tweenAlpha.delay = 0.3f + index*0.2f;
            TweenScale tweenScale = star.AddComponent<TweenScale>();
            tweenScale.from = Vector3.one*7;
            tweenScale.to = Vector3.one;
            tweenScale.duration = 0.2f;
            tweenScale.delay = 0.3f + index*0.2f;
        }
    }

    /// <summary>
    /// Turns the hero around the vertical axis by one degree per unit of horizontal drag, against
    /// the drag direction.
    /// </summary>
    void Drag(Vector2 delta)
    {
        HeroRoot.transform.Rotate(Vector3.up, -delta.x);
    }

    /// <summary>
    /// Sets an Animator trigger on the model, if a model exists.
    /// </summary>
    void PlayAnimation(string animationName)
    {
        if (null != heroGo)
        {
            var anim = heroGo.GetComponent<Animator>();
            anim.SetTrigger(animationName);
        }
    }

    /// <summary>
    /// Works only after both assets have loaded. It ends the tavern surround effect and puts the
    /// camera 2 left, 6 above and 8 in front of the tavern (positive z), turned 180 degrees to face
    /// it. It then cancels both timers and runs model placement and UI return at once.
    /// </summary>
    public void SkipHeroShow()
    {
        if (meshLoaded && texLoaded)
        {
            GameApp.Game.LogicSceneMgr.CancelSurroundHeroTavern();

            mainCamera.gameObject.transform.position = new Vector3(heroTavern.Go.transform.position.x - 2.0f,
                heroTavern.Go.transform.position.y + 6,
                heroTavern.Go.transform.position.z + 8);
            mainCamera.gameObject.transform.rotation = Quaternion.Euler(new Vector3(30, 180, 0));
            CancelInvoke("ShowHeroModelInHeroShow");
            CancelInvoke("ShowUIAfterHeroShow");
            ShowHeroModelInHeroShow();
            ShowUIAfterHeroShow();
        }
    }

    /// <summary>
    /// Mystery recruits label the repeat button as continue; others use the ten-times text. Old
    /// grid items are deactivated before being destroyed, so they disappear at once even if their
    /// destruction takes effect later in the frame.
    /// </summary>
    void PrepareUIforTenRecruit()
    {
        if(BistroFrame.IsMysteryLottery)
        {
            ContinueLabel.text = _T.GetMutiText("hero_lottery_continue");
        }
        else
        {
            ContinueLabel.text = _T.GetMutiText("hero_lottery_ten_times");
        }

        Radical.DeactivateChildren(RewardGrid.transform);
        NGUITools.DestroyChildren(RewardGrid.transform);
        RewardGrid.SetActive(true);
        rightPanel.SetActive(false);
        skipButton.SetActive(false);
        confirmButton.SetActive(false);
        recruitButton.SetActive(false);
    }

    // 十连抽
    void StartTenRecruit()
    {
        tenRecruitShowIndex = 0;
        tenItems.Clear();
        PrepareUIforTenRecruit();
        int rowCount = BistroLotteryFrame.Instance.rewards.Count;

        foreach (PBViewUserReward reward in BistroLotteryFrame.Instance.rewards)
        {
            var tenItem = Instantiate(RewardItem);
            tenItem.transform.parent = RewardGrid.transform;
            tenItem.transform.localScale = Vector3.zero;
            // Lays the slots out in two rows of rowCount / 2. For 10 rewards, x is -240 + (i % 5)
            // * 120, giving -240, -120, 0, 120 and 240; y is 60 for slots 0 to 4 and 60 - 130 =
            // -70 for slots 5 to 9.
            tenItem.transform.localPosition = new Vector3(-(rowCount*0.5f-1)*60 + (tenItems.Count%(rowCount*0.5f))*120, 60-tenItems.Count/(rowCount/2)*130, 0);
            tenItem.BroadcastMessage("RefreshItem", reward);
            RecruitLotteryItem item = tenItem.GetComponent<RecruitLotteryItem>();
            item.index = tenItems.Count;
            tenItems.Add(tenItem);
        }

        if (cameraInCenter)
        {
            ShowNextItemInTen();
        }
        else
        {
            Vector3 originPos = new Vector3(mainCamera.gameObject.transform.position.x+2.0f,
            mainCamera.gameObject.transform.position.y,
            mainCamera.gameObject.transform.position.z);
            Quaternion originRotation = mainCamera.gameObject.transform.rotation;
            
            NormalCamAI cam = GameApp.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            cam.LinearLerpTo(originPos, originRotation, 0.5f,() =>{
                cameraInCenter = true;
                ShowNextItemInTen();
            });
        }

        ShowTenRecruitPrepareEffect();
    }

    // 显示下一个Icon
    void ShowNextItemInTen()
    {
        // On the first slot the left panel is snapped over the tavern, since the camera may just
        // have moved.
        if (tenRecruitShowIndex == 0)
        {
            UpdateLeftUIPosition();
        }

        if (tenRecruitShowIndex >= tenItems.Count)
        {
            TenRecruitOver();
            return;
        }

        PBViewUserReward reward = BistroLotteryFrame.Instance.rewards[tenRecruitShowIndex];
        int rewardType = reward.type;
        PBWarriorItemConf heroConf = null;
        if (DataSysUser.IsHero(rewardType))
        {
            heroConf = GameApp.Game.ConfigureMgr.GetWarriorConf(rewardType);
        }
        else if (DataSysUser.IsSoul(rewardType))
        {
            config.PBSoulFragmentConf soulConf = GameApp.Game.ConfigureMgr.GetSoulConf(rewardType);
            if (soulConf != null)
            {
                heroConf = GameApp.Game.ConfigureMgr.GetWarriorConf(soulConf.recruitHeroId);
            }
        }

        if (DataSysUser.IsHero(rewardType) || (heroConf != null && heroConf.quality >= 4 && reward.fromHero))
        {
            Invoke("ShowTenRecruitHero", TenRecruitIconShowDelay);
        }
        else
        {
            Invoke("ShowTenRecruitIcon", TenRecruitIconShowDelay);
        }
    }

    /// <summary>
    /// Flies the current slot from the world point at leftPanel's local (0, 80, 0) to its grid
    /// position, spinning twice and growing from zero, while an effect plays and the camera shakes.
    /// The rotation tween's one-shot finish callback moves the chain to the next slot.
    /// </summary>
    void ShowTenRecruitIcon()
    {
        GameObject TenItem = tenItems[tenRecruitShowIndex];

        // The slot's grid position must be read before it is moved to the start point.
        targetTenRecruitIconPos = TenItem.transform.position;
        sourceTenRecruitIconPos = leftPanel.transform.TransformPoint(0, 80, 0);

        TenItem.transform.localPosition = new Vector3(0, 80, 0); // 中间, 比较帅的地方
        TenItem.transform.localScale = Vector3.zero;
        TenItem.SetActive(true);

        TweenRotation tweenRotation = TenItem.AddComponent<TweenRotation>();
        tweenRotation.from = Vector3.zero;
        tweenRotation.to = new Vector3(0, 0, 360 * 2);
        tweenRotation.duration = TenRecruitIconTransDuration;

        // 结束后, 显示下一个
        EventDelegate.Add(tweenRotation.onFinished, new EventDelegate.Callback(OnUpdateTenRecruitIconTransFinished), true);

        TweenScale tweenScale = TenItem.AddComponent<TweenScale>();
        tweenScale.from = Vector3.zero;
        tweenScale.to = Vector3.one;
        tweenScale.duration = TenRecruitIconTransDuration;

        TweenPosition tweenPosition = TenItem.AddComponent<TweenPosition>();
        tweenPosition.worldSpace = true;
        tweenPosition.from = sourceTenRecruitIconPos;
        tweenPosition.to = targetTenRecruitIconPos;
        tweenPosition.duration = TenRecruitIconTransDuration;

        ShowTenRecruitEffect();
        System.Collections.Hashtable args = new System.Collections.Hashtable();
        args["time"] = TenRecruitIconShakeDuration;
        args["amount"] = TenRecruitIconShakeAmount;
        iTween.ShakePosition(mainCamera.gameObject, args);

        PlayItem2();
    }

    void StopShake(GameObject go)
    {
        Radical.RemoveComponent(go, typeof(iTween));
    }

    /// <summary>
    /// Manual version of the slot flight: at progress 0.5 the slot is halfway between the two world
    /// points, at half scale and turned 360 degrees.
    /// </summary>
    void UpdateTenRecruitIcon(float progress)
    {
        GameObject item = tenItems[tenRecruitShowIndex];
        item.transform.position = sourceTenRecruitIconPos + (targetTenRecruitIconPos - sourceTenRecruitIconPos)*progress;
        item.transform.localScale = Vector3.one * progress;
        item.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 360 * 2 * progress));
    }

    /// <summary>
    /// Marks the current slot as finished, then advances the index and reveals the next slot.
    /// ContinueTenRecruit also calls it to resume after a hero show.
    /// </summary>
    void OnUpdateTenRecruitIconTransFinished()
    {
        GameObject item = tenItems[tenRecruitShowIndex];

        UIButtonScale tweenScale = item.AddComponent<UIButtonScale>();
        tenRecruitShowIndex++;
        ShowNextItemInTen();
    }

    /// <summary>
    /// Pauses the run on a hero slot. Any previous model is removed first (and spawned through
    /// HeroGoHome), and the hero is taken directly or from the soul's recruitHeroId. The right
    /// panel is filled while the state still reads as a multi-reward run, so ShowReward starts no
    /// reveal of its own. eShowHero then makes CloseUI resume the run, and the show always uses
    /// surround type 1.
    /// </summary>
    void ShowTenRecruitHero()
    {
        DestroyModel();
        int type = BistroLotteryFrame.Instance.rewards[tenRecruitShowIndex].type;

        if (DataSysUser.IsHero(type))
        {
            currentHeroConf = GameApp.Game.ConfigureMgr.GetWarriorConf(type);
        }
        else
        {
            config.PBSoulFragmentConf soulConf = GameApp.Game.ConfigureMgr.GetSoulConf(type);
            currentHeroConf = GameApp.Game.ConfigureMgr.GetWarriorConf(soulConf.recruitHeroId);
        }

        ShowTenRecruitItemDetails(tenRecruitShowIndex);
        eTenRecruitState = TenRecruitState.eShowHero;
        StartHeroShow(currentHeroConf, 1);
    }

    /// <summary>
    /// The recruit button and confirm button appear, except that the recruit button stays hidden in
    /// the special recruit modes; grid clicks are accepted from now on.
    /// </summary>
    void TenRecruitOver()
    {
        recruitButton.SetActive(true);
        confirmButton.SetActive(true);
        eTenRecruitState = TenRecruitState.eRecruitOver;
        if (BistroFrame.Instance.IsScoreExchangeRecruit() || BistroFrame.Instance.IsItemCardRecruit() || BistroFrame.Instance.IsAdventureItemCardRecruit())
        {
            recruitButton.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the right panel for one reward by index; in multi-reward states this only updates
    /// texts and sprites.
    /// </summary>
    public void ShowTenRecruitItemDetails(int index)
    {
        ShowReward(BistroLotteryFrame.Instance.rewards[index]);
        prepareCameraInShowDetails = false;
        Logger.Log("show " + index);
    }

    /// <summary>
    /// The first click after the run ends switches to eShowDetails, lerps the camera back 2 units
    /// on x and shows that slot once the lerp completes, while the panels fade in over the same 0.5
    /// seconds. Later clicks show details at once, and clicks in any other state are ignored.
    /// </summary>
    public void OnClickGridItem(int index)
    {
        if (eTenRecruitState == TenRecruitState.eRecruitOver)
        {
            Vector3 originPos = new Vector3(mainCamera.gameObject.transform.position.x - 2.0f,
            mainCamera.gameObject.transform.position.y,
            mainCamera.gameObject.transform.position.z);
            Quaternion originRotation = mainCamera.gameObject.transform.rotation;
            eTenRecruitState = TenRecruitState.eShowDetails;
            
            NormalCamAI cam = GameApp.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            prepareCameraInShowDetails = true;
            cam.LinearLerpTo(originPos, originRotation, 0.5f, () =>
            {
                cameraInCenter = false;
                ShowTenRecruitItemDetails(index);
            });
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "onupdate",
            "FadeUIInTenRecruit"));
        }
        else if (eTenRecruitState == TenRecruitState.eShowDetails)
        {
            ShowTenRecruitItemDetails(index);
        }
    }

    /// <summary>
    /// Receives iTween values and sets both panels to the same alpha.
    /// </summary>
    void FadeUIInHeroShow(float alpha)
    {
        leftPanel.GetComponent<UIPanel>().alpha = alpha;
        rightPanel.GetComponent<UIPanel>().alpha = alpha;
    }

    /// <summary>
    /// In the details state, the right panel is activated at alpha 0 on the first step so it fades
    /// in with the rest. The left panel is moved over the tavern on every step, because the camera
    /// is moving at the same time.
    /// </summary>
    void FadeUIInTenRecruit(float alpha)
    {
        if (eTenRecruitState == TenRecruitState.eShowDetails)
        {
            if (!rightPanel.activeSelf)
            {
                rightPanel.SetActive(true);
                rightPanel.GetComponent<UIPanel>().alpha = 0;
            }
            rightPanel.GetComponent<UIPanel>().alpha = alpha;
        }
        
        leftPanel.GetComponent<UIPanel>().alpha = alpha;
        UpdateLeftUIPosition();
    }

    /// <summary>
    /// Leaves a mid-run hero show and goes back to the grid. The camera is shifted +2 on x from its
    /// current pose, and the hero's slot, which never had its fly-in, is set to full scale. The
    /// model is removed (spawning the hero), and then the chain moves on to the next slot.
    /// </summary>
    void ContinueTenRecruit()
    {
        eTenRecruitState = TenRecruitState.eTenRecruiting;
        rightPanel.SetActive(false);
        mainCamera.gameObject.transform.position = new Vector3(mainCamera.gameObject.transform.position.x + 2.0f,
            mainCamera.gameObject.transform.position.y,
            mainCamera.gameObject.transform.position.z);
        mainCamera.gameObject.transform.rotation = mainCamera.gameObject.transform.rotation;
        leftPanel.SetActive(true);
        skipButton.SetActive(false);
        confirmButton.SetActive(false);
        recruitButton.SetActive(false);
        tenItems[tenRecruitShowIndex].transform.localScale = Vector3.one;
        DestroyModel();
        OnUpdateTenRecruitIconTransFinished();
    }

    /// <summary>
    /// Name color for a quality value, delegated to UIUtils.
    /// </summary>
    Color GetQualityColor(int Quality)
    {
        return UIUtils.GetQualityColor(Quality);
    }

    /// <summary>
    ///     自动赋值
    /// </summary>
    void Awake()
    {
        // Copying in Awake makes the references available before any other method of this
        // component runs.
        CopyField();
    }


    /// <summary>
    /// Copies every inspector reference and tuning value from an XDataBistroLotteryFrameWrapper on
    /// the same GameObject, when one exists, overwriting the values set here, and then marks itself
    /// done. Without that component, only the flag is set.
    /// </summary>
    void CopyField()
    {
        if (hasAssignField)
            return;

        XDataBistroLotteryFrameWrapper oriData = GetComponent<XDataBistroLotteryFrameWrapper>();
        if (oriData != null)
        {
            // The component's enabled state follows the companion component.
            enabled = oriData.enabled;
            // copy atlas
            RalrorexAtlas = oriData.RalrorexAtlas; // 策划条
            ArtifactAtlas = oriData.ArtifactAtlas; // 饰品图集
            ChangeToSoul = oriData.ChangeToSoul; // 转化为将魂
            ContinueLabel = oriData.ContinueLabel; // 继续
            recruitButton = oriData.recruitButton;
            GetHeroLeftTime = oriData.GetHeroLeftTime; // 再招募的次数
            HeroAtlas = oriData.HeroAtlas; // 英雄图集
            HeroRoot = oriData.HeroRoot; // 3D英雄的父亲
            HeroShowHeroModelTimeDelay = oriData.HeroShowHeroModelTimeDelay; // 英雄模型出现的延时
            HeroShowUITimeDelay = oriData.HeroShowUITimeDelay; // UI延时出现
            HeroStar = oriData.HeroStar; // 英雄品质边框
            HeroStarParent = oriData.HeroStarParent; // 英雄品质计算
            Icon = oriData.Icon; // 图标
            SoulIcon = oriData.SoulIcon; // 将魂碎片图标
            EquipFragmentIcon = oriData.EquipFragmentIcon; // 装备碎片图标
            IconBackGound = oriData.IconBackGound; // 背景图片
            IconBackGoundTex = oriData.IconBackGoundTex; // 背景图片
            IconDecoration = oriData.IconDecoration; // 边框饰品
            ItemNum = oriData.ItemNum; // 物品数量
            IconGameObject = oriData.IconGameObject; // 物品复合体
            ItemAtlas = oriData.ItemAtlas; // 物品图集
            Mojo = oriData.Mojo; // 魔晶消耗
            MojoNum = oriData.MojoNum; // 魔晶数量
            RewardGrid = oriData.RewardGrid; // 奖励列表
            RewardItem = oriData.RewardItem; // 一个奖励
            RewardName = oriData.RewardName; // 奖励名称
            RewardDesc = oriData.RewardDesc; // 奖励描述
            Star = oriData.Star; // 普通边框
            StarFlag = oriData.StarFlag; // 英雄判断变量
            StarParent = oriData.StarParent; // 普通计算
            oneShootEffect = oriData.oneShootEffect; // 招募某一个的时候的动画
            TenRecruitEffect1 = oriData.TenRecruitEffect1; // 十连招募动画
            TenRecruitEffect2 = oriData.TenRecruitEffect2; // 十连招募动画
            soulDes = oriData.soulDes;
            soulNum = oriData.soulNum;
            ArtifactBoarder = oriData.ArtifactBoarder;
            UserGoldLabel = oriData.UserGoldLabel;
            UserMojoLabel = oriData.UserMojoLabel;
            leftPanel = oriData.leftPanel;
            mainCamera = oriData.mainCamera;
            uiCamera = oriData.uiCamera;
            buildingCamera = oriData.buildingCamera;
            maskPanel = oriData.maskPanel;
            lightObj = oriData.lightObj;
            skipButton = oriData.skipButton;
            rightPanel = oriData.rightPanel;
            TenRecruitIconShowDelay = oriData.TenRecruitIconShowDelay;
            TenRecruitIconTransDuration = oriData.TenRecruitIconTransDuration;
            TenRecruitIconShakeDuration = oriData.TenRecruitIconShakeDuration;
            TenRecruitIconShakeAmount = oriData.TenRecruitIconShakeAmount;
            confirmButton = oriData.confirmButton;
            buttonsRoot = oriData.buttonsRoot;
            heroTavernAdvanceEffect = oriData.heroTavernAdvanceEffect;
            // Any model reference held by the companion component is taken over as the current
            // hero model.
            heroGo = oriData.heroGo;
            HeroStarLevel = oriData.HeroStarLevel;
            RewardIcon = oriData.RewardIcon;
            RewardIconBackground = oriData.RewardIconBackground;
            FragmentPieceIcon = oriData.FragmentPieceIcon;
            SoulPieceIcon = oriData.SoulPieceIcon;
            ArtifactFrame = oriData.ArtifactFrame;
            BuyItemDesc = oriData.BuyItemDesc;
            IconLight = oriData.IconLight;
            BuyItemCongratulationText = oriData.BuyItemCongratulationText;
            ShareBtn = oriData.ShareBtn;
        }

        hasAssignField = true;
    }
}
