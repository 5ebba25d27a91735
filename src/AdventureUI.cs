/*
 * Drives the adventure scene's on-screen controls. Awake copies the widget references from a
 * sibling XDataAdventureUI component, and Start and the Refresh methods then set each indicator
 * from the game's data systems. The mode button runs a two-pass fade: OnModeBtnClick fades the
 * mask in, and OnSwitchingAnimationFinish switches the adventure mode while the mask is opaque,
 * then fades it back out. The isNormalMode field links these steps. It holds the old mode until
 * RefreshModeUI re-reads the active state, and the new mode after that. The chapter navigation
 * methods step through the instance configuration list by index and keep the previous/next buttons
 * in step with the new index.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

/// <summary>
/// UI root for adventure scene.
/// </summary>
public class AdventureUI : MonoBehaviour {

    /// <summary>
    /// Static handle to the current UI. The constructor assigns it and Start assigns it again, so
    /// the newest instance wins; OnDestroy sets it back to null.
    /// </summary>
    public static AdventureUI ActiveInstance { get; private set; }

    public AdventureUI()
    {
        ActiveInstance = this;
    }

    /// <summary>
    /// Kept so that OnDestroy unsubscribes from the same DataSysUser object that Start subscribed
    /// to.
    /// </summary>
    private DataSysUser userDataForChangeNotification;

    public GameObject NewMailIndicator;

    /// <summary>
    /// Indicators for new task and deliveries.
    /// </summary>
    public GameObject NewTaskIndicator;

    public GameObject EliteBattleIndicator;

    public GameObject NewDailyTaskIndicator;

    public GameObject BagIndicator;

    public GameObject HeroFormationIndicator;

    /// <summary>
    /// Transition mask object.
    /// </summary>
    public GameObject SwitchingMaskObj;

    public UIButton ModeButton;

    public GameObject ModeButtonEffectObj;

    public UILabel ModeLabel;

    public UILabel EliteChallengeCountLabel;

    /// <summary>
    /// True when no adventure chapter state is active or the active one is in Normal mode. Only
    /// RefreshModeUI writes it.
    /// </summary>
    private bool isNormalMode;

    /// <summary>
    /// Color of fog.
    /// </summary>
    private readonly Color[] FogColors = new Color[]
    {
        new Color(0.2862745F,0.60f,0.99607843F),
        new Color(0.7490196F,0.34509805F,1.00F),
    };

    // Use this for initialization
    void Start()
    {
        ActiveInstance = this;
        // This subscription is removed in OnDestroy, not in OnDisable, so events still arrive
        // while the object is inactive; OnDataChange filters those out.
        userDataForChangeNotification = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        userDataForChangeNotification.Change += OnDataChange;
        GUIFrameBuilder.TransformLanguage(this.gameObject);
        RefreshModeUI();
    }

    private void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable. The indicators are refreshed right away
        // because mail changes made while disabled were never received.
        MailController.Instance.Changed += OnMailChange;
        RefreshNewMailIndicator();

        RefreshBagIndicator();
    }

    private void OnDisable()
    {
        MailController.Instance.Changed -= OnMailChange;
    }

    void OnDestroy() {
        ActiveInstance = null;

        if (null != userDataForChangeNotification)
        {
            userDataForChangeNotification.Change -= OnDataChange;
        }
    }

    /// <summary>
    /// 设置宝箱遮罩是否显示
    /// </summary>
    public void SetChestMaskActive(bool active)
    {
        baseType.ChestMaskObj.SetActive(active);
    }

    /// <summary>
    /// Events handle when DataSysUser is changed.
    /// </summary>
    /// <param name="userData"></param>
    private void OnDataChange(LittleEmpire2.GameLogic.DataSystem.DataSysUser userData)
    {
        // Skipped while the UI is inactive in the hierarchy, so the mode widgets are only updated
        // while they are visible.
        if (gameObject.activeInHierarchy)
            RefreshModeUI();
    }

    /// <summary>
    /// Refreshes the mode button UI.
    /// </summary>
    public void RefreshModeUI()
    {
        AdventureChapterState activeAdventure = App.Game.GameStateMgr.ActiveState as AdventureChapterState;
        // A missing adventure state counts as Normal mode, so the label and fog default to the
        // normal look outside a chapter.
        if ((null == activeAdventure) || (AdventureChapterState.AdventureMode.Normal == activeAdventure.Mode))
        {
            isNormalMode = true;
        }
        else
        {
            isNormalMode = false;
        }
        // 获取多语言
        ModeLabel.text = MultilanguageMgr.GetMutiText(isNormalMode ? "text_1066" : "text_1065");
        // 精英模式特效
        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // The effect shows once the user's level reaches the configured elite open level. For
        // example, with an open level of 20, levels 20 and above show it and 19 hides it. A
        // missing user hides it.
        ModeButtonEffectObj.SetActive(
            (null != user) && (user.ViewUser.level >=
                App.Game.ConfigureMgr.Cfg.globalConf.eliteInstanceOpenLevel)
        );

        // Both elite widgets are always hidden here, whatever the mode.
        EliteBattleIndicator.SetActive(false);
        EliteChallengeCountLabel.gameObject.SetActive(false);

        // Reads a static flag shared with MainUIFrame; OnClickBagButton clears it.
        BagIndicator.SetActive(MainUIFrame.haveNewItemInBag);

        HeroFormationIndicator.SetActive(GameLogicUtil.HaveHeroIndicatorOn());
    }

    /// <summary>
    /// Refreshes mode related scene elements.
    /// </summary>
    private void RefreshScene()
    {
        int index = isNormalMode ? 0 : 1;
        RenderSettings.fogColor = FogColors[index];
    }

    /// <summary>
    /// Refreshes the hero to battle indicator.
    /// </summary>
    public void RefreshHeroToBattleIndicator()
    {
    }

    /// <summary>
    /// Update the task indicator.
    /// </summary>
    public void RefreshTaskIndicator()
    {
        // Reset first so the indicator ends up on only if at least one main task in the dictionary
        // has finished status.
        NewTaskIndicator.SetActive(false);
        DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
        foreach (TaskInfo task in dataSysTaskList.TaskDic.Values)
        {
            if ((task.TaskType == (int)TaskInfo.TASK_TYPE.MAIN_TASK) && (task.Task.status == (int)TaskInfo.TASK_STATUS.TS_FINISHED))
            {
                NewTaskIndicator.SetActive(true);
            }
        }

        // check weak guide
        const long taskConf_id = 71003028L;
        // Weak guide 5 is turned on only while this task exists and is unfinished. It is turned
        // off when the task is finished or absent.
        if (dataSysTaskList.TaskDic.ContainsKey(taskConf_id) &&
            dataSysTaskList.TaskDic[taskConf_id].Task.status == (int)TaskInfo.TASK_STATUS.TS_UNFINISH)
        {
            LittleEmpire2.App.Game.NewbieGuideMgr.SetWeakNewbieguide(5, true);
        }
        else
        {
            LittleEmpire2.App.Game.NewbieGuideMgr.SetWeakNewbieguide(5, false);
        }
    }

    /// <summary>
    /// Update the daily task indicator.
    /// </summary>
    public void RefreshDailyTaskIndicator()
    {
        // Unlike RefreshTaskIndicator, this one tolerates an unassigned indicator and then does
        // nothing.
        if (NewDailyTaskIndicator != null)
        {
            NewDailyTaskIndicator.SetActive(false);
            DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
            foreach (TaskInfo task in dataSysTaskList.DailyTaskDic.Values)
            {
                if ((task.TaskType == (int)TaskInfo.TASK_TYPE.DAILY_TASK) && (task.DailyTask.status == (int)TaskInfo.TASK_STATUS.TS_FINISHED))
                {
                    NewDailyTaskIndicator.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Toggles the current adventure mode.
    /// </summary>
    public void OnModeBtnClick() {
        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // Below the elite open level the switch is refused with a toast, and no mask or guide step
        // happens.
        if (user.ViewUser.level <
            App.Game.ConfigureMgr.Cfg.globalConf.eliteInstanceOpenLevel)
        {
            // 获取多语言
            UICommon.ShowToast(
                string.Format(MultilanguageMgr.GetMutiText("text_1018"), App.Game.ConfigureMgr.Cfg.globalConf.eliteInstanceOpenLevel + 1),
                0
                );
            return;
        }

        SwitchingMaskObj.SetActive(true);
        var disableTimer = SwitchingMaskObj.EnsureComponent<DisableInTime>();
        // The fallback disable time is twice the tween duration, which is the length of one
        // forward play plus one reverse play.
        disableTimer.DisableAfterSeconds = SwitchingMaskObj.GetComponent<UITweener>().duration * 2;
        // Starting from zero alpha lets the alpha test in OnSwitchingAnimationFinish recognise the
        // end of the fade-in.
        SwitchingMaskObj.GetComponent<UISprite>().alpha = 0;
        SwitchingMaskObj.GetComponent<UITweener>().PlayForward();

        // Check step of newbieguide.
        if (null != App.Game.NewbieGuideMgr.ActiveNewbieGuide)
        {
            // The newbie guide advances only when its current arrow points at this switch button,
            // so a click during other guide steps leaves the guide unchanged.
            if (LittleEmpire2.App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget ==
                "UI Root/AdventureUI/RightBottom/MenuButtons/SwitchModeButton")
            {
                LittleEmpire2.App.Game.NewbieGuideMgr.NextStep();
            }
        }
    }

    public void OnSwitchingAnimationFinish()
    {
        UISprite sprite = SwitchingMaskObj.GetComponent<UISprite>();
        // An alpha above 0.5 means the fade-in has ended and the mask covers the screen, so the
        // switch happens now. Otherwise the fade-out has ended, and the mask is hidden instead.
        if (sprite.alpha > 0.5f)
        {
            Logger.LogCyan("Mode switching: " + (isNormalMode ? "on" : "off"));
            AdventureChapterState adventureState = App.Game.GameStateMgr.ActiveState as AdventureChapterState;
            if (null != adventureState)
            {

                // isNormalMode still holds the old mode here, so the opposite mode is requested.
                adventureState.SwitchMode(isNormalMode ?
                    AdventureChapterState.AdventureMode.Elite
                    : AdventureChapterState.AdventureMode.Normal);

                // RefreshModeUI must run first. It updates isNormalMode to the new mode, and
                // RefreshScene and the canvas logic below depend on that value.
                RefreshModeUI();
                RefreshScene();

                // Invalidate currently active UI.
                if (null != AdventureLevelCanvas.ActiveCanvas)
                {
                    DataSysAdventure adventure = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE) as DataSysAdventure;

                    int lastOpenEliteInstance = adventure.GetLastOpenEliteInstanceID();
                    AdventureLevelCanvas.AdventureMode mode =
                        isNormalMode ? AdventureLevelCanvas.AdventureMode.Normal : AdventureLevelCanvas.AdventureMode.Elite;
                    // Entering elite while the canvas shows a later chapter than elite allows
                    // sends the player to the last open elite chapter. For example, if the last
                    // open elite instance is 5 and the canvas is on 8, it moves to 5.
                    if (!isNormalMode && (lastOpenEliteInstance < AdventureLevelCanvas.ActiveCanvas.InstanceID))
                    {
                        AdventureChapterOperationMgr operationMgr = App.Game.LogicSceneMgr.OperationMgr as AdventureChapterOperationMgr;
                        // The true argument activates the chapter in elite mode, matching the
                        // !isNormalMode passed by NavigateToInstance.
                        operationMgr.ActiveChapterByID(lastOpenEliteInstance, true);
                        int islandIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetIslandIndexByID(lastOpenEliteInstance);
                        (App.Game.LogicSceneMgr.Camera.CameraAI as AdventureChapterCameraAI).SetCameraRestoreIsland(islandIndex);

                        // The canvas chapter is set after a short delay rather than at once,
                        // letting the chapter activation above take effect first.
                        Invoke("LocateToLastEliteChapter", 0.01f);
                    }
                    else
                    {
                        AdventureLevelCanvas.ActiveCanvas.SetMode(mode);
                    }

                }

                // The parent is toggled a little later, after the mode and chapter changes above
                // have been applied.
                Invoke("InvalidateUI", 0.1f);
            }
            // The mask fades back out from full cover; the end of this pass takes the else branch
            // below.
            SwitchingMaskObj.GetComponent<UITweener>().PlayReverse();
        }
        else
        {
            SwitchingMaskObj.SetActive(false);
        }
    }

    /// <summary>
    /// Switches to previous chapter.
    /// </summary>
    public void OnPreviousChapterBtn()
    {
        Logger.LogYellow("Previous chapter button clicked.");
        int activeInstanceID = AdventureLevelCanvas.ActiveCanvas.InstanceID;
        int activeInstanceIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceIndex(activeInstanceID);
        // Index 0 is the first configured instance, so there is nothing before it and the click
        // does nothing.
        if (activeInstanceIndex > 0)
        {
            int newInstanceID = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(activeInstanceIndex - 1).ID;
            // The buttons are refreshed with the new index rather than re-reading the canvas,
            // which may not have moved yet.
            NavigateToInstance(newInstanceID);
            RefreshChapterNavigationButtonUI(activeInstanceIndex - 1);
        }
    }

    /// <summary>
    /// Switches to next chapter.
    /// </summary>
    public void OnNextChapterBtn()
    {
        Logger.LogYellow("Next chapter button clicked.");

        int activeInstanceID = AdventureLevelCanvas.ActiveCanvas.InstanceID;
        int activeInstanceIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceIndex(activeInstanceID);
        // With 10 configured instances, index 9 is the last, so the next button does nothing
        // there.
        if (activeInstanceIndex < (App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount() - 1))
        {
            int newInstanceID = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(activeInstanceIndex + 1).ID;
            NavigateToInstance(newInstanceID);
            RefreshChapterNavigationButtonUI(activeInstanceIndex + 1);
        }
    }

    private void NavigateToInstance(int instanceID)
    {
        AdventureChapterOperationMgr operationMgr = App.Game.LogicSceneMgr.OperationMgr as AdventureChapterOperationMgr;

        AdventureChapterCameraAI cameraAI = App.Game.LogicSceneMgr.Camera.CameraAI as AdventureChapterCameraAI;
        if (null != cameraAI)
        {
            int islandIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetIslandIndexByID(instanceID);
            // The camera's restore island is set before the chapter is activated, so the camera
            // targets the island of the new instance.
            cameraAI.SetCameraRestoreIsland(islandIndex);
        }

        // The second argument is true in elite mode, so navigation keeps the current mode.
        operationMgr.ActiveChapterByID(instanceID, !isNormalMode);
    }

    private void LocateToLastEliteChapter()
    {
        DataSysAdventure adventure = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE) as DataSysAdventure;
        int lastOpenEliteInstance = adventure.GetLastOpenEliteInstanceID();

        // Re-reads the last open elite instance when the delayed call runs, not when it was
        // scheduled.
        AdventureLevelCanvas.ActiveCanvas.SetChapter(lastOpenEliteInstance,
            AdventureLevelCanvas.AdventureMode.Elite);
                        
    }

    private void InvalidateUI()
    {
        // Deactivate currently active UI.
        transform.parent.gameObject.SetActive(false);

        // Turning the parent off and on again makes Unity call OnDisable and OnEnable on the
        // enabled components beneath it. Here that re-subscribes mail changes and refreshes the
        // mail and bag indicators.
        transform.parent.gameObject.SetActive(true);
    }

    private void OnMailChange(object sender, System.EventArgs args)
    {
        RefreshNewMailIndicator();
    }

    private void RefreshNewMailIndicator()
    {
        if (null != NewMailIndicator)
            NewMailIndicator.SetActive(MailController.Instance.ShouldShowIndicator());
    }

    private void RefreshBagIndicator()
    {
        if (null != BagIndicator)
            BagIndicator.SetActive(MainUIFrame.haveNewItemInBag);
    }

    public void OnClickBagButton()
    {
        // Clears the shared static flag, so later calls to RefreshBagIndicator and RefreshModeUI
        // also keep the indicator hidden.
        MainUIFrame.haveNewItemInBag = false;
        if (null != BagIndicator)
            BagIndicator.SetActive(MainUIFrame.haveNewItemInBag);
    }


    #region guide hand related

    private bool isGuideHandVisible;

    public void SetGuideHandVisible(bool visible)
    {
        // The XOR is true only when the requested visibility differs from the cached one, so
        // repeated calls with the same value do nothing.
        if (isGuideHandVisible ^ visible)
        {
            baseType.GuidingHandObj.SetActive(visible);
            // The cache is read back from activeSelf, so it reflects the object's real state
            // rather than the requested one.
            isGuideHandVisible = baseType.GuidingHandObj.activeSelf;
        }
    }

    #endregion

    #region chapter navigation button related

    public void SetChapterNavigationButtonsVisible(bool visible)
    {
        foreach (GameObject buttonObj in baseType.ChapterNavigationButtonObjs)
        {
            buttonObj.SetActive(visible);
        }
    }

    public void RefreshChapterNavigationButtonUI(int chapterIndex)
    {
        // Element 0 is taken as the previous button and element 1 as the next button. For example,
        // with 5 instances, index 0 disables previous and index 4 disables next.
        UIButton previousButton = baseType.ChapterNavigationButtonObjs[0].GetComponent<UIButton>();
        UIButton nextButton = baseType.ChapterNavigationButtonObjs[1].GetComponent<UIButton>();
        previousButton.isEnabled = (chapterIndex > 0);
        nextButton.isEnabled = (chapterIndex < (App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount() - 1));
    }

    #endregion

    #region XType定义

    public XDataAdventureUI baseType;
    void Awake()
    {
        // Awake runs before OnEnable and Start, so the fields copied here are ready before those
        // methods use them. Without an XDataAdventureUI the fields keep their serialized values.
        baseType = GetComponent<XDataAdventureUI>();
        if (null != baseType)
        {
            // The sibling data component's enabled flag decides whether this component stays
            // enabled.
            enabled = baseType.enabled;
            this.NewMailIndicator = baseType.NewMailIndicator;
            this.NewTaskIndicator = baseType.NewTaskIndicator;
            this.EliteBattleIndicator = baseType.EliteBattleIndicator;
            this.NewDailyTaskIndicator = baseType.NewDailyTaskIndicator;
            this.BagIndicator = baseType.BagIndicator;
            this.HeroFormationIndicator = baseType.HeroFormationIndicator;
            this.SwitchingMaskObj = baseType.SwitchingMaskObj;
            this.ModeButton = baseType.ModeButton;
            this.ModeButtonEffectObj = baseType.ModeButtonEffectObj;
            this.ModeLabel = baseType.ModeLabel;
            this.EliteChallengeCountLabel = baseType.EliteChallengeCountLabel;
            // Seeds the guide-hand cache from the object's current state, so the first
            // SetGuideHandVisible call compares against reality.
            this.isGuideHandVisible = baseType.GuidingHandObj.activeSelf;
            
        }

    }

    #endregion
}
