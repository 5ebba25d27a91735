/*
 * Drives the adventure-mode popup for one level. It shows the level's name, chapter, rewards,
 * opponents, stars and play counts, and starts either a battle or a sweep of that level. Awake
 * copies widget references from a sibling XDataAdventureLevelInfoFrameWrapper. SetConfig stores
 * the InstanceLevelConfig and redraws through RefreshUI, which also caches DataSysAdventure for
 * the sweep label. While the object is enabled, a coroutine rewrites the sweep-count label every
 * second, and user-data Change events redraw the whole panel whenever it is active in the
 * hierarchy. The fight and sweep buttons each run a chain of checks before sending a request or
 * opening another frame, and closing plays a reverse tween whose finish deactivates the frame.
 */
using LittleEmpire2;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.UnityEx;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using rpc;
using config;
using view;


public class AdventureLevelInfoFrameWrapper : MonoBehaviour
{
    public GameObject[] ArtifactIndicatorObj;

    public GameObject[] BackgroundFrames;

    public UILabel ChallengeCountLabel;

    public UILabel ChapterTitleLabel;

    public UILabel DescriptionLabel;

    public UIToggle[] DifficultyToggles;

    public UILabel DropProbabilityLabel;

    public UILabel EXLabel;

    public GameObject[] EquipFragmentIndicatorObj;

    public UIButton FightButton;

    public UILabel Goldlabel;

    public UILabel LevelLabel;

    public UILabel NoDropLabel;

    public ItemBackground[] RewardBackgroundIcons;

    public GameObject[] RewardFrames;

    public ItemIcon[] RewardIcons;

    public GameObject[] SoulIndicatorObj;

    public UILabel StaminaLabel;

    public UISprite[] StarSprites;

    public GameObject SweepButtonObj;

    public UILabel SweepItemLabel;

    public UILabel SweepLabel;

    public GameObject SweepOnceButtonObj;

    public TweenPosition tweenPos;


    public AdventureHeroAvatar HeroAvatar;

    public UIGrid HeroAvatarGrid;

    /// <summary>
    /// Sibling component that supplies every widget reference in Awake; RefreshUI also reads its
    /// RankStarGroup directly, so RefreshUI needs this component to be present.
    /// </summary>
    public XDataAdventureLevelInfoFrameWrapper BaseType;

    /// <summary>
    /// Cached by RefreshUI; until the first RefreshUI runs it is null and RefreshSweepLabels leaves
    /// the sweep label untouched.
    /// </summary>
    private DataSysAdventure adventureData;

    private InstanceLevelConfig config;

    /// <summary>
    /// Selected difficulty. It also serves as the toggle index, the index into
    /// DropProbabilityTextIDs and the difficulty sent with fight and sweep requests; -1 until the
    /// first RefreshUI sets it to 0.
    /// </summary>
    private int currentDifficulty = -1;

    private int defaultDifficultMask;

    /// <summary>
    /// Stays true until the first RefreshUI has selected the first toggle; OnSelectionChange
    /// ignores toggle events while it is true.
    /// </summary>
    private bool initializingToggle = true;

    /// <summary>
    /// Kept so OnDestroy unsubscribes from the same DataSysUser instance that Start subscribed to.
    /// </summary>
    private DataSysUser userDataForEvent;

    /// <summary>
    /// Localization keys indexed by currentDifficulty, so only difficulties 0, 1 and 2 have a
    /// drop-probability text.
    /// </summary>
    private static readonly string[] DropProbabilityTextIDs = new []
    {
        "text_864",
        "text_865",
        "text_866"
    };
    /// <summary>
    /// Verification state found on ClickDurationFilter at OnEnable, put back by OnDisable so the
    /// filter's setting only changes while this panel is enabled.
    /// </summary>
    private bool originClickVerifyFlag;

