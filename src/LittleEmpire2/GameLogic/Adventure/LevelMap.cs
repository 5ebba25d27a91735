using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.UnityEx;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
    /// <summary>
    /// The story-mode map of one chapter at a time: its levels, normal or elite, as level buttons
    /// under a child "Chapter&lt;index&gt;" (the newbie guide finds them as
    /// "LevelMap/Chapter0/LevelButton-&lt;levelId&gt;"), laid out left to right in a zigzag, and
    /// dragged sideways within their span. The buttons are copies of the frame's level button.
    /// </summary>
    public class LevelMap : MonoBehaviour
    {
        private const float LevelSpacingX = 160f;
        private const float LevelOffsetY = 60f;

        /// <summary>
        /// Raised in Start: navigation waits for it.
        /// </summary>
        public event Action<LevelMap> StartEvent;

        private AdventureMode mode = AdventureMode.Normal;
        private int navigationLevelID;
        private int chapterIndex = -1;
        private GameObject chapterObj;
        private float halfSpan;

        void Start()
        {
            if (StartEvent != null)
            {
                StartEvent(this);
            }
        }

        /// <summary>
        /// The level whose button shows the navigation mark; 0 for none.
        /// </summary>
        public void SetNagivationLevel(int levelID)
        {
            navigationLevelID = levelID;
        }

        public bool CanNavigateToChapter(int index)
        {
            if (index < 0 || index >= App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount())
            {
                return false;
            }
            return GetLevelConfigs(index).Count > 0;
        }

        /// <summary>
        /// Shows the chapter; false when it can't be shown. The map moves at once, with or
        /// without animate.
        /// </summary>
        public bool NavigateToChapter(int index, bool animate)
        {
            if (!CanNavigateToChapter(index))
            {
                return false;
            }
            chapterIndex = index;
            BuildChapter();
            return true;
        }

        public void SwitchModeAndNavigateToChapter(AdventureMode mode, int index, bool animate)
        {
            this.mode = mode;
            NavigateToChapter(index, animate);
        }

        /// <summary>
        /// Moves the map sideways by the drag, no further than the ends of the chapter.
        /// </summary>
        public void OnDrag(Vector2 delta)
        {
            if (chapterObj == null)
            {
                return;
            }
            Vector3 pos = chapterObj.transform.localPosition;
            pos.x = Mathf.Clamp(pos.x + delta.x, -halfSpan, halfSpan);
            chapterObj.transform.localPosition = pos;
        }

        private List<InstanceLevelConfig> GetLevelConfigs(int index)
        {
            InstanceConfig instanceConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(index);
            List<InstanceLevelConfig> levelConfigs = new List<InstanceLevelConfig>();
            if (instanceConfig != null)
            {
                levelConfigs.AddRange(mode == AdventureMode.Normal ? instanceConfig.LevelConfigDict.Values : instanceConfig.EliteLevelConfigDict.Values);
            }
            levelConfigs.Sort((lhs, rhs) => lhs.Index.CompareTo(rhs.Index));
            return levelConfigs;
        }

        private void BuildChapter()
        {
            if (chapterObj != null)
            {
                // Hidden at once, so that only the new chapter is found by its name.
                chapterObj.SetActive(false);
                Destroy(chapterObj);
            }
            chapterObj = NGUITools.AddChild(gameObject);
            chapterObj.name = "Chapter" + chapterIndex;

            XDataAdventureMapFrameWrapper frame = GetComponentInParent<XDataAdventureMapFrameWrapper>();
            if (frame == null || frame.XLevelBtn == null)
            {
                Logger.LogWarning("LevelMap: no level button to copy.");
                return;
            }

            List<InstanceLevelConfig> levelConfigs = GetLevelConfigs(chapterIndex);
            halfSpan = (levelConfigs.Count - 1) * LevelSpacingX * 0.5f;
            List<Vector3> positions = new List<Vector3>();
            for (int i = 0; i < levelConfigs.Count; ++i)
            {
                positions.Add(new Vector3(i * LevelSpacingX - halfSpan, (i % 2 == 0) ? -LevelOffsetY : LevelOffsetY, 0f));
            }

            for (int i = 0; i < levelConfigs.Count; ++i)
            {
                GameObject levelButtonObj = NGUITools.AddChild(chapterObj, frame.XLevelBtn.gameObject);
                levelButtonObj.SetActive(true);
                levelButtonObj.transform.localPosition = positions[i];
                AdventureLevelButton levelButton = levelButtonObj.EnsureComponent<AdventureLevelButton>();
                // The last level faces where it came from.
                Vector3 nextPosition = i + 1 < positions.Count ? positions[i + 1] : positions[i] - new Vector3(LevelSpacingX, 0f, 0f);
                levelButton.SetData(levelConfigs[i].LevelID, nextPosition, levelConfigs[i].LevelID == navigationLevelID);
            }
        }
    }
}
