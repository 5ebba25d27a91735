/*
 * Modal adventure map that keeps the chapter, mode and level to navigate to in three fields
 * between openings. The static Show overloads set these on the shared Instance and activate the
 * frame; Active passes mode, navigation level and chapter to the wrapper. A chapter index of -1
 * means the chapter is derived from the player's progress. DeActive copies the wrapper's current
 * chapter and mode back, so the map reopens where the player left it. Showing by level id while
 * the map is already open closes it and reopens it in a callback posted to the main thread.
 */
using System;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI {
    public class AdventureMapFrame : GUIFrame {
        public AdventureMapFrame(int id) : base(id) {
            Instance = this;
            isModal = true;
            needBlurScene = true;
            haveShowAnimation = false;
        }

        public static AdventureMapFrame Instance = null;

        public static void ResetDefaultChapter() {
            Instance.currentChapterIndex = -1;
            Instance.mode = AdventureMode.Normal;
            Instance.navigateLevelID = 0;
        }

        public static void Show(int chapterIndex, AdventureMode mode) {
            Instance.currentChapterIndex = chapterIndex;
            Instance.mode = mode;
            Show();
        }

        /// <summary>
        /// Always clears navigateLevelID, so the parameterless and chapter overloads never navigate
        /// to a level.
        /// </summary>
        public static void Show() {
            Instance.navigateLevelID = 0;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AdventureMapFrame);
        }

        /// <summary>
        /// The navigation target is stored only when needsIndicator is true; otherwise 0 is stored.
        /// An unknown level id falls back to the parameterless Show, which keeps the chapter and
        /// mode already stored.
        /// </summary>
        public static void Show(int levelID, Boolean needsIndicator = false) {
            Logger.LogYellow("Show adventure map w/ levelID: " + levelID + ", needsIndicator: " + needsIndicator);
            var levelConf = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(levelID);
            if (levelConf != null) {
                Instance.currentChapterIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceIndex(levelConf.InstanceID);
                Instance.mode = levelConf.IsNormalLevel ? AdventureMode.Normal : AdventureMode.Elite;
                Instance.navigateLevelID = needsIndicator ? levelID : 0;

                // re-init this frame
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureMapFrame) &&
                    AdventureMapFrameWrapper.ActiveInstance != null) {
                    // The frame is closed with false and reopened in a posted callback. The
                    // callback sets the three fields again because DeActive overwrites chapter and
                    // mode from the wrapper before closing.
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventureMapFrame, false);
                    // Make sure frame is re-init'ed.
                    MainThreadExecutor.Instance.PostExecution(() => {
                        Instance.currentChapterIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceIndex(levelConf.InstanceID);
                        Instance.mode = levelConf.IsNormalLevel ? AdventureMode.Normal : AdventureMode.Elite;
                        Instance.navigateLevelID = needsIndicator ? levelID : 0;
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.AdventureMapFrame);
                    });
                } else {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.AdventureMapFrame);
                }
            } else {
                Logger.LogWarning("Failed to get level config w/ ID: " + levelID + ", fallback to show default chapter.");
                Show();
            }
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr) {
            base.RegisterHandlers(mgr);
        }


        internal override void UnRegisterHandlers(GUIMsgMgr mgr) {
            base.UnRegisterHandlers(mgr);
        }
        public override void Active() {
            base.Active();
            Logger.Log("Init Mode: " + mode);
            CallWapperFunction("InitMode", mode);
            CallWapperFunction("InitNavigateLevel", navigateLevelID);
            var cacheIndex = currentChapterIndex;
            if (cacheIndex == -1) {
                var dsAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
                // Example: if the first locked instance index for the current mode is 3, the map
                // opens on chapter 2, the last unlocked one.
                cacheIndex = (mode == AdventureMode.Normal ? dsAdventure.GetFirstLockedInstanceIndex() : dsAdventure.GetFirstLockedEliteInstanceIndex()) - 1;
                Logger.LogYellow("Navigate to last unlocked level, index: " + cacheIndex);
            }
            CallWapperFunction("InitToChapter", cacheIndex);
        }
        public override void DeActive() {
            if (AdventureMapFrameWrapper.ActiveInstance != null) {
                currentChapterIndex = AdventureMapFrameWrapper.ActiveInstance.CurrentChapterIndex;
                mode = AdventureMapFrameWrapper.ActiveInstance.Mode;
            }
            base.DeActive();
        }

        private AdventureMode mode;
        private Int32 navigateLevelID;
        private Int32 currentChapterIndex = -1;
    }
}