    /// <summary>
    /// Copies the widget references from the XData component. If none is found, the fields keep
    /// whatever was assigned in the inspector.
    /// </summary>
    void Awake()
    {
        BaseType = GetComponent<XDataAdventureLevelInfoFrameWrapper>();
        if (BaseType != null)
        {
            // Mirrors the XData component's enabled state onto this wrapper.
            enabled = BaseType.enabled;
            ArtifactIndicatorObj = BaseType.ArtifactIndicatorObj;
            BackgroundFrames = BaseType.BackgroundFrames;
            ChallengeCountLabel = BaseType.ChallengeCountLabel;
            ChapterTitleLabel = BaseType.ChapterTitleLabel;
            DescriptionLabel = BaseType.DescriptionLabel;
            DifficultyToggles = BaseType.DifficultyToggles;
            DropProbabilityLabel = BaseType.DropProbabilityLabel;
            EXLabel = BaseType.EXLabel;
            EquipFragmentIndicatorObj = BaseType.EquipFragmentIndicatorObj;
            FightButton = BaseType.FightButton;
            Goldlabel = BaseType.Goldlabel;
            LevelLabel = BaseType.LevelLabel;
            NoDropLabel = BaseType.NoDropLabel;
            // Builds a new array of the same length instead of sharing the source array; each slot
            // points at an ItemBackground on the same GameObject as the source entry.
            RewardBackgroundIcons = new ItemBackground[BaseType.RewardBackgroundIcons.Length];
            for (int i = 0; i < BaseType.RewardBackgroundIcons.Length; ++i)
            {
                // Null source slots stay null here, so RefreshUI would fail if a reward index
                // reached such a slot.
                if (BaseType.RewardBackgroundIcons[i] != null)
                {
                    RewardBackgroundIcons[i] = BaseType.RewardBackgroundIcons[i].gameObject.GetComponent<ItemBackground>();
                    if (RewardBackgroundIcons[i] == null)
                    {
                        // Adds the component only when the GameObject has none, so an existing
                        // ItemBackground is reused rather than duplicated.
                        RewardBackgroundIcons[i] = BaseType.RewardBackgroundIcons[i].gameObject.AddComponent<ItemBackground>();
                    }
                }
            }
            // The template avatar that RefreshUI clones once per opponent.
            HeroAvatar = BaseType.HeroAvatar.gameObject.EnsureComponent<AdventureHeroAvatar>();
            HeroAvatarGrid = BaseType.HeroAvatarGrid;
            RewardFrames = BaseType.RewardFrames;
            RewardIcons = new ItemIcon[BaseType.RewardIcons.Length];
            for (int i = 0; i < BaseType.RewardIcons.Length; ++i)
            {
                if (BaseType.RewardIcons[i] != null)
                {
                    RewardIcons[i] = BaseType.RewardIcons[i].gameObject.GetComponent<ItemIcon>();
                    if (RewardIcons[i] == null)
                    {
                        // As with the backgrounds, an existing ItemIcon is reused and only a
                        // missing one is added.
                        RewardIcons[i] = BaseType.RewardIcons[i].gameObject.AddComponent<ItemIcon>();
                    }
                }
            }
            SoulIndicatorObj = BaseType.SoulIndicatorObj;
            StaminaLabel = BaseType.StaminaLabel;
            StarSprites = BaseType.StarSprites;
            SweepButtonObj = BaseType.SweepButtonObj;
            SweepItemLabel = BaseType.SweepItemLabel;
            SweepLabel = BaseType.SweepLabel;
            SweepOnceButtonObj = BaseType.SweepOnceButtonObj;
            tweenPos = BaseType.tweenPos;
        }
    }

    private void Start()
    {
        // Subscribes in Start, after every Awake has run; the matching unsubscribe is in
        // OnDestroy, not OnDisable, so events still arrive while disabled and OnDataChange filters
        // them.
        userDataForEvent = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        userDataForEvent.Change += OnDataChange;
    }

    void OnDisable()
    {
        // Restores the flag saved in OnEnable; the pair relies on OnEnable always running before
        // OnDisable.
        ClickDurationFilter.Instance.EnableVerification(originClickVerifyFlag);
    }

    void OnDestroy()
    {
        if (userDataForEvent != null)
        {
            userDataForEvent.Change -= OnDataChange;
        }
    }

    void PlaySoundEffect()
    {
        App.SoundMgr.Play(AudioResources.screenup, false, false, 1);
    }

    /// <summary>
    /// Redraws only when the panel is active in the hierarchy, so hidden instances do not rebuild
    /// avatars and rewards on every user-data change.
    /// </summary>
    private void OnDataChange(DataSysUser userData)
    {
        if (gameObject.activeInHierarchy)
        {
            RefreshUI();
        }
    }

