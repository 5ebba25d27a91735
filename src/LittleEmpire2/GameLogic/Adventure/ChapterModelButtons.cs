/*
 * Places the chapter buttons of the adventure map and keeps the player's level, experience and
 * stamina bars current. Start scans the scene for camera, level and chapter-button anchors by
 * name, then spawns one button per chapter anchor in the same order. As a result, buttons[i],
 * chapterButtonAnchors[i] and instance config index i line up. A user-data Change event re-runs
 * RefreshUI, which also recomputes the locked and hidden chapter indices. Update uses those
 * indices every frame to project each anchor into UI space and show or hide its button. Button
 * handlers do nothing while the map's close button reports it was clicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.Adventure
{
    public class ChapterModelButtons : MonoBehaviour
    {
        public static ChapterModelButtons ActiveInstance { get; private set; }

        [UnityEngine.HideInInspector]
        public static readonly float[] CameraFields = new float[]
        {
            30, 40, 40, 40, 40, 60, 30, 30, 30, 60, 30, 30, 30, 40, 30, 60, 75, 75, 65, 60,     // Island 01 to 20
			75, 60, 70, 50, 50, 50, 40, 60, 60, 60, 60, 75, 70, 65, 50,                        // Island 21 to 35
		};

        public Transform[] ChapterTitleAnchors;
        public UISprite[] ChapterTitles;
        public GameObject ChapterButtonObj;
        public GameObject LevelButtonObj;
        public Transform ChapterButtonSetTrans;
        public UILabel LevelLabel;
        public UILabel EXLabel;
        public UISprite EXProgress;
        public int EXProgressFullLength;
        public UILabel StaminaLabel;
        public UISprite StaminaProgress;
        public int StaminaProgressFullLength;
        public float ButtonAlphaThreshold;
        public float ButtonAlphaRegressionRate;

        /// <summary>
        /// Both indices are recomputed by RefreshChapterButtonUI and stay 0 until it first runs.
        /// </summary>
        public int FirstLockedChapterIndex { get { return firstLockedChapterIndex; } }
        public int FirstHiddenLockedChapterIndex { get { return firstHiddenLockedChapterIndex; } }

        const string CameraAnchorTemplate = "World/CameraAnchors/C{0}";                 // index_camera
        const string LevelAnchorTemplate = "World/LevelAnchors/L{0}-{1}";               // index_camera-index_level
        const string ChapterAnchorTemplate = "World/ChapterButtonAnchors/Button{0}.{1}";// island_index.index
        const string ChapterCloseBtnName = "UI Root/Chapter Map Close Btn";

        /// <summary>
        /// Holds one sprite per chapter anchor, in anchor order, so a list index is the global
        /// chapter index that Update and OnChapterButtonClick rely on.
        /// </summary>
        private List<UISprite> buttons = new List<UISprite>();
        /// <summary>
        /// Holds the buttons that were active when this component was re-enabled. OnEnable fills it
        /// and ForceUpdateActiveButtonObjs empties it.
        /// </summary>
        private List<GameObject> activeButtonObjs = new List<GameObject>();
        UnityEngine.Camera mainCamera;
        UnityEngine.Camera uiCamera;
        public List<Transform> CameraAnchors = new List<Transform>();   // index = camera_index
        public List<List<Transform>> LevelAnchors = new List<List<Transform>>();    // index[0] = camera_index, index[1] = level_index
        private List<Transform> chapterButtonAnchors;   // index = chapter_index

        private bool shouldShowHeroPanel;

        private DataSysUser userData;

        private int firstLockedChapterIndex;
        private int firstHiddenLockedChapterIndex;

        public ChapterModelButtons()
        {
            ActiveInstance = this;
        }

        #region Initialize anchors.

        /// <summary>
        /// Returns null for an index outside the scanned anchors instead of throwing. InitAnchors
        /// must have run first, since the list is null before it.
        /// </summary>
        public Transform GetChapterAnchor(int index)
        {
            if (index >= 0 && index < chapterButtonAnchors.Count)
                return chapterButtonAnchors[index];
            else
                return null;
        }

        /// <summary>
        /// Anchors are looked up by name under the parent, with indices counting up from 0. The
        /// first missing name ends each scan, so a gap in the numbering drops every anchor after
        /// it.
        /// </summary>
        void InitAnchors()
        {
            float timeStamp = UnityEngine.Time.realtimeSinceStartup;
            // Initialize camera anchors.
            int index = 0;
            while (true)
            {
                Transform trans = transform.parent.FindChild(string.Format(CameraAnchorTemplate, index));

                if (trans != null)
                    CameraAnchors.Add(trans.transform);
                else
                    break;

                index++;
            }
            // Initialize level anchors.
            int camIdx = 0;
            // Starting at -1 makes the outer loop run at least once. After each camera's inner
            // scan, levelIdx holds how many level anchors it found, and 0 ends the search.
            // Example: with L0-0, L0-1 and L1-0, camera 0 stops at 2, camera 1 at 1 and camera 2
            // at 0, giving lists of 2 and 1 anchors.
            int levelIdx = -1;
            while (levelIdx != 0) // Terminates when there are no anchors can be found at current indices.
            {
                levelIdx = 0;
                while (true)
                {
                    Transform trans = transform.parent.FindChild(string.Format(LevelAnchorTemplate, camIdx, levelIdx)); // Seek for anchors.

                    if (trans != null) // Found
                    {
                        // A camera's list is created only when its first anchor is found, so
                        // cameras are added in order and a camera with no level anchors ends the
                        // search.
                        if (levelIdx == 0) // Create list of level anchors.
                            LevelAnchors.Add(new List<Transform>());
                        LevelAnchors[camIdx].Add(trans.transform); // Add anchor.
                    }
                    else
                        break; // Not found, end this loop

                    levelIdx++;
                }

                camIdx++;
            }
            // Initialize chapter button anchors.
            chapterButtonAnchors = new List<Transform>();
            int islandIdx = 0;
            // Follows the same pattern, but the buttons of every island go into one flat list,
            // island 0 first. An island with no Button{n}.0 ends the scan. Example: islands with 3
            // and 2 buttons give indices 0–2 and 3–4.
            int chaptIdx = -1;
            while (chaptIdx != 0)
            {
                chaptIdx = 0;
                while (true)
                {
                    Transform trans = transform.parent.FindChild(string.Format(ChapterAnchorTemplate, islandIdx, chaptIdx)); // Seek for anchors.

                    if (trans != null) // Found
                        chapterButtonAnchors.Add(trans.transform); // Add anchor.
                    else
                        break; // Not found, end this loop

                    chaptIdx++;
                }

                islandIdx++;
            }
            Logger.Log("Initialized anchors of " + CameraAnchors.Count + " cameras, " + LevelAnchors.Count + " chapters, " + chapterButtonAnchors.Count
                    + " chapter buttons, elapsed time: " + (UnityEngine.Time.realtimeSinceStartup-timeStamp));
        }

        #endregion

        void Start()
        {
            ActiveInstance = this;
            Logger.LogCyan("Adventure Mode: " + AdventureChapterStateParam.CurrentParam.Mode);

            InitAnchors();
            shouldShowHeroPanel = false;
            // Register data change event.
            userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            userData.Change += OnDataChange;
            // The bar widths set in the scene become the full lengths that RefreshUI scales
            // against, replacing any values copied in Awake.
            EXProgressFullLength = EXProgress.width;
            StaminaProgressFullLength = StaminaProgress.width;
            mainCamera = GameObject.Find("InstanceCamera").GetComponent<UnityEngine.Camera>();
            uiCamera = transform.parent.Find("UI Root/Camera").GetComponent<UnityEngine.Camera>();
            float timeStamp = UnityEngine.Time.realtimeSinceStartup;
            // Create all buttons.
            for (int i = 0; i < chapterButtonAnchors.Count; i++)
            {
                // Each button is matched to the instance config at the same global index, so the
                // anchor order and the config order must agree.
                GameObject obj = (GameObject)GameObject.Instantiate(ChapterButtonObj, Vector3.zero, Quaternion.identity);
                obj.transform.parent = ChapterButtonSetTrans;
                obj.transform.ResetLocalTRS();
                InstanceConfig conf = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(i);
                obj.name = "ChapterButton" + conf.ID;

                if (App.Game.ConfigureMgr.InstanceConfMgr.IsLastChapterOfIsland(conf.ID))
                    Logger.LogCyan("Last chapter of island: #" + i);

                AdventureChapterButton script = obj.GetComponent<AdventureChapterButton>();
                if (script == null)
                    script = obj.AddComponent<AdventureChapterButton>();
                script.SetConfig(conf);
                obj.SetActive(true);

                // Only the UISprite is kept. The AdventureChapterButton script is fetched from it
                // again whenever the buttons are refreshed.
                buttons.Add(obj.GetComponent<UISprite>());
            }
            Logger.Log("Adventure Chapter Scene started, created " + buttons.Count + " button(s) in total, elapsed time: " + (UnityEngine.Time.realtimeSinceStartup - timeStamp));

            // Draws once from the current data. Later redraws come from the Change event
            // subscribed above.
            RefreshUI(userData);
        }

        /// <summary>
        /// On the first enable, before Start, the button list is still empty, so this only acts
        /// when the component is enabled again later. Buttons active at that point are turned off
        /// and on a moment later via Invoke, which re-runs their OnDisable and OnEnable handlers.
        /// </summary>
        void OnEnable()
        {
            if (buttons != null && buttons.Count > 0)
            {
                activeButtonObjs.Clear();
                for (int i = 0; i < buttons.Count; i++)
                {
                    if (buttons[i].gameObject.activeSelf)
                        activeButtonObjs.Add(buttons[i].gameObject);
                }
                Invoke("ForceUpdateActiveButtonObjs", 0.01f);
            }
        }

        void ForceUpdateActiveButtonObjs()
        {
            for (int i = 0; i < activeButtonObjs.Count; i++)
            {
                activeButtonObjs[i].SetActive(false);
                activeButtonObjs[i].SetActive(true);
            }

            activeButtonObjs.Clear();
        }

        void OnDestroy()
        {
            Logger.Log("Unregister data change event.");
            // Removing the handler stops the user data from calling RefreshUI on this destroyed
            // component.
            userData.Change -= OnDataChange;
            ActiveInstance = null;
        }

        private void OnDataChange(DataSysUser data)
        {
            RefreshUI(data);
        }

        void RefreshUI(DataSysUser data)
        {
            LevelLabel.text = MultilanguageMgr.GetMutiText("extra_level") + (data.ViewUser.level + 1);// Level in server is 1 smaller than the displayed one.
            // The label shows experience within the current level. The second number is this
            // level's config xp minus the previous level's, while level 0 uses its own value.
            // Example: config values 100 and 300 for levels 0 and 1, at level 1 with xp 50, show
            // "50/200".
            int upperbound = data.ViewUser.xp;
            int lowerbound;
            if (data.ViewUser.level == 0)
            {
                lowerbound = App.Game.ConfigureMgr.GetUserLevelConf(data.ViewUser.level).xp;
            }
            else
            {
                lowerbound = App.Game.ConfigureMgr.GetUserLevelConf(data.ViewUser.level).xp - App.Game.ConfigureMgr.GetUserLevelConf(data.ViewUser.level - 1).xp;
            }

            EXLabel.text = (upperbound).ToString() + "/" + lowerbound;
            // Multiplying before dividing keeps integer precision: a 200-wide bar at 50/200 gives
            // 200*50/200 = 50. A zero span draws the bar full.
            EXProgress.width = lowerbound == 0 ? EXProgressFullLength : EXProgressFullLength * upperbound / lowerbound;
            EXProgress.gameObject.SetActive(upperbound > 0 || lowerbound == 0); // Hide exp progress bar when it is empty.
            int staminaNow = data.ViewUser.stamina;
            int staminaMax = App.Game.ConfigureMgr.GetUserLevelConf(data.ViewUser.level).stamina;
            StaminaLabel.text = (staminaNow).ToString() + "/" + staminaMax;
            // The cap stops a current value above the max from overdrawing. Example: 120/100 on a
            // 200-wide bar gives 240, which is cut to 200. A zero max draws the bar full.
            StaminaProgress.width = staminaMax == 0 ? StaminaProgressFullLength : Mathf.Min(StaminaProgressFullLength * staminaNow / staminaMax, StaminaProgressFullLength);
            // The bar is hidden when stamina is 0, unless the max is also 0.
            StaminaProgress.gameObject.SetActive(staminaNow > 0 || staminaMax == 0);
            RefreshChapterButtonUI();
        }

        /// <summary>
        /// Any active state other than an elite chapter state, including one that is not an
        /// AdventureChapterState, uses normal progress for the first locked chapter. Each button's
        /// script is told to redraw afterwards.
        /// </summary>
        public void RefreshChapterButtonUI()
        {
            DataSysAdventure advData = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);

            AdventureChapterState state = App.Game.GameStateMgr.ActiveState as AdventureChapterState;
            if (state == null || state.Mode == AdventureChapterState.AdventureMode.Normal)
            {
                firstLockedChapterIndex = advData.GetFirstLockedInstanceIndex();
            }
            else
            {
                firstLockedChapterIndex = advData.GetFirstLockedEliteInstanceIndex();
            }

            var mgr = App.Game.ConfigureMgr.InstanceConfMgr;
            // If the first locked chapter opens an island, hiding starts there. Otherwise the rest
            // of that island stays visible and hiding starts at the next island's first chapter.
            // Example: an island holding global chapters 10–14 with chapter 12 first locked starts
            // hiding at 15.
            if (mgr.GetIslandSubIndex(firstLockedChapterIndex) == 0)
                firstHiddenLockedChapterIndex = firstLockedChapterIndex;
            else
                firstHiddenLockedChapterIndex = mgr.GetInstanceIndexOnIsland(mgr.GetIslandIndex(firstLockedChapterIndex) + 1, 0);
            foreach (var button in buttons)
            {
                AdventureChapterButton script = button.GetComponent<AdventureChapterButton>();
                script.RefreshUI();
            }

            Logger.Log("First locked chapter index: " + firstLockedChapterIndex + ", first hidden chapter index: " + firstHiddenLockedChapterIndex);
        }

        /// <summary>
        /// Maps a world anchor to the screen through the map camera, then into the UI camera's
        /// world space with z set to 0. Alpha comes from the anchor's viewport depth. Below
        /// ButtonAlphaThreshold it is 1 minus ButtonAlphaRegressionRate times the depth, bounded by
        /// 0 and 1. At or beyond the threshold it is 0. Example: rate 0.05 at depth 10 gives 0.5.
        /// </summary>
        Vector3 CalculateUIPosition(Vector3 anchorPosition, out float alpha)
        {
            Vector3 scrPos = mainCamera.WorldToScreenPoint(anchorPosition);
            float anchorDepth = mainCamera.WorldToViewportPoint(anchorPosition).z;
            if (anchorDepth < ButtonAlphaThreshold)
                alpha = MathUtil.ConstrainValue(0f, 1f - ButtonAlphaRegressionRate * anchorDepth, 1f);
            else
                alpha = 0f;
            // Screen z is cleared so the UI conversion takes no depth from the map camera.
            scrPos.z = 0;
            Vector3 uiWorldPos = uiCamera.ScreenToWorldPoint(scrPos);
            uiWorldPos.z = 0;
            return uiWorldPos;
        }

        /// <summary>
        /// True when there is no close button under the parent, or it has not been clicked. The
        /// button handlers here check this before acting.
        /// </summary>
        bool IsButtonResponsable()
        {
            Transform trans = transform.parent.FindChild(ChapterCloseBtnName);

            return trans == null || !trans.GetComponent<AdventureChapterCloseBtn>().Clicked;
        }

        /// <summary>
        /// Only raises a flag, which Update clears on the next frame.
        /// </summary>
        public void OnHeroButtonClick()
        {
            if (IsButtonResponsable())
                shouldShowHeroPanel = true;
        }

        public void OnMailButtonClick()
        {
            if (IsButtonResponsable())
            {
                Logger.Log("Mail button clicked.");
                App.Game.GUIFrameMgr.Active((int)GameFrameID.MailUIFrame);
                App.SoundMgr.Play(AudioResources.clickbutton, false, false, 1f);
            }
        }

        public void OnBackpackButtonClick()
        {
            if (IsButtonResponsable())
            {
                Logger.Log("Backpack button clicked.");
                App.Game.GUIFrameMgr.Active((int)GameFrameID.BagFrame);
                App.SoundMgr.Play(AudioResources.clickbutton, false, false, 1f);
            }
        }

        public void OnMainTaskButtonClick()
        {
            if (IsButtonResponsable())
            {
                Logger.Log("Main Task Button clicked.");
                TaskListFrame.Instance.Category = (int)TaskInfo.TASK_TYPE.MAIN_TASK;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.TaskListFrame);
                App.SoundMgr.Play(AudioResources.clickbutton, false, false, 1f);
            }
        }

        public void OnDailyTaskButtonClick()
        {
            if (IsButtonResponsable())
            {
                Logger.Log("Daily Task Button clicked.");
                DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                // The stored level is compared against the open level as is. The toast, though,
                // shows the open level plus 1, matching the +1 the level label adds. Example: an
                // open level of 9 is shown as 10.
                int dailyTaskOpenLevel = App.Game.ConfigureMgr.Cfg.globalConf.dailyTaskOpenLevel;
                if (userData.ViewUser.level >= dailyTaskOpenLevel)
                {
                    TaskListFrame.Instance.Category = (int)TaskInfo.TASK_TYPE.DAILY_TASK;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.TaskListFrame);
                    App.SoundMgr.Play(AudioResources.clickbutton, false, false, 1f);
                }
                else
                {
                    string content = MultilanguageMgr.GetMutiText("text_724");
                    content = content.Replace("{0}", (dailyTaskOpenLevel + 1).ToString());
                    UICommon.ShowToast(content, 0f);
                }
            }
        }

        /// <summary>
        /// For each chapter, moves its button over the projected anchor and keeps it active only
        /// while alpha is above 0. The loop reads buttons[i] for every anchor, so it relies on
        /// Start having made one button per anchor.
        /// </summary>
        void Update()
        {
            if (shouldShowHeroPanel)
            {
                shouldShowHeroPanel = false;
            }

            for (int i = 0; i < chapterButtonAnchors.Count; i++)
            {
                Transform buttonTrans = buttons[i].transform;
                float alpha = 0;
                // Chapters at or past the hidden start are switched off, except one that opens an
                // island. Such a first chapter is still tracked, but pinned to x 0 in UI space.
                if (i >= firstHiddenLockedChapterIndex)
                {
                    if (App.Game.ConfigureMgr.InstanceConfMgr.GetIslandSubIndex(i) != 0) // Except first chapter of next island.
                    {
                        buttons[i].gameObject.SetActive(false);
                        continue;
                    }

                    Vector3 uiWorldPos = CalculateUIPosition(chapterButtonAnchors[i].position, out alpha);
                    // When alpha is 0 and the button is already inactive, nothing is moved. An
                    // active button whose alpha has just reached 0 passes this test once more, so
                    // it gets switched off.
                    if (alpha != 0 || buttons[i].gameObject.activeSelf)
                    {
                        uiWorldPos.z = buttonTrans.position.z; // Keep z position.
                        uiWorldPos.x = 0;
                        buttons[i].gameObject.SetActive(alpha > 0);
                        buttonTrans.position = uiWorldPos;
                    }
                }
                else
                {
                    Vector3 uiWorldPos = CalculateUIPosition(chapterButtonAnchors[i].position, out alpha);
                    if (alpha != 0 || buttons[i].gameObject.activeSelf)
                    {
                        uiWorldPos.z = buttonTrans.position.z; // Keep z position.
                        buttons[i].gameObject.SetActive(alpha > 0);
                        buttonTrans.position = uiWorldPos;
                    }
                }
            }
        }

        /// <summary>
        /// Taps are dropped while the close button is clicked, or when the sender's sprite alpha is
        /// 0.5 or less. The sender's position in buttons is passed on as the chapter index. A
        /// sender not found in the list leaves i equal to buttons.Count.
        /// </summary>
        public void OnChapterButtonClick(GameObject sender)
        {
            Transform trans = transform.parent.FindChild(ChapterCloseBtnName);
            if (trans != null && trans.GetComponent<AdventureChapterCloseBtn>().Clicked)
                return; // If close button is clicked, deny the chapter buttons.

            UISprite spr = sender.GetComponent<UISprite>();
            if (spr != null && spr.alpha > 0.5f)// If this button is active, send operation.
            {// Search for the index of this button
                int i = 0;
                for (; i < buttons.Count; i++)
                {
                    if (buttons[i].gameObject == sender)
                        break;
                }
                Logger.Log("Chapter button #" + i + " is clicked.");
                var state = App.Game.GameStateMgr.ActiveState as AdventureChapterState;
                // The operation receives normal and elite as opposite flags, and elite is set only
                // when the active state is an elite chapter state.
                bool isElite = state != null && state.Mode == AdventureChapterState.AdventureMode.Elite;
                AdventureChapterOperationMgr op = (AdventureChapterOperationMgr)App.Game.LogicSceneMgr.OperationMgr;
                op.ActivateChapter(i, true, !isElite, isElite);
            }
        }

        /// <summary>
        /// Awake runs before Start. The anchor lists copied here are the same lists Start's scan
        /// then appends to, and Start's width reads replace the copied full lengths. Without the
        /// data component, inspector values stay.
        /// </summary>
        void Awake()
        {
            XDataChapterModelButtons xData = this.GetComponent<XDataChapterModelButtons>();
            if (xData == null) return;
            enabled = xData.enabled;
            this.ChapterTitleAnchors = xData.ChapterTitleAnchors;
            this.ChapterTitles = xData.ChapterTitles;
            this.ChapterButtonObj = xData.ChapterButtonObj;
            this.LevelButtonObj = xData.LevelButtonObj;
            this.ChapterButtonSetTrans = xData.ChapterButtonSetTrans;
            this.LevelLabel = xData.LevelLabel;
            this.EXLabel = xData.EXLabel;
            this.EXProgress = xData.EXProgress;
            this.EXProgressFullLength = xData.EXProgressFullLength;
            this.StaminaLabel = xData.StaminaLabel;
            this.StaminaProgress = xData.StaminaProgress;
            this.StaminaProgressFullLength = xData.StaminaProgressFullLength;
            this.ButtonAlphaThreshold = xData.ButtonAlphaThreshold;
            this.ButtonAlphaRegressionRate = xData.ButtonAlphaRegressionRate;
            this.CameraAnchors = xData.CameraAnchors;
            this.LevelAnchors = xData.LevelAnchors;
        }
    }
}
