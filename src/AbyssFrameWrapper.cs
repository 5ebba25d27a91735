/*
 * Runs the chapter map and chapter detail views of a UI frame. Chapter buttons are placed from
 * screen positions passed to UpdateChapterPositions; the work waits in Update until Start has run.
 * Choosing a chapter clears the canvas and rebuilds it with level buttons at named scene anchors,
 * joined by line renderers, plus the title, hero-change count, chests, sweep, reset and ticket
 * widgets. Quitting hides those widgets and lays the chapter buttons out again from the last
 * positions. activeInstance is the shared state that marks the chapter view, and user-data change
 * events use it to refresh the chest icons and ticket count.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.UnityEx;
using System.Collections.Generic;
using UnityEngine;
using System;
using LittleEmpire2.GameLogic.UI.Utils;
using rpc;
using view;

/// <summary>
/// 深渊界面 Wrapper
/// </summary>
public class AbyssFrameWrapper : MonoBehaviour
{

    #region Properties

    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points here, so destroying an
    /// older frame cannot wipe a newer frame's reference.
    /// </summary>
    public static AbyssFrameWrapper ActiveInstance { get; private set; }

    #endregion

    #region Fields

    #region Editor Prefab

    /// <summary>
    /// Overwritten in Awake with the component on the same GameObject, so any value assigned in the
    /// inspector is replaced.
    /// </summary>
    public XDataAbyssFrameWrapper BaseType;

    #endregion

    #region Consts & Readonlies

    /// <summary>
    /// Used as both the start and end width of every level edge line.
    /// </summary>
    private const float LineWidth = 0.05f;
    /// <summary>
    /// Added to each level dot's world position to get the endpoints of the edge lines.
    /// </summary>
    private readonly Vector3 LineOffset = new Vector3(0, 0, 1);
    /// <summary>
    /// Index 0 is the unclaimed icon and index 1 the withdrawn icon; RefreshChestButtons picks with
    /// taken ? 1 : 0, and FullPassIconNames follows the same layout.
    /// </summary>
    private readonly string[] FirstPassIconNames = { "icon_box_glod", "icon_box_glod2" };
    private readonly string[] FullPassIconNames = { "icon_box_all", "icon_box_all2" };

    #endregion

    #region Object fields


    /// <summary>
    /// level anchors for chapters
    /// </summary>
    private List<List<Transform>> levelAnchors = new List<List<Transform>>();

    /// <summary>
    /// chapter anchors
    /// </summary>
    private List<Transform> chapterAnchors = new List<Transform>();

    /// <summary>
    /// Pending screen-space positions. A non-null value means a layout is waiting;
    /// UpdateChapterPositionsNow applies it and sets this back to null.
    /// </summary>
    private List<Vector3> positionsToUpdate;

    /// <summary>
    /// Keeps the last list passed in, so QuitChapter can lay the chapter buttons out again.
    /// </summary>
    private List<Vector3> chapterPositions;

    /// <summary>
    /// Becomes true in Start; until then chapter activation and button layout are deferred to
    /// Update.
    /// </summary>
    private bool started;

    private List<AbyssChapterBtn> chapterButtons;

    private DataSysUser userData;

    /// <summary>
    /// Non-null exactly while a chapter view is open; IsInChapter, the chest handlers and data
    /// refreshes test it.
    /// </summary>
    private AbyssInstanceConfig activeInstance;

    #endregion

    #endregion

    #region Event Flags to be Consumed

    /// <summary>
    /// Deferred activation request, recorded when ActivateChapter is called before Start; Update
    /// consumes it.
    /// </summary>
    private bool needsActivateChapter;
    private AbyssInstanceConfig chapterToActivate;

    #endregion

    #region Unity Life Circle

    // Use this for initialization
    void Start()
    {
        EnsureUserData();

        started = true;
        // Hides every chapter-detail widget so the frame opens in the chapter map state;
        // QuitChapter hides the same set.
        BaseType.TitleLabel.gameObject.SetActive(false);
        BaseType.SwitchCountLabel.gameObject.SetActive(false);
        BaseType.ChestBtn0.SetActive(false);
        BaseType.ChestBtn1.SetActive(false);
        BaseType.SweepBtnObj.SetActive(false);
        BaseType.ResetBtnObj.SetActive(false);
        BaseType.LevelBackgroundObj.SetActive(false);
        BaseType.TicketSprite.gameObject.SetActive(false);

        EnsureLevelAnchors();
    }

    void Awake()
    {
        ActiveInstance = this;
        BaseType = GetComponent<XDataAbyssFrameWrapper>();
        if (BaseType != null)
            enabled = BaseType.enabled;
    }

    void OnDestroy()
    {
        if (ActiveInstance == this)
        {
            ActiveInstance = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Activation runs before the position update. ActivateChapter nulls positionsToUpdate, so
        // a chapter layout queued in the same frame is dropped rather than placing buttons over
        // the level view.
        if (needsActivateChapter && chapterToActivate != null)
        {
            ActivateChapter(chapterToActivate);
            needsActivateChapter = false;
            chapterToActivate = null;
        }

        if (positionsToUpdate != null)
            UpdateChapterPositionsNow();
    }

    #endregion

    /// <summary>
    /// Scans children named "Chapter 0", "Chapter 1", … and within each "L0", "L1", …, stopping at
    /// the first missing index. If "Chapter 2" is missing, "Chapter 3" is never found. The Count
    /// guard makes it run once, unless it found nothing, in which case it rescans on every call.
    /// </summary>
    private void EnsureLevelAnchors()
    {
        if (levelAnchors.Count == 0)
        {
            for (int ci = 0; ; ++ci)
            {
                var chap = transform.FindChild("Chapter " + ci);
                if (chap != null)
                {
                    chapterAnchors.Add(chap);

                    var levelTrLst = new List<Transform>();
                    levelAnchors.Add(levelTrLst);

                    for (int li = 0; ; ++li)
                    {
                        var level = chap.FindChild("L" + li);
                        if (level != null)
                        {
                            Logger.LogYellow("Adding Level " + ci + "-" + li);
                            levelTrLst.Add(level);
                        }
                        else
                            break;
                    }
                }
                else
                    break;
            }
        }
    }

    /// <summary>
    /// 按下关闭按钮
    /// </summary>
    public void OnCloseBtn()
    {
        // Inside a chapter, closing returns to the map. Otherwise it fades out and pops the field,
        // but only if the active game state is a BuildingState.
        if (IsInChapter())
        {
            QuitChapter();
        }
        else
        {
            var state = App.Game.GameStateMgr.ActiveState as BuildingState;
            if (state != null)
            {
                FadingFrame.Instance.Show(() =>
                {
					state.PopFromAbyssField();
                });
            }
        }
    }

    /// <summary>
    /// 退出分章界面
    /// </summary>
    private void QuitChapter()
    {
        // Without an active field nothing changes and the frame stays in the chapter view.
        if (AbyssField.ActiveField != null)
        {
            BaseType.TitleLabel.gameObject.SetActive(false);
            BaseType.SwitchCountLabel.gameObject.SetActive(false);
            BaseType.ChestBtn0.SetActive(false);
            BaseType.ChestBtn1.SetActive(false);
            BaseType.SweepBtnObj.SetActive(false);
            BaseType.ResetBtnObj.SetActive(false);
            BaseType.LevelBackgroundObj.SetActive(false);
            BaseType.TicketSprite.gameObject.SetActive(false);

            AbyssField.ActiveField.OnQuitChapterBtn();
            activeInstance = null;
            // Clearing the canvas destroys the level buttons and edges. ActivateChapter has
            // already nulled chapterButtons, so the following layout creates fresh chapter
            // buttons.
            ClearCanvas();
            UpdateChapterPositions(chapterPositions);
        }
    }

    /// <summary>
    /// Reuses the existing buttons only when the count matches; otherwise it destroys and recreates
    /// them all. Button i gets the config at index i, so the positions list must follow config
    /// index order.
    /// </summary>
    private void EnsureChapterButtons(int buttonCount)
    {
        if (chapterButtons != null && chapterButtons.Count != buttonCount)
        {
            for (int i = 0; i < chapterButtons.Count; ++i)
            {
                Destroy(chapterButtons[i].gameObject);
            }
            chapterButtons = null;
        }

        if (chapterButtons == null)
        {
            chapterButtons = new List<AbyssChapterBtn>();

            for (int i = 0; i < buttonCount; ++i)
            {
                // Each button is a clone of the ChapterBtn template, activated explicitly because
                // the template itself may be inactive.
                var go = NGUITools.AddChild(BaseType.CanvasTransform.gameObject, BaseType.ChapterBtn.gameObject);
                go.SetActive(true);
                var abyssBtn = go.EnsureComponent<AbyssChapterBtn>();
                abyssBtn.SetConfig(App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceConfigByIndex(i));
                chapterButtons.Add(abyssBtn);
            }
        }
    }

    private void UpdateChapterPositionsNow()
    {
        EnsureChapterButtons(positionsToUpdate.Count);
        for (int i = 0; i < positionsToUpdate.Count; ++i)
        {
            var abyssBtn = chapterButtons[i];
            // Screen points go through the UI camera, and z is replaced with the frame's own z so
            // every button lies in the frame's plane.
            var pos = BaseType.uiCamera.ScreenToWorldPoint(positionsToUpdate[i]);
            pos.z = transform.position.z;
            abyssBtn.transform.position = pos;
        }
        positionsToUpdate = null;
    }

    public void UpdateChapterPositions(List<Vector3> positions)
    {
        // Both fields receive the same list: chapterPositions keeps it for QuitChapter,
        // positionsToUpdate queues it. Before Start, Update applies it later.
        chapterPositions = positionsToUpdate = positions;
        if (started) UpdateChapterPositionsNow();
    }

    #region UI Handling

    private void EnsureUserData()
    {
        if (userData == null)
            userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
    }

    /// <summary>
    /// True when the user's level is below the requirement, for example user level 9 against a
    /// requirement of 10.
    /// </summary>
    public bool IsInsufficientLevel(int level)
    {
        EnsureUserData();
        return userData.ViewUser.level < level;
    }

    void OnEnable()
    {
        EnsureUserData();
        // Subscribed for as long as the component is enabled and removed in OnDisable. OnEnable
        // can run before Start, so the user data is fetched here too.
        userData.Change += OnDataChange;
    }

    void OnDisable()
    {
        if (userData != null)
            userData.Change -= OnDataChange;
    }

    /// <summary>
    /// The parameter hides the field of the same name and is not read; the refresh reads the data
    /// systems directly.
    /// </summary>
    private void OnDataChange(DataSysUser userData)
    {
        RefreshChestButtons();

        if (activeInstance != null)
        {
            var itemSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
            // Shows how many items of the chapter's open-cost type the player holds.
            BaseType.TicketLabel.text = itemSys.GetItemCount(activeInstance.OpenCost.type).ToString();
        }
    }

    public void OnChapterBtnClick(AbyssInstanceConfig config)
    {
        Logger.LogYellow("Abyss chapter button clicked: #" + config.InstanceID);
        EnsureUserData();
        ActivateChapter(config);
    }

    /// <summary>
    /// Before Start, the request is stored for Update. Otherwise the config's instance ID is turned
    /// into an index, which must fall within the chapters found in the scene, or only a warning is
    /// logged.
    /// </summary>
    private void ActivateChapter(AbyssInstanceConfig config)
    {
        if (!started)
        {
            chapterToActivate = config;
            needsActivateChapter = true;
            return;
        }

        EnsureLevelAnchors();

        // Drops any pending chapter-button layout, because the view is about to switch to levels.
        positionsToUpdate = null;
        var chapterIdx = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceIndex(config.InstanceID);
        if (chapterIdx >= 0 && chapterIdx < levelAnchors.Count)
        {
            activeInstance = config;
            BaseType.TitleLabel.gameObject.SetActive(true);
            BaseType.TitleLabel.text = MultilanguageMgr.GetMutiText(config.NameID);
            BaseType.SwitchCountLabel.gameObject.SetActive(true);

            var abyssSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
            var instanceData = abyssSys.GetInstanceData(config.InstanceID);
            var currentLevelId = abyssSys.GetCurrentLevelID(config.InstanceID);
            // Fills the text with the current hero-change count (0 when there is no instance data)
            // and the config's limit.
            BaseType.SwitchCountLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1887"), instanceData == null ? 0 : instanceData.heroChangeCount, config.HeroChangeCount);

            ClearCanvas();

            // Clear previous buttons
            if (chapterButtons != null)
            {
                // The canvas was just cleared, so the list would only hold destroyed buttons;
                // nulling it makes EnsureChapterButtons rebuild it on return.
                chapterButtons.Clear();
                chapterButtons = null;
            }

			Vector3 pStart = Vector3.zero;
			// Level i gets anchor i and level config i. Each level after the first also gets an
			// edge from the previous dot to its own. With currentLevelId 1003, the edges into
			// levels 1002 and 1003 use the passed prefab and the edge into 1004 the unpassed one.
			for (int i = 0; i < levelAnchors[chapterIdx].Count; ++i)
			{
				var go = NGUITools.AddChild(BaseType.CanvasTransform.gameObject, BaseType.LevelBtn.gameObject);
				go.SetActive(true);
				go.transform.position = levelAnchors[chapterIdx][i].position;

                var abyssBtn = go.EnsureComponent<AbyssLevelBtn>();
                var levelConfig = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceLevelConfig(config.InstanceID, i);
                abyssBtn.SetConfig(levelConfig);

                var pEnd = abyssBtn.BaseType.DotSprite.transform.position + LineOffset;

                if (i > 0)
                {
                    var bPast1Level = levelConfig.LevelID <= currentLevelId;
                    var edge = NGUITools.AddChild(BaseType.CanvasTransform.gameObject, bPast1Level ? BaseType.PassedLevelEdgeObj : BaseType.UnpassedLevelEdgeObj);
                    edge.SetActive(true);

                    var renderer = edge.GetComponent<LineRenderer>();
                    renderer.SetVertexCount(2);
                    renderer.SetWidth(LineWidth, LineWidth);
                    renderer.SetColors(Color.white, Color.white);
                    renderer.SetPosition(0, pStart);
                    renderer.SetPosition(1, pEnd);
                }

                // The endpoint carries over, so pStart's zero value is never drawn; no edge is
                // made when i is 0.
                pStart = pEnd;
			}

            BaseType.ChestBtn0.SetActive(true);
            BaseType.ChestBtn1.SetActive(true);
            RefreshChestButtons();
            BaseType.SweepBtnObj.SetActive(true);
            BaseType.ResetBtnObj.SetActive(true);

            // Tween reset
            var tmpBgTween = BaseType.LevelBackgroundObj.GetComponent<TweenAlpha>();
            BaseType.LevelBackgroundObj.GetComponent<UISprite>().alpha = 0;
            tmpBgTween.ResetToBeginning();
            tmpBgTween.enabled = true;
            BaseType.LevelBackgroundObj.SetActive(true);

            BaseType.TicketSprite.gameObject.SetActive(true);
            // The ticket icon and count both come from the open-cost item type.
            var itemConf = App.Game.ConfigureMgr.GetItemConf(config.OpenCost.type);
            BaseType.TicketSprite.spriteName = itemConf.icon;

            var itemSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
            BaseType.TicketLabel.text = itemSys.GetItemCount(config.OpenCost.type).ToString();
        }
        else
        {
            Logger.LogWarning("Invalid chapter index detected: " + chapterIdx);
        }
    }

    /// <summary>
    /// Runs only in a chapter with instance data. The first chest reflects firstReward and the
    /// second fullStarReward. The glow shows while the reward is Available; Withdrawn switches to
    /// the second icon. The name goes to every button state so hover and press keep the same icon.
    /// </summary>
    private void RefreshChestButtons()
    {
        if (activeInstance != null)
        {
            var abyssSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
            if (abyssSys != null)
            {
                var instanceData = abyssSys.GetInstanceData(activeInstance.InstanceID);
                if (instanceData != null)
                {
                    {
                        var chestSprite = BaseType.ChestBtn0.GetComponent<UISprite>();
                        var btn = BaseType.ChestBtn0.GetComponent<UIButton>();
                        var taken = instanceData != null && instanceData.firstReward == (int)RewardStatus.Withdrawn;
                        BaseType.ChestGlow0.SetActive(instanceData.firstReward == (int)RewardStatus.Available);
                        btn.normalSprite = btn.pressedSprite = btn.hoverSprite = btn.disabledSprite = chestSprite.spriteName = FirstPassIconNames[taken ? 1 : 0];
                    }
                    {
                        var chestSprite = BaseType.ChestBtn1.GetComponent<UISprite>();
                        var btn = BaseType.ChestBtn1.GetComponent<UIButton>();
                        var taken = instanceData != null && instanceData.fullStarReward == (int)RewardStatus.Withdrawn;
                        BaseType.ChestGlow1.SetActive(instanceData.fullStarReward == (int)RewardStatus.Available);
                        btn.normalSprite = btn.pressedSprite = btn.hoverSprite = btn.disabledSprite = chestSprite.spriteName = FullPassIconNames[taken ? 1 : 0];
                    }
                }
            }
        }
    }

    private void ClearCanvas()
    {
        // Removes everything under the canvas: chapter buttons, level buttons and edge lines.
        BaseType.CanvasTransform.gameObject.RemoveAllChildren();
    }

    #endregion

    #region Button Events

    private bool IsInChapter()
    {
        return activeInstance != null;
    }

    public void OnChestBox0()
    {
        if (IsInChapter())
        {
            // true opens the first-pass chest, false (OnChestBox1) the full-star chest.
            AbyssChestFrame.ShowFrame(true, activeInstance);
        }
    }

    public void OnChestBox1()
    {
        if (IsInChapter())
        {
            AbyssChestFrame.ShowFrame(false, activeInstance);
        }
    }

    /// <summary>
    /// Checks run in order: the chapter must be passed with full stars, the current level must not
    /// be the last level, and the player must hold as many sweep items as there are unfinished
    /// levels. The first check that fails shows its message; if all pass, the request is sent.
    /// </summary>
    public void OnSweepBtn()
    {
        var abyssSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
        var itemSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);

        if (!abyssSys.IsChapterPassedWithFullStar(activeInstance.InstanceID))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1884"));
        }
        else if (abyssSys.IsCurrentLevelLastLevel(activeInstance.InstanceID))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1900"));
        }
        else if (abyssSys.GetUnfinishedLevelCount(activeInstance.InstanceID) > itemSys.GetItemCount(App.Game.ConfigureMgr.Cfg.globalConf.sweepItemId))
        {
            // Of the two callbacks, the first only closes the dialog, and the second opens the bag
            // frame and then closes the dialog.
            UICommon.ShowCommonDlg(
                MultilanguageMgr.GetMutiText("text_1462"),
                false,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                MultilanguageMgr.GetMutiText("text_1133"),
                MultilanguageMgr.GetMutiText("text_571"),
                string.Empty, null,
                () =>
                {
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
                },
                () =>
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BagFrame);
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
                });
        }
        else
        {
            LittleEmpire2.GameLogic.HttpMsgSender.HttpAbyssSender.SendSweepRequest(activeInstance.InstanceID, (req, resp) =>
            {
                // Copies each reward list entry by entry into the PBInstanceSweepMessage response
                // that the sweep result frame displays, then appends the extra rewards.
                var rewardLst = resp.abyssInstanceFight.response.sweepReward;
                var sweepResult = new PBInstanceSweepMessage.PBResponse();
                for (int i = 0; i < rewardLst.Count; ++i)
                {
                    var r = new PBInstanceSweepMessage.PBSweepReward();
                    for (int j = 0; j < rewardLst[i].reward.Count; ++j)
                    {
                        r.reward.Add(rewardLst[i].reward[j]);
                    }
                    sweepResult.result.Add(r);
                }
                sweepResult.extraReward.AddRange(resp.abyssInstanceFight.response.extraReward);

                var sweepFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.AdventureSweepResultFrame) as AdventureSweepResultFrame;
                sweepFrame.SweepResponse = sweepResult;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.AdventureSweepResultFrame);
            });
        }
    }

    public void OnResetBtn()
    {
        var itemSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
        // The player needs at least OpenCost.count items of OpenCost.type; for example, a cost of
        // 1 with 0 held shows a toast instead of the dialog.
        if (itemSys.GetItemCount(activeInstance.OpenCost.type) < activeInstance.OpenCost.count)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1881"));
        }
        else
        {
            UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1886"), confirm =>
            {
                if (confirm)
                {
                    // Sends the enter request only after confirmation; the response handler shows
                    // a toast and nothing else.
                    LittleEmpire2.GameLogic.HttpMsgSender.HttpAbyssSender.SendEnterRequest(activeInstance.InstanceID, (req, resp) =>
                    {
                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1904"));
                    });
                }
            }, true);
        }

    }

    #endregion
}