    /// <summary>
    /// A null config is stored but triggers no redraw, leaving the previous contents on screen.
    /// </summary>
    public void SetConfig(InstanceLevelConfig config)
    {
        this.config = config;

        if (config != null)
        {
            RefreshUI();
        }
    }

    public void InitDefaultDifficult(int mask)
    {
        defaultDifficultMask = mask;
    }

    // No longer needed
    bool IsSweepCoolingDown()
    {
        return false;
    }

    /// <summary>
    /// The label shows the remaining sweep count for config.LevelID, formatted into the text_454
    /// template; it needs config to be set once adventureData is cached.
    /// </summary>
    void RefreshSweepLabels()
    {
        if (adventureData != null)
        {
            SweepLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_454"), adventureData.GetLevelSweepCountLeft(config.LevelID));
        }
    }

    /// <summary>
    /// Endless loop that refreshes the sweep label once per second. It runs until Unity stops the
    /// coroutine, for example when the GameObject is deactivated or destroyed.
    /// </summary>
    IEnumerator SweepTimer()
    {
        while (true)
        {
            RefreshSweepLabels();
            yield return new WaitForSeconds(1f);
        }
    }

    void OnEnable()
    {
        // Saves the current state before forcing verification on, so OnDisable can put back the
        // earlier value.
        originClickVerifyFlag = ClickDurationFilter.Instance.IsVerificationEnabled;
        ClickDurationFilter.Instance.EnableVerification(true);

        Logger.Log("SweepTimer starts.");
        // A new timer loop is started on each enable.
        StartCoroutine(SweepTimer());
    }

    /// <summary>
    /// Rebuilds all level-dependent widgets from config and the adventure data; config must be
    /// non-null because nearly every line below dereferences it.
    /// </summary>
    void RefreshUI()
    {
        adventureData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE) as DataSysAdventure;

        // First run only: difficulty 0 is chosen and the first toggle switched on. The flag is
        // cleared only after RefreshSelection, so toggle callbacks raised during this step are
        // ignored.
        if (initializingToggle)
        {
            bool highestDifficultAvailable = false;
            currentDifficulty = 0;
            if (!highestDifficultAvailable)
            {
                DifficultyToggles[0].value = true;
            }
            RefreshSelection();
            initializingToggle = false;
        }

        LevelLabel.text = App.Game.ConfigureMgr.InstanceConfMgr.GetLevelName(config);
        DescriptionLabel.text = MultilanguageMgr.GetMutiText(config.DescriptionID);
        EXLabel.text = config.PlayerExp.ToString();
        ChapterTitleLabel.text = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceName(config.InstanceID);
        Goldlabel.text = config.Gold.ToString();
        // Shows remaining over maximum plays, e.g. MaxPlayCount 3 with 1 play used gives "2/3".
        ChallengeCountLabel.text = string.Format("{0}/{1}", config.MaxPlayCount - adventureData.GetLevelCount(config.LevelID), config.MaxPlayCount);
        StaminaLabel.text = config.StaminaCost.ToString();
        SweepItemLabel.text = UIUtils.GetSweepItemCount().ToString();

        RefreshSweepLabels();
        RefreshSweepButtons();

        // Levels of type AS have no star rank: the star group is hidden and the level name is
        // centred at x = 0.
        if (config.Type == global::config.PBInstanceItemConf.PBInstanceType.AS)
        {
            BaseType.RankStarGroup.SetActive(false);
            LevelLabel.pivot = UIWidget.Pivot.Center;
            var labelPosition = LevelLabel.transform.localPosition;
            labelPosition.x = 0;
            LevelLabel.transform.localPosition = labelPosition;
        }
        else
        {
            BaseType.RankStarGroup.SetActive(true);
            int rank = adventureData.GetLevelRank(config.LevelID);
            // Stars up to the configured count and the sprite count are shown, lit below the
            // earned rank. With StarCount 3, five sprites and rank 2, sprites 0 and 1 are lit,
            // sprite 2 is gray, and sprites 3 and 4 are hidden by the next loop.
            for (int i = 0; i < Mathf.Min(config.StarCount, StarSprites.Length); ++i)
            {
                StarSprites[i].gameObject.SetActive(true);
                StarSprites[i].spriteName = (i < rank ? "icon_pve_level" : "icon_pve_level_gray");
            }
            for (int i = config.StarCount; i < StarSprites.Length; ++i)
            {
                StarSprites[i].gameObject.SetActive(false);
            }
            // With stars visible the name is right-pivoted, but its x position set in the AS
            // branch is not restored here.
            LevelLabel.pivot = UIWidget.Pivot.Right;
        }
        
        // Extremely bad practice! Don't do this in normal way.
        // Consider object caching, or create the pool when initializing this UI.
        HeroAvatarGrid.gameObject.RemoveAllChildren();
        // One clone of the HeroAvatar template per opponent, each switched on and given its
        // opponent data.
        for (int i = 0; i < config.Opponents.Count; ++i)
        {
            var avatarObj = NGUITools.AddChild(HeroAvatarGrid.gameObject, HeroAvatar.gameObject);
            avatarObj.SetActive(true);
            avatarObj.GetComponent<AdventureHeroAvatar>().SetData(config.Opponents[i]);
        }
        // Reposition lays the children out at once, and repositionNow asks the grid to do it again
        // on its next update.
        HeroAvatarGrid.Reposition();
        HeroAvatarGrid.repositionNow = true;

        // The "no drop" label appears only when the level has no rewards at all.
        NoDropLabel.gameObject.SetActive(config.Rewards.Count == 0);
        // Set rewards
        for (int i = 0; i < Mathf.Min(RewardFrames.Length, config.Rewards.Count); ++i)
        {
            // Fills at most as many frames as exist. The indicator and icon arrays are indexed
            // with the same i, so each must be at least as long as the number of frames used.
            RewardFrames[i].SetActive(true);
            RewardIcons[i].SetIconType((GlobalType)config.Rewards[i].type);
            GlobalType itemId = (GlobalType)config.Rewards[i].type;
            RewardFrames[i].GetComponent<ItemFrame>().SetItemType(itemId, false);
            RewardFrames[i].GetComponent<ItemFrame>().SetItemLevel(config.Rewards[i].level);
            RewardBackgroundIcons[i].SetItemType((GlobalType)config.Rewards[i].type, false);
            // Each reward type switches on its own indicator: soul, artifact, or fragment
            // (equipment, artifact or gem).
            SoulIndicatorObj[i].SetActive(itemId.IsHeroSoul());
            if (itemId.IsArtifact()) {
                var artifactConf = App.Game.ConfigureMgr.GetArtifactConf((int)itemId);
                ArtifactIndicatorObj[i].SetActive(artifactConf == null || artifactConf.type != (int)PBArtifactConf.PBArtifactType.ARTIFACT_SOUL);
            } else
            {
                ArtifactIndicatorObj[i].SetActive(false);
            }
            // This sets the artifact indicator from IsArtifact alone after the branch above, so
            // the value left on screen is the one set here.
            ArtifactIndicatorObj[i].SetActive(itemId.IsArtifact());
            EquipFragmentIndicatorObj[i].SetActive(itemId.IsEquipFragment() || itemId.IsArtifactFragment() || itemId.IsGemFragment());
        }

        // Disable unused 
        for (int i = config.Rewards.Count; i < RewardFrames.Length; ++i)
        {
            // Hides frames from Rewards.Count onward; when there are more rewards than frames this
            // loop does not run.
            RewardFrames[i].SetActive(false);
        }
    }

    /// <summary>
    /// Shows both sweep buttons, but only when both objects are assigned; if either is missing,
    /// neither is touched.
    /// </summary>
    void RefreshSweepButtons()
    {
        bool showSweepButtons = true;

        if (SweepButtonObj != null && SweepOnceButtonObj != null)
        {
            SweepButtonObj.SetActive(showSweepButtons);
            SweepOnceButtonObj.SetActive(showSweepButtons);
        }
    }

    void RefreshSelection()
    {
        // Indexes the three-entry key table, so currentDifficulty must already be 0..2 when this
        // runs.
        DropProbabilityLabel.text = MultilanguageMgr.GetMutiText(DropProbabilityTextIDs[currentDifficulty]);
        RefreshSweepButtons();
    }

    /// <summary>
    /// Called through Invoke by its string name from OnSweepCoolingDown, so renaming it breaks that
    /// delayed call.
    /// </summary>
    void ShowInsufficientMojo()
    {
        Logger.Log("Should show insifficient mojo dialog.");
        // Re-design brought this dialog to shop frame method
        ShopFrame.Instance.DealInsufficientMojo();
    }

    /// <summary>
    /// Opens a two-button dialog: buy one sweep item with mojo, or use a sweep item already owned.
    /// The cost and count shown are read once, when the dialog opens.
    /// </summary>
    void OnSweepCoolingDown(int difficulty)
    {
        DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        DataSysShop dataSysShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
        int sweepItemID = App.Game.ConfigureMgr.Cfg.globalConf.sweepItemId;
        int sweepItemStoreID = App.Game.ConfigureMgr.Cfg.globalConf.sweepItemShopGid;
        // Mojo price of one unit of the sweep item's shop entry, compared with the player's mojo
        // when the buy button is pressed.
        int requiredMojo = dataSysShop.CalSingleShopItemMojo(sweepItemStoreID);
        int itemCount = UIUtils.GetSweepItemCount();

        DialogFeature1EventHandler buyItemHandler = () =>
        {
            Logger.Log("Left button hit.");
            if (dataSysUser.ViewUser.mojo < requiredMojo)
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
                // The dialog is closed first, and the insufficient-mojo handling is delayed 0.3
                // seconds by Invoke.
                Invoke("ShowInsufficientMojo", 0.3f);
            }
            else
            {
                Logger.Log("Buying sweep item using store ID: " + sweepItemStoreID + "(item ID: " + sweepItemID + ")");
                // Sends a purchase of one unit of the shop entry; the other two arguments are left
                // at their defaults.
                HttpItemSender.SendBuyItemRequset(sweepItemStoreID, default(int), 1, default(long));
            }
        };
        DialogFeature2EventHandler useItemHandler = () =>
        {
            Logger.Log("Right button hit.");
            // Looks up the sweep item in the player's data; a missing item produces a toast
            // instead of a request.
            var theItem = dataSysUser.GetItem(sweepItemID);
            if (theItem != null)
            {
                // Sets the success text that BagFrame shows for this use, then sends the use
                // message for one item.
                BagFrame.UseItemSuccessText = MultilanguageMgr.GetMutiText("item_020012");
                HttpItemSender.SendPBItemUseMessage(theItem.id, 1);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
            }
            else
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_655"));
            }
        };
        UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_467"),
            false, "icon_mojo", "icon_ticket", "" + requiredMojo, "" + itemCount,
            MultilanguageMgr.GetMutiText("text_452"), MultilanguageMgr.GetMutiText("text_453"), string.Empty,
            delegate (bool confirm) { },
            buyItemHandler,
            useItemHandler
            );
    }

    /// <summary>
    /// Opens the sweep result frame with a locally built response of ten sweeps, each holding
    /// several StaminaItem rewards, plus five extra StaminaItem rewards; no request is sent.
    /// </summary>
    void TestSweepResultPanel()
    {
        var frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.AdventureSweepResultFrame) as AdventureSweepResultFrame;
        frame.SweepResponse = new rpc.PBInstanceSweepMessage.PBResponse();
        for (int i = 0; i < 10; ++i)
        {
            var reward = new rpc.PBInstanceSweepMessage.PBSweepReward();

            // Random.Range with ints excludes the upper bound, and it is drawn again at every loop
            // check.
            for (int k = 0; k < UnityEngine.Random.Range(4, 8); ++k)
            {
                var item = new PBViewReward();
                item.count = 1;
                item.type = (int)GlobalType.StaminaItem;
                reward.reward.Add(item);
            }

            frame.SweepResponse.result.Add(reward);
        }

        for (int k = 0; k < 5; ++k)
        {
            var item = new PBViewReward();
            item.count = 1;
            item.type = (int)GlobalType.StaminaItem;
            frame.SweepResponse.extraReward.Add(item);
        }

        App.Game.GUIFrameMgr.Active((int)GameFrameID.AdventureSweepResultFrame);
    }

    public void OnSweepBtn()
    {
        // Sends a GUI message that calls OnSweepBtnImpl by name, so the method name must stay
        // unchanged.
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "OnSweepBtnImpl"));
    }

    /// <summary>
    /// The times argument is not used; Sweep computes the count itself.
    /// </summary>
    void OnSweepBtnImpl(int times)
    {
        Sweep(false);
    }

    public void OnSweepOnceBtn()
    {
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "OnSweepOnceBtnImpl"));
    }

    void OnSweepOnceBtnImpl(int times)
    {
        Sweep(true);
    }

    /// <summary>
    /// Runs the sweep checks in a fixed order and stops at the first failure. The order is:
    /// three-star rank, unfinished last level, VIP repeat permission, repeat-sweep player level,
    /// single-sweep player level, remaining sweeps, sweep items, and stamina. Only when all pass
    /// does it send the request.
    /// </summary>
    public void Sweep(bool once)
    {
        DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        var vipConf = App.Game.ConfigureMgr.GetVipConf(userData.ViewUser.vip.vipLevel);
        DataSysAdventure dataSysAdventure = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE) as DataSysAdventure;
        int sweepTimesLeft = dataSysAdventure.GetLevelSweepCountLeft(config.LevelID);
        // A single sweep asks for at most one run, a full sweep for every run left. With 5 left,
        // once gives 1 and full gives 5; with 0 left both give 0.
        int times = once ? Mathf.Min(1, sweepTimesLeft) : sweepTimesLeft;
        int sweepItemCount = UIUtils.GetSweepItemCount();
        int playerLevel = userData.ViewUser.level;
        // Player level needed for repeated sweeps; single sweeps are checked against
        // sweepOpenLevel further down.
        bool isSweepRepeatedlyOpen = playerLevel >= App.Game.ConfigureMgr.Cfg.globalConf.repeatSweepOpenLevel;

        // Refuse to quick sweep if current level is last level but has not been finished
        int lastSweepableLevelId = config.IsNormalLevel ? dataSysAdventure.LastLevelID : dataSysAdventure.LastEliteLevelID;
        // Normal and elite levels each track their own last level and finished flag.
        bool lastSweepableFinished = config.IsNormalLevel ? dataSysAdventure.LastLevelFinished : dataSysAdventure.LastEliteInstanceFinished;

        // Refuse if current level is Normal or Elite level but not with rank 3 (sweep is available only when gained all rewards)
        if (config.Type != global::config.PBInstanceItemConf.PBInstanceType.AS
            && dataSysAdventure.GetLevelRank(config.LevelID) < (int)global::config.PBInstanceItemConf.PBInstanceRank.Rank3)
        {
            var err = MultilanguageMgr.GetMutiText("text_1445");
            UICommon.ShowToast(err);
        }
        else if (config.LevelID == lastSweepableLevelId && !lastSweepableFinished)
        {
            // Reached when this level is the last sweepable one and it is not yet finished.
            var err = MultilanguageMgr.GetMutiText("text_1944");
            UICommon.ShowToast(err);
        }
        else if (!once && !vipConf.canSweepRepeatedly)
        {
            // Repeated sweep without VIP permission: the left button only closes the dialog, and
            // the right button opens the diamond purchase frame and closes the dialog.
            UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_916"),
                false,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                MultilanguageMgr.GetMutiText("text_1133"),
                MultilanguageMgr.GetMutiText("text_1132"),
                string.Empty,
                null,
                () =>
                {
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
                },
                () =>
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BuyDiamondFrame);
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
                }
                );
        }
        else if (!once && vipConf.canSweepRepeatedly && !isSweepRepeatedlyOpen)
        {
            // The message receives the configured open level plus one, while the check above
            // compares the player level with the configured value itself.
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_993"),
                App.Game.ConfigureMgr.Cfg.globalConf.repeatSweepOpenLevel + 1
                ));
        }
        else if (once && playerLevel < App.Game.ConfigureMgr.Cfg.globalConf.sweepOpenLevel)
        {
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_656"),
                App.Game.ConfigureMgr.Cfg.globalConf.sweepOpenLevel + 1));
        }
        else if (sweepTimesLeft == 0)
        {
            // Under no circumstance that player can sweep a level not enough times to serve the player
            GameResourceUtil.OnInsufficientChallengeCount(config, currentDifficulty);
        }
        else if (sweepItemCount < times)
        {
            // Sweep item is needed for user to sweep, and the sweep item count is insufficient
            UICommon.OnToBuySweep();
        }
        else
        {
            // Stamina is checked for the whole batch, e.g. 5 runs of a 6-stamina level need 30.
            int requiredStamina = times * config.StaminaCost;
            if (userData.ViewUser.stamina < requiredStamina)
            {
                GameResourceUtil.OnInsufficientStanima();
            }
            else
            {
                // Clean existing sweep result
                var sweepResultFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.AdventureSweepResultFrame) as AdventureSweepResultFrame;
                // Clears any previous response before activating the frame, so an earlier sweep's
                // result is not shown while the new request is pending.
                sweepResultFrame.SweepResponse = null;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.AdventureSweepResultFrame);

                // Sends the level, selected difficulty and run count; the callback gets null on
                // failure and only logs in that case.
                HttpInstanceMsgSender.SendSweepRequest(config.LevelID, currentDifficulty, times, delegate (rpc.PBInstanceSweepMessage message)
                {
                    if (message != null)
                    {
                        // Logs one bracket group per sweep run, e.g. "[(5, 1, 0)],[(7, 2, 1), (3,
                        // 1, 0)]" for two runs, each item shown as type, count and level.
                        Logger.Log("Sweep rewards: " + string.Join(",", message.response.result.Select(e =>
                        {
                            return "[" + string.Join(", ", e.reward.Select(r =>
                            {
                                return "(" + r.type + ", " + r.count + ", " + r.level + ")";
                            }).ToArray()) + "]";
                        }).ToArray()));

                        
                        var sweepFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.AdventureSweepResultFrame) as AdventureSweepResultFrame;
                        // Passes the response to the result frame through a by-name wrapper call.
                        sweepFrame.CallWapperFunction("SetData", message.response);
                        // Special rewards are assigned only when present, so an empty or missing
                        // list keeps whatever the frame already held.
                        if (message.response.specialReward != null && message.response.specialReward.Count > 0)
                        {
                            sweepFrame.SpecialRewards = message.response.specialReward;
                        }

                        // Each frame that can show items gained from the sweep is refreshed only
                        // if it is currently active.
                        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ArtifactSynthesisFrame))
                        {
                            ArtifactSynthesisFrame.Instance.CacheStack();
                            ArtifactSynthesisFrame.Instance.CallWapperFunction("InitUI", null);
                        }

                        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.GemAcquireStatckFrame))
                        {
                            GemAcquireStatckFrame.Instance.CacheStack();
                            GemAcquireStatckFrame.Instance.CallWapperFunction("InitMainGem", GemAcquireStatckFrame.GemGid);
                        }

                        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
                        {
                            HeroInformationFrame.Instance.Refresh();
                        }

                        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ArtifactAdventureListFrame))
                        {
                            ArtifactAdventureListFrame.Instance.CallWapperFunction("RefreshUI", null);
                        }

                        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.TaskListFrame)
                            && TaskListFrame.Instance.IsActive)
                        {
                            TaskListFrame.Instance.Refresh(TaskListFrame.Instance.Category);
                        }

                        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipFragmentFrame)
                            && EquipFragmentFrame.Instance.IsActive)
                        {
                            EquipFragmentFrame.Instance.Refresh();
                        }

                        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipChooseFrame))
                        {
                            EquipChooseFrame.Instance.RebuildEquipList();
                        }

                        // Broadcasts a named game event after every successful sweep.
                        App.Game.EventMgr.SendEvent(new LittleEmpire2.GameLogic.GameEvent.NorGameEvent("UpdateHeroToBattleIndicator"));
                    }
                    else
                    {
                        Logger.Log("Sweep Response returns failure.");
                    }
                });
            }
        }
    }

    /// <summary>
    /// Finds the first toggle that is on and makes its index the difficulty; toggles [off, on, off]
    /// give 1. If none is on, i equals the array length and the difficulty stays as it was.
    /// </summary>
    public void OnSelectionChange()
    {
        if (!initializingToggle)
        {
            int i = 0;
            for (; i < DifficultyToggles.Length; ++i)
            {
                if (DifficultyToggles[i].value)
                {
                    break;
                }
            }

            Logger.Log("Toggle trigger: " + i);
            if (i < DifficultyToggles.Length)
            {
                currentDifficulty = i;
            }

            RefreshSelection();
        }
    }

    /// <summary>
    /// Checks that the difficulty is unlocked by the earned rank, that there is enough stamina for
    /// one run, and that plays are left. Then it either chains into the next battle or opens hero
    /// preparation.
    /// </summary>
    public void OnFightBtn()
    {
        DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        DataSysAdventure adventureData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE) as DataSysAdventure;
        int rank = adventureData.GetLevelRank(config.LevelID);

        // Difficulty is compared directly with the earned rank, so with rank 0 only difficulty 0
        // passes; the toast text depends on whether the blocked difficulty is HARD.
        if (currentDifficulty > rank)
        {
            var err = MultilanguageMgr.GetMutiText(currentDifficulty == (int)global::config.PBInstanceItemConf.PBInstanceDifficult.HARD ? "text_977" : "text_978");
            UICommon.ShowToast(err);
        }
        else if (userData.ViewUser.stamina < config.StaminaCost)
        {
            GameResourceUtil.OnInsufficientStanima();
        }
        else if (adventureData.GetLevelCount(config.LevelID) >= config.MaxPlayCount)
        {
            // Plays used are compared with MaxPlayCount; reaching the maximum blocks the fight.
            GameResourceUtil.OnInsufficientChallengeCount(config, currentDifficulty);
        }
        else
        {
            // Deferred start used after hero preparation. It closes this frame, records the
            // difficulty and config on Battle3DState before sending the prepare request, and then
            // leaves the current state in its own way.
            Action GoFight = () =>
            {
                TweenFinishClose();

                Battle3DState.InstanceDifficulty = currentDifficulty;
                Battle3DState.CurrInstanceLevelConfig = this.config;

                HttpBattleSender.InstancePrepareRequest(config.LevelID);

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.GemAcquireStatckFrame))
                {
                    GemAcquireStatckFrame.Instance.CacheStack();
                }

                // From the chapter map, the camera flies toward this level's anchor; OperationMgr
                // is cleared first.
                if (App.Game.GameStateMgr.ActiveState is AdventureChapterState)
                {
                    var chapterIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceIndex(this.config.InstanceID);
                    var anchorObj = AdventureLevelCanvas.ActiveCanvas.GetLevelAnchor(chapterIndex, this.config);

                    var currentState = App.Game.GameStateMgr.ActiveState as AdventureChapterState;

                    App.Game.LogicSceneMgr.OperationMgr = null;
                    currentState.FlyToBattle(
                    EBattle3DType.eInstance,
                        anchorObj
                        );
                }
                else if (App.Game.GameStateMgr.ActiveState is BuildingState)
                {
                    App.Game.GUIFrameMgr.PushStoreFrame();
                    var currentState = App.Game.GameStateMgr.ActiveState as BuildingState;

                    currentState.FlyToIsland(EBattle3DType.eInstance);
                }
            };


            // Already in battle: the frame closes and the next battle is loaded directly, with no
            // preparation frame.
            if (App.Game.GameStateMgr.ActiveState is Battle3DState)
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventureLevelInfoFrame, true);

                var battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
                battleState.TryLoadNextBattle(true);
                battleState.BeforePrepare();
            }
            else
            {
                // Outside battle, GoFight runs only when the preparation frame invokes this
                // callback.
                FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(delegate
                {
                    GoFight();
                }, FightHeroPrepareFrame.EPrepareType.eNormal);
            }
        }
    }

    /// <summary>
    /// Plays the reverse tween and registers TweenFinishClose to run when it finishes, so the frame
    /// closes after the slide-out.
    /// </summary>
    public void OnCloseBtn()
    {
        App.SoundMgr.Play(AudioResources.screenup);

        tweenPos.AddOnFinished(new EventDelegate(this, "TweenFinishClose"));
        tweenPos.PlayReverse();
        tweenPos.enabled = true;
    }

    /// <summary>
    /// Called both as the tween finish callback and from GoFight. Deactivating the frame inside a
    /// battle state also quits that battle.
    /// </summary>
    void TweenFinishClose()
    {
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventureLevelInfoFrame, true);
		if (App.Game.GameStateMgr.ActiveState is Battle3DState)
		{
            var battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
            battleState.BattleQuit();
        }
    }
}
