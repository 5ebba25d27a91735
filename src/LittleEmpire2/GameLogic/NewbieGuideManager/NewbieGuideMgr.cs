/*
 * Builds and runs step-by-step guides. Init fills NgDic with one ordered list of NewbieGuide steps
 * per group id. Each step names a UI path or scene object, a frame id and a game state, and takes
 * its text and scenario id from the guide detail configuration; InitWeakNewbieGuide separately
 * fills WeakNgDic with five standalone hints. ActiveGuides selects a group, or parks it in
 * NextNbListGid while a forced group plays, and SetCurrentGuides resets the cursor to -1.
 * TryStartStep and NextStep then move ActiveIndex through the list, each move going through
 * ActivateGuide, and FinishWholeGuides closes the group and starts any parked one. Weak hints are
 * switched on and off by key and tracked in activeWeakGuides. Update ticks every active weak hint
 * and the current step, EnableOnGUI adds or toggles a NewbiewOnGUI component on App.MainGo that
 * points back at this manager, and Shutdown releases every step and hint and empties all tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
namespace LittleEmpire2.GameLogic.NewbieGuideManager {
    /// <summary>
    /// Holds every guide group and weak hint plus the cursor into the one group being played. Its
    /// cursor fields are public, so callers can see and set them; the code below relies on
    /// ActiveIndex being -1 before a group's first step and on CurNbListGid being 0 when no group
    /// is selected.
    /// </summary>
    public class NewbieGuideMgr {
        /// <summary>
        /// Keys of the weak hints (WeakNgDic, SetWeakNewbieguide).
        /// </summary>
        public static class ViewNewbie {
            /// <summary>
            /// Value 4 is the WeakNgDic key of the hint aimed at
            /// Camera/Panel/BottomRight/ButtonTask in ST_BUILDING.
            /// SetWeakNewbieguide(ViewNewbie.StaminaNear2LevelupTask, true) therefore starts that
            /// hint, and the constant must follow the key if InitWeakNewbieGuide is renumbered.
            /// </summary>
            public const int StaminaNear2LevelupTask = 4;
        }
        /// <summary>
        /// The step that has been started, or null before a group's first step and after
        /// FinishCurrentGuide. When ActivateGuide sets it, it is CurNbList[ActiveIndex]. NextStep
        /// and NeeInterrupt compare its StateId with the active game state.
        /// </summary>
        public NewbieGuide ActiveNewbieGuide;
        /// <summary>
        /// The list of the playing group. It is the same List object that NgDic holds under
        /// CurNbListGid, not a copy, so clearing it through this field also empties that dictionary
        /// entry. Null means no group is selected; HasNewGuide then reports false and NextStep does
        /// nothing.
        /// </summary>
        public System.Collections.Generic.List<NewbieGuide> CurNbList;
        /// <summary>
        /// NgDic key of CurNbList. 0 means no group, because nothing is registered under 0 and
        /// FinishWholeGuides and Shutdown reset it to 0. TryStartStep and NextStep treat id 100
        /// differently from the ids below it.
        /// </summary>
        public int CurNbListGid;
        /// <summary>
        /// Set by FinishWholeGuides and cleared by SetCurrentGuides. While it is true, NextStep
        /// returns at once, Update stops ticking the current step and NeeInterrupt is false.
        /// </summary>
        public bool CurNewbieGuideDone;
        /// <summary>
        /// Set to true whenever SetCurrentGuides starts a group and to false by Shutdown. Whether
        /// the playing group may be replaced is decided in ActiveGuides from the configuration's
        /// isForce, not from this field.
        /// </summary>
        public bool Force;
        /// <summary>
        /// Single slot for a group requested while a forced group plays. A second request made
        /// before the forced group ends overwrites the first. 0 means the slot is empty, and
        /// FinishWholeGuides zeroes it after using it.
        /// </summary>
        public int NextNbListGid;
        private int mTotalNum;
        public bool HeroUpgradeNewbieguide;
        /// <summary>
        /// Zero-based position of ActiveNewbieGuide in CurNbList. -1 means a group is selected but
        /// no step has started; that is what makes HasNewGuide true and makes NextStep start at
        /// position 0.
        /// </summary>
        public int ActiveIndex = -1;
        /// <summary>
        /// Maps a group id to its ordered step list. Most builders skip an id that is already
        /// present, so the first list built for an id wins until Init clears the table.
        /// </summary>
        public Dictionary<int, System.Collections.Generic.List<NewbieGuide>> NgDic = new Dictionary<int, System.Collections.Generic.List<NewbieGuide>>();
        /// <summary>
        /// Keys of WeakNgDic whose hints are started. Because it is a set, switching the same key
        /// on twice starts its hint only once, and Update iterates exactly these keys.
        /// </summary>
        internal HashSet<int> activeWeakGuides = new HashSet<int>();
        /// <summary>
        /// Weak hints keyed 1 to 5. They are separate from NgDic and never touch the group cursor,
        /// so a weak hint can run alongside a group step.
        /// </summary>
        internal Dictionary<int,WeakNewbieGuide> WeakNgDic = new Dictionary<int,WeakNewbieGuide>();
        /// <summary>
        /// True only between SetCurrentGuides and the start of the first step, while a list is
        /// selected and ActiveIndex is still -1. Once a step starts ActiveIndex is at least 0, and
        /// after FinishWholeGuides CurNbList is null, so in both cases it is false.
        /// </summary>
        public bool HasNewGuide { get {
            return this.CurNbList != null && this.ActiveIndex == -1;
        } }
        /// <summary>
        /// Rebuilds every group and weak hint from scratch. Each number passed in is both the NgDic
        /// key and the group id the builder hands to GetGuideDetailConf, so a list's text comes
        /// from the configuration entries of its own id. The builders run in a fixed order, but
        /// each writes its own key, so the order does not change the result.
        /// </summary>
        public void Init() {
            // Cleared first because InitAdvInstanceNewbieguide has no ContainsKey guard and
            // Dictionary.Add throws ArgumentException on a key that is already present. The
            // guarded builders would otherwise keep their old lists and ignore fresh
            // configuration.
            this.NgDic.Clear();
            this.InitNewbieGuideGetHero(1);
            this.InitNewbieGuideArena2(2);
            this.InitEquipNewbieGuide(3);
            this.InitNewbieGuideTask(4);
            this.InitNewbieGuideArenaNoForce(5);
            this.InitEquipInlayAllNewbieGuide(6);
            this.InitEquipEnhanceAll(7);
            this.InitNewbieGuideActivity(8);
            this.InitNewbieGuideHeroSoul(9);
            this.InitBuilding(10);
            this.InitNewbieGuideBattleList(11);
            this.InitAdvInstanceNewbieguide(12);
            // InitBuilding runs a second time under 13. That produces a second list with the same
            // three targets as group 10, whose text is read from the configuration entries of id
            // 13 instead.
            this.InitBuilding(13);
            this.InitNewbieguideCamp(14);
            this.InitHeroMasterNewbieGuide(15);
            this.InitNewbieguideTerrain(16);
            this.InitNewbieguideAirwar(17);
            // Registered as 100. TryStartStep starts this group outside the building state, and
            // NextStep does not call CloseNonNiewbieFrames before its first step, because its id
            // is not below 100.
            this.InitNewbieGuideHeroUpgrade(100);
            // Rebuilt here so that one Init call resets both tables.
            this.InitWeakNewbieGuide();
        }
        /// <summary>
        /// Switches one weak hint on or off by its WeakNgDic key, and ignores unknown keys.
        /// Switching on a hint that is already on, or off a hint that is already off, changes
        /// nothing, so Start and Exit run once per real change. Switching on also enables the
        /// overlay. Switching off leaves the overlay as it is; FinishCurrentGuide turns it off when
        /// a step is exited and no weak hint remains, and Shutdown turns it off as well.
        /// </summary>
        public void SetWeakNewbieguide(int index, bool active) {
            if (!this.WeakNgDic.ContainsKey(index)) {
                return;
            }
            if (active) {
                // The set membership test is what makes repeated activation harmless. Without it
                // Start would run again on an already running hint.
                if (!this.activeWeakGuides.Contains(index)) {
                    this.activeWeakGuides.Add(index);
                    this.WeakNgDic[index].Start();
                    // EnableOnGUI adds the component to App.MainGo if it is missing, so a weak
                    // hint can be the first thing to create it, even while no group is playing.
                    this.EnableOnGUI(true);
                }
            } else if (this.activeWeakGuides.Contains(index)) {
                this.activeWeakGuides.Remove(index);
                this.WeakNgDic[index].Exit();
            }
        }
        /// <summary>
        /// Changes which game state a registered step waits for; NextStep and NeeInterrupt compare
        /// this value with the active state. Step counts from 0, while the builders number their
        /// detail lookups from 1, so position 0 of most lists was filled from detail 1. An unknown
        /// Id, or a Step not below the list length, is ignored: group 4 has four steps, so Step 4
        /// does nothing. The change lasts until Init rebuilds the lists.
        /// </summary>
        public void SetNewbieGuideGameState(int Id, int Step, int Gs) {
            if (this.NgDic.ContainsKey(Id) && Step < this.NgDic[Id].Count) {
                this.NgDic[Id][Step].StateId = Gs;
            }
        }
        /// <summary>
        /// Builds the five weak hints. Keys 1 and 2 aim at a hero button and keys 4 and 5 at a task
        /// button, each pair once in the building state's main UI frame and once as a UI Root path
        /// in the chapter map state, where the frame id is 0 instead of a GameFrameID. Key 3 is
        /// tied to the battle frame in ST_BATTLE3D with an empty target name. Every hint uses
        /// mGuiMsgName "Pass".
        /// </summary>
        public void InitWeakNewbieGuide() {
            // Cleared first because Dictionary.Add throws on a key that is already there, which a
            // second Init call would otherwise hit. activeWeakGuides is not touched here.
            this.WeakNgDic.Clear();
            // One variable is reused for all five hints, but each hint gets a new object before
            // its fields are set, so the five entries are distinct objects.
            WeakNewbieGuide weakNg1 = new WeakNewbieGuide();
            weakNg1.PassType = 1;
            weakNg1.mArrow.mDirection = 0;
            weakNg1.mArrow.mYoffset = 0f;
            weakNg1.mArrow.mXoffset = 0f;
            weakNg1.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            weakNg1.StateId = GameStateID.ST_BUILDING;
            weakNg1.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonHero";
            weakNg1.mArrow.mGuiMsgName = "Pass";
            this.WeakNgDic.Add(1, weakNg1);
            weakNg1 = new WeakNewbieGuide();
            // PassType 4 with frame id 0 and a "UI Root/" path in ST_ADVENTURE_CHAPTER_MAP is the
            // same combination the arena groups use for their chapter map steps.
            weakNg1.PassType = 4;
            weakNg1.mArrow.mDirection = 0;
            weakNg1.mArrow.mYoffset = 0f;
            weakNg1.mArrow.mXoffset = 0f;
            weakNg1.mArrow.mFrameId = 0;
            weakNg1.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            weakNg1.mArrow.mNameTarget = "UI Root/AdventureUI/RightBottom/MenuButtons/ButtonHero";
            weakNg1.mArrow.mGuiMsgName = "Pass";
            this.WeakNgDic.Add(2, weakNg1);
            weakNg1 = new WeakNewbieGuide();
            weakNg1.PassType = 1;
            weakNg1.mArrow.mDirection = 0;
            weakNg1.mArrow.mYoffset = 0f;
            weakNg1.mArrow.mXoffset = 0f;
            weakNg1.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            weakNg1.StateId = GameStateID.ST_BATTLE3D;
            // The empty target name is the only one among the weak hints.
            weakNg1.mArrow.mNameTarget = "";
            weakNg1.mArrow.mGuiMsgName = "Pass";
            this.WeakNgDic.Add(3, weakNg1);
            weakNg1 = new WeakNewbieGuide();
            weakNg1.PassType = 1;
            weakNg1.mArrow.mDirection = 0;
            weakNg1.mArrow.mYoffset = 0f;
            weakNg1.mArrow.mXoffset = 0f;
            weakNg1.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            weakNg1.StateId = GameStateID.ST_BUILDING;
            weakNg1.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonTask";
            weakNg1.mArrow.mGuiMsgName = "Pass";
            this.WeakNgDic.Add(4, weakNg1);
            weakNg1 = new WeakNewbieGuide();
            weakNg1.PassType = 4;
            weakNg1.mArrow.mDirection = 0;
            weakNg1.mArrow.mYoffset = 0f;
            weakNg1.mArrow.mXoffset = 0f;
            weakNg1.mArrow.mFrameId = 0;
            weakNg1.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            weakNg1.mArrow.mNameTarget = "UI Root/AdventureUI/RightBottom/MenuButtons/ButtonTask";
            weakNg1.mArrow.mGuiMsgName = "Pass";
            this.WeakNgDic.Add(5, weakNg1);
        }
        /// <summary>
        /// True while the group is unfinished, a step has started, and that step's StateId equals
        /// the ID of App.Game.GameStateMgr.ActiveState. The &amp;&amp; operators stop at the first
        /// false operand, so ActiveState is read only when a step exists. It is false between
        /// groups and while the step waits for a different state.
        /// </summary>
        public bool NeeInterrupt { get {
            return !this.CurNewbieGuideDone && this.ActiveNewbieGuide != null && this.ActiveNewbieGuide.StateId == App.Game.GameStateMgr.ActiveState.ID;
        } }
        /// <summary>
        /// Copies a step's scenario id and display text from its detail configuration entry. The
        /// arrow, frame and state fields are set by the builders, not here. A null entry leaves the
        /// step's StoryGid and Text as they were, so a missing configuration row does not stop the
        /// list from being built.
        /// </summary>
        private void SetTextAndModel(LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide Ng, config.PBGuideDetailConf Conf) {
            if (Conf == null) {
                return;
            }
            Ng.StoryGid = Conf.scenarioId;
            Ng.Text = Conf.textDis;
        }
        /// <summary>
        /// One-step group aimed at the frame with id CreateNameFrame in the building state, with
        /// the literal target name "NoTarget". Like the other guarded builders, it returns at once
        /// when Gid is already registered.
        /// </summary>
        private void InitChooseHero(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            // A new list for every call, stored in NgDic as this same object. CurNbList later
            // refers to it directly.
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.CreateNameFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "NoTarget";
            Ng.mArrow.mGuiMsgName = "Pass";
            // Detail lookups take the group id and a step number counting from 1. A null result is
            // tolerated by SetTextAndModel.
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Two steps on the main UI frame in the building state. The first targets the Gift control
        /// under TopRightActivity and the second a child of GiftMenu; they read details 1 and 2 and
        /// both use mDirection 1.
        /// </summary>
        private void InitNewbieGuideSignIn(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/TopRightActivity/Gift";
            Ng.mArrow.mGuiMsgName = "GiftMenuMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/TopRightActivity/GiftMenu/qiandao";
            Ng.mArrow.mGuiMsgName = "SignInMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Four steps in the building state: the activity button on the main UI, an item's get
        /// control in the activity frame, the reward frame, and the activity frame's Close. They
        /// read details 1 to 4 in list order, and NextStep advances each one only while ST_BUILDING
        /// is active.
        /// </summary>
        private void InitNewbieGuideActivity(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/TopLeft/ButtonActivity";
            Ng.mArrow.mGuiMsgName = "ActivityMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ActivityFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "huodong5/Panel/PhoneGrid/item0/get";
            // The empty message name sets this step apart from its neighbours, which each name
            // one.
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            // The offset scales 300 by the screen width over 960: at 960 pixels it is 300, at 1280
            // it is 400 and at 1920 it is 600. The cast and the multiply happen before the
            // division, all in float. Screen.width is read once, when Init runs, so a later
            // resolution change is only picked up when the lists are rebuilt.
            Ng.mArrow.mXoffset = (((float)300) * UnityEngine.Screen.width) / 960f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ReceiveRewardFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Content";
            Ng.mArrow.mGuiMsgName = "OnReceiveRewardCloseBtn";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ActivityFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "CloseActivityFrmMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Five steps, all in the building state: the main UI hero button, a soul item in the hero
        /// list, the lottery frame's Confirm, the rune frame's Panel, and the hero list's Close.
        /// Details 1 to 5 fill positions 0 to 4.
        /// </summary>
        private void InitNewbieGuideHeroSoul(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonHero";
            Ng.mArrow.mGuiMsgName = "ButtonHeroMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/GridHero/item0/SoulItem(Clone)";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BistroLotteryFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Buttons/Confirm";
            Ng.mArrow.mGuiMsgName = "CloseUI";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.RuneActiveFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel";
            Ng.mArrow.mGuiMsgName = "CloseUI";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "CloseHeroList";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Seven steps, registered as group 1. The first step pairs PassType 2 with frame id 0 and
        /// a scene object name instead of a UI path; every PassType 2 step in this class uses frame
        /// id 0. The rest go through the building menu's feature button and then alternate between
        /// the bistro frame and its lottery frame, ending on the bistro Close. Every step waits for
        /// ST_BUILDING, so the whole group advances only in that state.
        /// </summary>
        private void InitNewbieGuideGetHero(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 2;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_BUILDING;
            // The target is a bare object name with no path separators, which sets it apart from
            // the UI-path targets that carry a GameFrameID.
            Ng.mArrow.mNameTarget = "b_006_tavern_1(Clone)";
            Ng.mArrow.mGuiMsgName = "";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BuildingMenuSelectFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/MenuPos/ButtonFeature";
            Ng.mArrow.mGuiMsgName = "BuildingFeatureMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BistroFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            // Root entries 1 and 2 are visited in turn (this step and the fifth), each followed by
            // the lottery Confirm, so two draws are guided before the Close.
            Ng.mArrow.mNameTarget = "NormalRoot/Root/1";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BistroLotteryFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Buttons/Confirm";
            Ng.mArrow.mGuiMsgName = "CloseUI";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BistroFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "NormalRoot/Root/2";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BistroLotteryFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Buttons/Confirm";
            Ng.mArrow.mGuiMsgName = "CloseUI";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 6);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BistroFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "NormalRoot/Root/Close";
            Ng.mArrow.mGuiMsgName = "CloseHeroRecruit";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 7);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Same opening as the seven-step group built under id 1 (the tavern object, then the
        /// feature button), followed by a single draw on NormalRoot/Root/2, its Confirm, and the
        /// bistro Close. Five steps read details 1 to 5.
        /// </summary>
        private void InitNewbieGuideGetSecondHero(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 2;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "b_006_tavern_1(Clone)";
            Ng.mArrow.mGuiMsgName = "";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BuildingMenuSelectFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/MenuPos/ButtonFeature";
            Ng.mArrow.mGuiMsgName = "BuildingFeatureMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BistroFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "NormalRoot/Root/2";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BistroLotteryFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Buttons/Confirm";
            Ng.mArrow.mGuiMsgName = "CloseUI";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BistroFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "NormalRoot/Root/Close";
            Ng.mArrow.mGuiMsgName = "CloseHeroRecruit";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Four steps in the building state: the main UI hero button, the guide hero item in the
        /// hero-to-battle frame, a hero in the choose frame, and the hero-to-battle Close. The
        /// first three use mDirection 1 and the last uses 0.
        /// </summary>
        private void InitNewbieGuideHeroToBattle0(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonHero";
            Ng.mArrow.mGuiMsgName = "ButtonHeroMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroToBattleFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "HeroListPanel/Grid/HeroItemNewbieGuide";
            Ng.mArrow.mGuiMsgName = "ActiveHeroMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroChooseFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Grid/ChooseHeroItem(Clone)";
            Ng.mArrow.mGuiMsgName = "HeroToFightMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroToBattleFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "HeroToBattleClose";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Two steps registered as group 5: the main UI instance button, then a level button in the
        /// adventure map frame. Both wait for ST_BUILDING. The second has an empty message name.
        /// </summary>
        private void InitNewbieGuideArenaNoForce(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomLeft/ButtonInstance";
            Ng.mArrow.mGuiMsgName = "OpenInstanceMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.AdventureMapFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "LevelMap/Chapter0/LevelButton-89000104";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Five steps whose third target is built from Index. Only Gid decides the NgDic key, so a
        /// second call with the same Gid and a different Index is ignored. Step 1 waits for
        /// ST_BUILDING, steps 2 to 4 for ST_ADVENTURE_CHAPTER_MAP and step 5 for ST_BATTLE3D, so
        /// the group crosses three game states, and each advance needs the state of the step being
        /// left.
        /// </summary>
        private void InitNewbieGuideArenaNormal(int Gid, int Index) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomLeft/ButtonInstance";
            Ng.mArrow.mGuiMsgName = "OpenInstanceMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            // PassType 4 appears only on steps with frame id 0, a "UI Root/" path and
            // ST_ADVENTURE_CHAPTER_MAP, here and in every other arena builder.
            Ng.PassType = 4;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "UI Root/ChapterButtonSet/ChapterButton81000001";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 4;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            // The button name is formed by appending the decimal text of Index: Index 3 gives "UI
            // Root/LevelCanvas/LevelBtn89000003".
            Ng.mArrow.mNameTarget = "UI Root/LevelCanvas/LevelBtn8900000" + Index;
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.AdventureLevelInfoFrame;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "TweenRoot/FightButton";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            // The battle step waits for ST_BATTLE3D, so NextStep finishes this group only while a
            // battle state is active.
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            Ng.mArrow.mNameTarget = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            Ng.mArrow.mGuiMsgName = "BattleConfirmButton";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Eight steps running from the building state (step 1) through the chapter map (steps 2 to
        /// 6) into battle (steps 7 and 8). Advancing from step 1 therefore needs ST_BUILDING, from
        /// step 6 needs ST_ADVENTURE_CHAPTER_MAP, and finishing after step 8 needs ST_BATTLE3D.
        /// </summary>
        private void InitNewbieGuideArena(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomLeft/ButtonInstance";
            Ng.mArrow.mGuiMsgName = "OpenInstanceMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 4;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "UI Root/ChapterButtonSet/ChapterButton81000001";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 4;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            // The level name is fixed here, unlike the Index-built name in
            // InitNewbieGuideArenaNormal.
            Ng.mArrow.mNameTarget = "UI Root/LevelCanvas/LevelBtn89000101";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.AdventureLevelInfoFrame;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "TweenRoot/FightButton";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.FightHeroPrepare;
            // The hero pick and the ok step both run in the fight preparation frame. Both wait for
            // the chapter map state, so the advance from ok must happen before the battle state
            // takes over.
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "Bottom/Root/heros/Panel/Grid/item0/HeroItem0";
            Ng.mArrow.mGuiMsgName = "ClickOnFightHero";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.FightHeroPrepare;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "Bottom/Root/ok";
            Ng.mArrow.mGuiMsgName = "ConfirmFight";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 6);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            // PassType 3 appears only on this step.
            Ng.PassType = 3;
            // mAnimationDuring is set to 2 only on this step; every other step keeps the value a
            // new NewbieGuide starts with.
            Ng.mAnimationDuring = 2f;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            Ng.mArrow.mNameTarget = "MainUIS/SoldierBoard/AnchorBottom/WarriorItem1";
            Ng.mArrow.mGuiMsgName = "";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 7);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            Ng.mArrow.mNameTarget = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            Ng.mArrow.mGuiMsgName = "BattleConfirmButton";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 8);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Four steps in the building state: the hero button, the artifact slot in the
        /// hero-to-battle frame, the first entry in the artifact wear list, and the hero-to-battle
        /// Close. Details 1 to 4 fill positions 0 to 3.
        /// </summary>
        private void InitNewGuideEquipArt(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonHero";
            Ng.mArrow.mGuiMsgName = "ButtonHeroMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroToBattleFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "HeroEquip/Artifact";
            Ng.mArrow.mGuiMsgName = "ChangeArtifactMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactWearFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "ScrollView/Grid/item0/ListItem(Clone)";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroToBattleFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "HeroToBattleClose";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Three steps registered as group 15: the hero button, the first hero in the hero list,
        /// and the master button in the hero information frame. There is no closing step, so the
        /// group finishes when NextStep is called while the master button step is current, with the
        /// information frame still open.
        /// </summary>
        private void InitHeroMasterNewbieGuide(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonHero";
            Ng.mArrow.mGuiMsgName = "ButtonHeroMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/GridHero/item0/HeroItem(Clone)";
            Ng.mArrow.mGuiMsgName = "SelectHeroInList";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "InfoPanel/bg/shuxing/Btn/BtnMaster";
            Ng.mArrow.mGuiMsgName = "HeroMasterMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Two steps registered as group 12: the main UI instance button, then the mode switch
        /// button in the adventure map frame. This builder has no ContainsKey guard, so it may only
        /// run after NgDic has been cleared, or Dictionary.Add throws ArgumentException for the
        /// duplicate key; Init meets this by clearing first.
        /// </summary>
        private void InitAdvInstanceNewbieguide(int Gid) {
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomLeft/ButtonInstance";
            Ng.mArrow.mGuiMsgName = "OpenInstanceMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.AdventureMapFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "RightBottom/MenuButtons/SwitchModeButton";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Twelve steps registered as group 3, all in the building state. The route runs from the
        /// hero button into the hero list and the weapon slot, inlays two gems (Gem0 and Gem1, each
        /// followed by the inlay confirm), presses upgrade and closes the evolve confirm, then
        /// backs out through the equipment, hero information and hero list Close buttons. Details 1
        /// to 12 fill positions 0 to 11.
        /// </summary>
        private void InitEquipNewbieGuide(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonHero";
            Ng.mArrow.mGuiMsgName = "ButtonHeroMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/GridHero/item0/HeroItem(Clone)";
            Ng.mArrow.mGuiMsgName = "SelectHeroInList";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "InfoPanel/bg/hero/HeroEquip/Weapon";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            // The two inlay rounds differ only in the gem slot (Gem0 here, Gem1 two steps later);
            // both are followed by the same "Inlay" target.
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/touxiang/GemParent/Gem0";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.GemInlayConfirmFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Inlay";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/touxiang/GemParent/Gem1";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 6);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.GemInlayConfirmFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Inlay";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 7);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/ButtonRoot/ButtonUpgrade";
            Ng.mArrow.mGuiMsgName = "EquipInfo_Upgrade";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 8);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipEvolveConfirmFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            // The next three steps close, in order, the equipment frame, the hero information
            // frame and the hero list, so the group ends back on the main UI.
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "CloseUI";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 9);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/Close";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 10);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Close";
            Ng.mArrow.mGuiMsgName = "CloseHeroInformation";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 11);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "CloseHeroList";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 12);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Four steps registered as group 7: the hero button, the first hero in the list, the
        /// upgrade-all control in the hero information frame, and the "True" control of the common
        /// dialog with message CommonDialogSure. All four wait for ST_BUILDING.
        /// </summary>
        private void InitEquipEnhanceAll(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonHero";
            Ng.mArrow.mGuiMsgName = "ButtonHeroMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/GridHero/item0/HeroItem(Clone)";
            Ng.mArrow.mGuiMsgName = "SelectHeroInList";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "InfoPanel/bg/hero/AllEquipUp";
            Ng.mArrow.mGuiMsgName = "UpgradeAllHeroEquip";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.CommonDialogFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "True";
            Ng.mArrow.mGuiMsgName = "CommonDialogSure";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Thirteen steps registered as group 6. They follow the twelve-step equipment route of
        /// group 3, except that the third step targets DecorationLeft instead of Weapon, and a
        /// final step on the main UI instance button is added after the hero list closes. Details 1
        /// to 13 fill positions 0 to 12.
        /// </summary>
        private void InitEquipInlayAllNewbieGuide(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonHero";
            Ng.mArrow.mGuiMsgName = "ButtonHeroMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/GridHero/item0/HeroItem(Clone)";
            Ng.mArrow.mGuiMsgName = "SelectHeroInList";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "InfoPanel/bg/hero/HeroEquip/DecorationLeft";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/touxiang/GemParent/Gem0";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.GemInlayConfirmFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Inlay";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/touxiang/GemParent/Gem1";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 6);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.GemInlayConfirmFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Inlay";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 7);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/ButtonRoot/ButtonUpgrade";
            Ng.mArrow.mGuiMsgName = "EquipInfo_Upgrade";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 8);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipEvolveConfirmFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "CloseUI";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 9);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/Close";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 10);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Close";
            Ng.mArrow.mGuiMsgName = "CloseHeroInformation";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 11);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "CloseHeroList";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 12);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            // The extra last step leaves the player on the instance button of the main UI. The
            // group finishes when NextStep is next called in the building state.
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomLeft/ButtonInstance";
            Ng.mArrow.mGuiMsgName = "OpenInstanceMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 13);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Nine steps registered as group 2. Steps 1 to 7 all wait for ST_BUILDING, including the
        /// adventure map, level info and fight preparation frames, and steps 8 and 9 wait for
        /// ST_BATTLE3D. Advancing from the ok step (position 6) is therefore accepted only while
        /// the building state is still active; once the battle state has begun, NextStep returns
        /// without moving.
        /// </summary>
        private void InitNewbieGuideArena2(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomLeft/ButtonInstance";
            Ng.mArrow.mGuiMsgName = "OpenInstanceMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.AdventureMapFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "LevelMap/Chapter0/LevelButton-89000101";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.AdventureLevelInfoFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "TweenRoot/FightButton";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.FightHeroPrepare;
            Ng.StateId = GameStateID.ST_BUILDING;
            // Three hero slots, HeroItem0 to HeroItem2, are picked one by one in positions 3 to 5
            // before the ok button. All three use message ClickOnFightHero.
            Ng.mArrow.mNameTarget = "Bottom/Root/heros/Panel/Grid/item0/HeroItem0";
            Ng.mArrow.mGuiMsgName = "ClickOnFightHero";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.FightHeroPrepare;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Bottom/Root/heros/Panel/Grid/item0/HeroItem1";
            Ng.mArrow.mGuiMsgName = "ClickOnFightHero";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.FightHeroPrepare;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Bottom/Root/heros/Panel/Grid/item0/HeroItem2";
            Ng.mArrow.mGuiMsgName = "ClickOnFightHero";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 6);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.FightHeroPrepare;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Bottom/Root/ok";
            Ng.mArrow.mGuiMsgName = "ConfirmFight";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 7);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            // The automatic formation step comes before the confirm step, and both wait for
            // ST_BATTLE3D.
            Ng.mArrow.mNameTarget = "MainUIS/MainPanel/AnchorRight/Root/SmallBoard/AutoLoad";
            Ng.mArrow.mGuiMsgName = "AutoFormation";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 8);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            Ng.mArrow.mNameTarget = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            Ng.mArrow.mGuiMsgName = "BattleConfirmButton";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 9);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Five steps. Step 1 waits for ST_BUILDING and the rest for ST_ADVENTURE_CHAPTER_MAP. In
        /// between, the route goes through the level info fight button, the first rune slot, the
        /// first rune item and the rune confirm button.
        /// </summary>
        private void InitNewbieGuideRune(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomLeft/ButtonInstance";
            Ng.mArrow.mGuiMsgName = "OpenInstanceMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.AdventureLevelInfoFrame;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "TweenRoot/FightButton";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.FightHeroPrepare;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "Bottom/Root/rune/lock0";
            Ng.mArrow.mGuiMsgName = "OpenRuneChooseFrame";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.RuneChooseFrame;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "Panel/Grid/item0/RuneItem";
            Ng.mArrow.mGuiMsgName = "ChooseRune";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.RuneChooseFrame;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "Tabbg/ConfirmButton";
            Ng.mArrow.mGuiMsgName = "ConfirmRunChoose";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Eight steps in which two levels are fought one after another: steps 3 to 5 for the first
        /// and steps 6 to 8 for the second. The states are building, chapter map (2 to 4), battle
        /// (5), chapter map (6 and 7) and battle (8), so the advance from step 5 to step 6 needs
        /// ST_BATTLE3D still active, because the state check uses the step being left.
        /// </summary>
        private void InitNewbieGuideArena4(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomLeft/ButtonInstance";
            Ng.mArrow.mGuiMsgName = "OpenInstanceMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 4;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "UI Root/ChapterButtonSet/ChapterButton81000001";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 4;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "UI Root/LevelCanvas/LevelBtn89000007";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.AdventureLevelInfoFrame;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "TweenRoot/FightButton";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            Ng.mArrow.mNameTarget = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            Ng.mArrow.mGuiMsgName = "BattleConfirmButton";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 4;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "UI Root/LevelCanvas/LevelBtn89000008";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 6);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.AdventureLevelInfoFrame;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "TweenRoot/FightButton";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 7);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            Ng.mArrow.mNameTarget = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            Ng.mArrow.mGuiMsgName = "BattleConfirmButton";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 8);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Nine steps in the same pattern with two levels. Each battle here has an automatic
        /// formation step before its confirm step in the first round, so the states run building,
        /// chapter map (2 to 4), battle (5 and 6), chapter map (7 and 8), battle (9).
        /// </summary>
        private void InitNewbieGuideArena5(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomLeft/ButtonInstance";
            Ng.mArrow.mGuiMsgName = "OpenInstanceMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 4;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "UI Root/ChapterButtonSet/ChapterButton81000001";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 4;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "UI Root/LevelCanvas/LevelBtn89000009";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.AdventureLevelInfoFrame;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "TweenRoot/FightButton";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            Ng.mArrow.mNameTarget = "MainUIS/MainPanel/AnchorRight/Root/SmallBoard/AutoLoad";
            Ng.mArrow.mGuiMsgName = "AutoFormation";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            Ng.mArrow.mNameTarget = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            Ng.mArrow.mGuiMsgName = "BattleConfirmButton";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 6);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 4;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "UI Root/LevelCanvas/LevelBtn89000010";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 7);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.AdventureLevelInfoFrame;
            Ng.StateId = GameStateID.ST_ADVENTURE_CHAPTER_MAP;
            Ng.mArrow.mNameTarget = "TweenRoot/FightButton";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 8);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            Ng.mArrow.mNameTarget = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            Ng.mArrow.mGuiMsgName = "BattleConfirmButton";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 9);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Six steps in the building state. Positions 1 and 3 share one target, and so do positions
        /// 2 and 4, so the activate-then-choose pair is guided twice before the hero-to-battle
        /// Close. Each repeat reads its own detail entry.
        /// </summary>
        private void InitNewbieGuideHeroToBattle(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonHero";
            Ng.mArrow.mGuiMsgName = "ButtonHeroMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroToBattleFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "HeroListPanel/Grid/HeroItemNewbieGuide";
            Ng.mArrow.mGuiMsgName = "ActiveHeroMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroChooseFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Grid/ChooseHeroItem(Clone)";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroToBattleFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "HeroListPanel/Grid/HeroItemNewbieGuide";
            Ng.mArrow.mGuiMsgName = "ActiveHeroMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroChooseFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Grid/ChooseHeroItem(Clone)";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroToBattleFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "HeroToBattleClose";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 6);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Four steps registered as group 100, starting in the hero information frame rather than
        /// on the main UI. TryStartStep starts this group in any game state, and NextStep skips
        /// CloseNonNiewbieFrames for it, since its id is not below 100. Every step waits for
        /// ST_BUILDING.
        /// </summary>
        private void InitNewbieGuideHeroUpgrade(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "InfoPanel/bg/shuxing/Btn/BtnUpgrade";
            Ng.mArrow.mGuiMsgName = "HeroAdvMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroEvolveConformFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Close";
            Ng.mArrow.mGuiMsgName = "ClosePromoteHeroConform";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "InfoPanel/bg/jineng/cost/Add";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            // 220 times width over 960, in float: 220 at 960 pixels and 440 at 1920. The grouping
            // differs from the activity group's offset, but both scale the constant by the same
            // ratio.
            Ng.mArrow.mXoffset = 220 * (UnityEngine.Screen.width / 960f);
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "InfoPanel/bg/tabGroup";
            Ng.mArrow.mGuiMsgName = "TabGroupMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Four steps registered as group 4: the task button, the first task list item, the
        /// completion frame, and the task list Close. All four wait for ST_BUILDING.
        /// </summary>
        private void InitNewbieGuideTask(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonTask";
            Ng.mArrow.mGuiMsgName = "OpenTaskListMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.TaskListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Grid/item0";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            // 300 times width over 960: 400 at 1280 pixels. It is read once when Init builds the
            // list.
            Ng.mArrow.mXoffset = 300 * (UnityEngine.Screen.width / 960f);
            Ng.mArrow.mFrameId = (int)GameFrameID.TaskCompleteFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/waikuang";
            Ng.mArrow.mGuiMsgName = "TaskCompleteOkMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.TaskListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Close";
            Ng.mArrow.mGuiMsgName = "TaskListCloseMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Six steps in the building state: the hero button, a hero model in the hero-to-battle
        /// frame, the skill tab, the skill cost add control, the hero information Close, and the
        /// hero-to-battle Close.
        /// </summary>
        private void InitNewbieGuideHeroSkillUpgrade(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonHero";
            Ng.mArrow.mGuiMsgName = "ButtonHeroMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroToBattleFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "HeroModelPanel/Grid/HeroModelItem(Clone)";
            Ng.mArrow.mGuiMsgName = "ClkHeroToBattleMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            // 110 times width over 960: 110 at 960 pixels and 220 at 1920.
            Ng.mArrow.mXoffset = 110 * (UnityEngine.Screen.width / 960f);
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/bg/tabSkill";
            Ng.mArrow.mGuiMsgName = "TabSkillMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/bg/jineng/cost/Add";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Close";
            Ng.mArrow.mGuiMsgName = "CloseHeroInformation";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.HeroToBattleFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "HeroToBattleClose";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 6);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Two steps registered as group 16. A PassType 2 object step with frame id 0 is followed
        /// by a target in the terrain expansion frame, and both wait for ST_BUILDING.
        /// </summary>
        private void InitNewbieguideTerrain(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 2;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "h_039_model_01(Clone)";
            Ng.mArrow.mGuiMsgName = "";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ExpandTerrainFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/guanka1";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// One step registered as group 17, with PassType 2 on the object name "Commandpost". With
        /// a single step, the first NextStep starts position 0, and the next call finds 0 equal to
        /// Count - 1 and finishes the group if the building state is active.
        /// </summary>
        private void InitNewbieguideAirwar(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 2;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Commandpost";
            Ng.mArrow.mGuiMsgName = "";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Five steps. The first three match InitBuilding: the create button, the guide entry in
        /// the building list, and the create-ok button. Then come a PassType 2 step on a scene
        /// object and the building menu's second feature button.
        /// </summary>
        private void InitNewbieguideSoldier(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonCreate";
            Ng.mArrow.mGuiMsgName = "CreateBuildingFrameMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BuildingListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BuildingBoard/panel_bgup/Panel/Grid/NewGuideBuilding";
            Ng.mArrow.mGuiMsgName = "CreateBuildingMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BuildingMenuCreateFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/MenuPos/ButtonCreateOk";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 2;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "b_010_elfhouse_1(Clone)";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BuildingMenuSelectFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/MenuPos/ButtonFeature2";
            Ng.mArrow.mGuiMsgName = "BuildingFeature2Msg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Two steps registered as group 14: a PassType 2 object step with frame id 0, then the
        /// building menu's feature button. Both wait for ST_BUILDING.
        /// </summary>
        private void InitNewbieguideCamp(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 2;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "b_018_campingground_1(Clone)";
            Ng.mArrow.mGuiMsgName = "";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BuildingMenuSelectFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/MenuPos/ButtonFeature";
            Ng.mArrow.mGuiMsgName = "BuildingFeatureMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Three steps in the building state: the main UI create button, the guide building entry
        /// in the building list, and the create-ok button of the create menu. Init registers this
        /// list under both 10 and 13.
        /// </summary>
        private void InitBuilding(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonCreate";
            Ng.mArrow.mGuiMsgName = "CreateBuildingFrameMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BuildingListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BuildingBoard/panel_bgup/Panel/Grid/NewGuideBuilding";
            Ng.mArrow.mGuiMsgName = "CreateBuildingMsg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BuildingMenuCreateFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/MenuPos/ButtonCreateOk";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Five steps in the building state, opening with a PassType 2 object step and the building
        /// menu's third feature button, then moving through the artifact synthesis and artifact
        /// info frames.
        /// </summary>
        private void InitNewbieGuideCombineArc(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 2;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "b_017_treasurebox_1(Clone)";
            Ng.mArrow.mGuiMsgName = "";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BuildingMenuSelectFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/MenuPos/ButtonFeature3";
            Ng.mArrow.mGuiMsgName = "BuildingFeature3Msg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactSynthesisFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "ConfirmButton";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactInfoFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Close";
            Ng.mArrow.mGuiMsgName = "OnArtifactInfoCloseBtn";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 9);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactSynthesisFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "CloseLootUI";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Fourteen steps. Steps 1 to 6 wait for ST_BUILDING, steps 7 and 8 (automatic formation
        /// and confirm) for ST_BATTLE3D, and steps 9 to 14 for ST_BUILDING again. The advance from
        /// step 8 to step 9 therefore needs the battle state still active, while step 9 itself is
        /// only left once the building state has returned.
        /// </summary>
        private void InitNewbieGuideRob(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 2;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "b_017_treasurebox_1(Clone)";
            Ng.mArrow.mGuiMsgName = "";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BuildingMenuSelectFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/MenuPos/ButtonFeature3";
            Ng.mArrow.mGuiMsgName = "BuildingFeature3Msg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactSynthesisFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            // The two fragment steps target NewguideFragmentPiece0 and NewguideFragmentPiece2 in
            // the synthesis frame.
            Ng.mArrow.mNameTarget = "middle/PanelCombine/ArtifactCombineItem/NewguideFragmentPiece0";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactSynthesisFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "middle/PanelCombine/ArtifactCombineItem/NewguideFragmentPiece2";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactAdventureListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "ComposeButton";
            Ng.mArrow.mGuiMsgName = "GoToLoot";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.LootListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            // The empty message name sets this step apart from the other building-state steps in
            // the group.
            Ng.mArrow.mNameTarget = "Region/Grid/Item(Clone)/icon";
            Ng.mArrow.mGuiMsgName = "";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            Ng.mArrow.mNameTarget = "MainUIS/MainPanel/AnchorRight/Root/SmallBoard/AutoLoad";
            Ng.mArrow.mGuiMsgName = "AutoFormation";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 6);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BattleFrame;
            Ng.mArrow.mNameTarget = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            Ng.mArrow.mGuiMsgName = "BattleConfirmButton";
            Ng.StateId = GameStateID.ST_BATTLE3D;
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 7);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactAdventureListFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "OnArtifactAdventureListCloseBtn";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactSynthesisFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "ConfirmButton";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 10);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ScrollShowInfoFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "CloseUI";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 11);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactSynthesisFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "ConfirmButton";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 12);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactInfoFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Close";
            Ng.mArrow.mGuiMsgName = "OnArtifactInfoCloseBtn";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 13);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.ArtifactSynthesisFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "CloseLootUI";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 14);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Thirteen steps in the building state, starting from the inventory button rather than the
        /// hero button. They go through the bag frame's equipment tab and first item, inlay three
        /// gems (Gem0, Gem1, Gem2, each followed by the inlay confirm), press upgrade, close the
        /// evolve confirm and the equipment frame, and end on the bag frame's Close.
        /// </summary>
        private void InitNewbieGuideGem(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 1;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.MainUIFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Panel/BottomRight/ButtonInventroy";
            Ng.mArrow.mGuiMsgName = "ButtonInventroyMsg";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BagFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Tabbg/EquipTab";
            Ng.mArrow.mGuiMsgName = "OnClickFilterButton";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BagFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Panel/Grid/item0/BagItem/gem";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 3);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/touxiang/GemParent/Gem0";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 4);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.GemInlayConfirmFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Inlay";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 5);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/touxiang/GemParent/Gem1";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 6);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.GemInlayConfirmFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Inlay";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 7);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            // A third gem slot, Gem2, appears only in this group; the equipment groups inlay two.
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/touxiang/GemParent/Gem2";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 8);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.GemInlayConfirmFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Inlay";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 9);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/ButtonRoot/ButtonUpgrade";
            Ng.mArrow.mGuiMsgName = "EquipInfo_Upgrade";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 10);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipEvolveConfirmFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "CloseUI";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 11);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.EquipInformationFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/Close";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 12);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BagFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Close";
            Ng.mArrow.mGuiMsgName = "Pass";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 13);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Two steps registered as group 11: a PassType 2 object step with frame id 0, then the
        /// building menu's second feature button. Both wait for ST_BUILDING.
        /// </summary>
        private void InitNewbieGuideBattleList(int Gid) {
            if (this.NgDic.ContainsKey(Gid)) {
                return;
            }
            System.Collections.Generic.List<NewbieGuide> List = new System.Collections.Generic.List<NewbieGuide>();
            var Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 2;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = 0;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "b_019_warbase_1(Clone)";
            Ng.mArrow.mGuiMsgName = "";
            var NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 1);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            Ng = new LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide();
            Ng.PassType = 1;
            Ng.mArrow.mDirection = 0;
            Ng.mArrow.mYoffset = 0f;
            Ng.mArrow.mXoffset = 0f;
            Ng.mArrow.mFrameId = (int)GameFrameID.BuildingMenuSelectFrame;
            Ng.StateId = GameStateID.ST_BUILDING;
            Ng.mArrow.mNameTarget = "Camera/Anchor/Panel/MenuPos/ButtonFeature2";
            Ng.mArrow.mGuiMsgName = "BuildingFeature2Msg";
            NbConf = App.Game.ConfigureMgr.GetGuideDetailConf(Gid, 2);
            this.SetTextAndModel(Ng, NbConf);
            List.Add(Ng);
            this.NgDic.Add(Gid, List);
        }
        /// <summary>
        /// Requests group gid. An id that is not in NgDic is ignored. With no group selected, gid
        /// starts at once. Asking again for the group already selected does nothing, so the group
        /// is not restarted. For any other gid, the configuration of the playing group decides: if
        /// it is not forced, the playing step is exited and gid replaces the group; if it is
        /// forced, gid waits in NextNbListGid. Example: while forced group 2 plays, ActiveGuides(5)
        /// stores 5, and FinishWholeGuides for group 2 later calls ActiveGuides(5).
        /// </summary>
        public void ActiveGuides(int gid) {
            if (this.NgDic.ContainsKey(gid)) {
                if (this.CurNbList == null) {
                    this.SetCurrentGuides(gid);
                } else if (gid != this.CurNbListGid) {
                    // The configuration is read for the group already playing, not for gid, so it
                    // is the holder of the slot that decides whether it can be displaced.
                    config.PBGuideConf guideConf = App.Game.ConfigureMgr.GetGuideConf(this.CurNbListGid);
                    if (!guideConf.isForce) {
                        // Only the active step is exited here. The replaced group is not marked
                        // done; SetCurrentGuides resets CurNewbieGuideDone and ActiveIndex for the
                        // new one.
                        this.FinishCurrentGuide();
                        this.SetCurrentGuides(gid);
                    } else {
                        // Overwrites any id already waiting, so only the latest request made
                        // during a forced group survives.
                        this.NextNbListGid = gid;
                    }
                }
            }
        }
        /// <summary>
        /// Makes gid the playing group with no step started, then tries to start it. The cursor
        /// fields are reset before TryStartStep, because its HasNewGuide test needs CurNbList set
        /// and ActiveIndex at -1. If TryStartStep does not start the group, it stays selected and a
        /// later TryStartStep or NextStep call starts it.
        /// </summary>
        private void SetCurrentGuides(int gid) {
            this.CurNbListGid = gid;
            this.CurNbList = this.NgDic[gid];
            this.CurNewbieGuideDone = false;
            this.ActiveIndex = -1;
            this.Force = true;
            this.TryStartStep();
        }
        /// <summary>
        /// Starts a selected group's first step only if the building state is active, no step has
        /// started yet, and the adventure map frame is closed. If any of these fails, nothing
        /// happens and the caller must try again later; for example, group 4 selected while the
        /// adventure map frame is open waits for a later call. Group 100 skips all three checks.
        /// </summary>
        public void TryStartStep() {
            // Concatenating a bool gives "True" or "False" in the logged text.
            Logger.Log("TryStartStep, HasNewGuide:" + this.HasNewGuide);
            if (App.Game.GameStateMgr.ActiveState is LittleEmpire2.GameLogic.GameState.BuildingState && this.HasNewGuide && !App.Game.GUIFrameMgr.IsActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureMapFrame)) {
                this.NextStep();
            } else if (this.CurNbListGid == 100) {
                this.NextStep();
            }
        }
        /// <summary>
        /// Advances the playing group by one step, or finishes it after its last step. Calls are
        /// dropped, not deferred, when the group is done, when no list or an empty list is
        /// selected, or while the scenario frame is open. Except for the very first step, an
        /// advance also requires the step being left to have a StateId equal to the active game
        /// state's ID, so the caller has to call again once that state is active.
        /// </summary>
        public void NextStep() {
            if (this.CurNewbieGuideDone) {
                return;
            }
            if (this.CurNbList == null || this.CurNbList.Count == 0) {
                return;
            }
            // A call made while the scenario frame is open is lost, not queued, so the caller must
            // call again after the frame closes.
            if (App.Game.GUIFrameMgr.IsActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.ScenarioFrame)) {
                return;
            }
            if (this.ActiveIndex == -1) {
                // Only groups with ids below 100 close other frames before their first step; group
                // 100 starts on top of whatever is open.
                if (App.Game.NewbieGuideMgr.CurNbListGid < 100) {
                    App.Game.GUIFrameMgr.CloseNonNiewbieFrames();
                }
                this.ActivateGuide(0);
            } else if (this.ActiveIndex == this.CurNbList.Count - 1) {
                // The check uses the StateId of the step being left. A call made while a different
                // game state is active is therefore ignored, and the group stays on its last step.
                if (this.ActiveNewbieGuide.StateId != App.Game.GameStateMgr.ActiveState.ID) {
                    return;
                }
                this.FinishWholeGuides();
            } else {
                // Example with group 2: at position 6, whose StateId is ST_BUILDING, a call made
                // after the battle state has begun returns here, and the step at position 7 is
                // never started from that call.
                if (this.ActiveNewbieGuide.StateId != App.Game.GameStateMgr.ActiveState.ID) {
                    return;
                }
                this.ActivateGuide(this.ActiveIndex + 1);
            }
        }
        /// <summary>
        /// Ends the playing group: the active step is exited, the group is marked done, and the
        /// cursor is cleared to no list, id 0 and index -1. After that, any group waiting in
        /// NextNbListGid is requested.
        /// </summary>
        public void FinishWholeGuides() {
            this.FinishCurrentGuide();
            this.CurNewbieGuideDone = true;
            this.ActiveIndex = -1;
            this.CurNbList = null;
            this.CurNbListGid = 0;
            // CurNbList is already null here, so ActiveGuides takes its first branch and starts
            // the waiting group at once. NextNbListGid is zeroed only after that call, so a
            // waiting id that is not in NgDic is dropped.
            if (this.NextNbListGid != 0) {
                this.ActiveGuides(this.NextNbListGid);
                this.NextNbListGid = 0;
            }
        }
        /// <summary>
        /// This is safe to call with no step active. The overlay is only turned off when a step was
        /// actually exited and no weak hint is switched on.
        /// </summary>
        private void FinishCurrentGuide() {
            // EnableOnGUI(false) only disables the component; it stays on App.MainGo, and the next
            // ActivateGuide or weak hint re-enables the same instance.
            if (this.ActiveNewbieGuide != null) {
                this.ActiveNewbieGuide.Exit();
                this.ActiveNewbieGuide = null;
                this.EnableOnGUI(this.activeWeakGuides.Count > 0);
            }
        }
        /// <summary>
        /// Moves the cursor to activeIndex and starts that step. Callers must pass a valid position
        /// in CurNbList: NextStep passes 0, or ActiveIndex + 1 only while ActiveIndex is below the
        /// last position. The tracking event is sent before ActiveIndex changes, so it records the
        /// position being left. Moving from position 2 to 3 in group 4 sends
        /// "NbGid:4+NbActiveIndex:2", and the first step of any group sends -1.
        /// </summary>
        private void ActivateGuide(int activeIndex) {
            LittleEmpire2.Log.GameTracker.Instance.Track("NewbieguideStep", "NbGid:" + this.CurNbListGid + "+NbActiveIndex:" + this.ActiveIndex);
            // The previous step is exited, and the overlay may be turned off, before the next step starts.
            // The overlay is then turned back on, so only one step is ever drawn.
            this.FinishCurrentGuide();
            this.ActiveIndex = activeIndex;
            // The step object comes straight from the shared list in NgDic, so state left on it by
            // Start, Exit or Update carries over if the same group is played again before Init
            // rebuilds the lists.
            this.ActiveNewbieGuide = this.CurNbList[this.ActiveIndex];
            this.ActiveNewbieGuide.Start();
            this.EnableOnGUI(true);
        }
        /// <summary>
        /// Creates the NewbiewOnGUI component only when asked to enable it. A request to disable
        /// when none exists does nothing and adds nothing. mgr is assigned only when the component
        /// is added, so an existing component keeps the reference it was created with.
        /// </summary>
        private void EnableOnGUI(bool enable) {
            var paintOnGUI = App.MainGo.GetComponent<NewbiewOnGUI>();
            // Unity's GetComponent gives a null-equal result when the component is missing, which
            // is the case this test catches.
            if (paintOnGUI == null && enable) {
                paintOnGUI = App.MainGo.AddComponent<NewbiewOnGUI>();
                paintOnGUI.mgr = this;
            }
            if (paintOnGUI != null) {
                paintOnGUI.enabled = enable;
            }
        }
        /// <summary>
        /// Tears everything down: the active step is exited, Release runs on every step of every
        /// group and on every weak hint, and the tables and the active set are emptied. The overlay
        /// is disabled and the cursor is cleared. ActiveIndex, CurNewbieGuideDone and NextNbListGid
        /// are left as they are; SetCurrentGuides resets the first two when a group next starts.
        /// </summary>
        public void Shutdown() {
            // Runs before the Release loops, so the active step is exited while it still belongs
            // to a live list.
            this.FinishCurrentGuide();
            foreach (System.Collections.Generic.List<NewbieGuide> Ngs in this.NgDic.Values) {
                foreach (LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuide Ng in Ngs) {
                    Ng.Release();
                }
            }
            foreach (WeakNewbieGuide weakNg in this.WeakNgDic.Values) {
                weakNg.Release();
            }
            // The lists are emptied only after every step in them has been released. Init must run
            // again before ActiveGuides can find any group.
            this.NgDic.Clear();
            this.WeakNgDic.Clear();
            this.activeWeakGuides.Clear();
            // Runs after activeWeakGuides is cleared, and only disables a component that already
            // exists.
            this.EnableOnGUI(false);
            if (this.CurNbList != null) {
                // CurNbList is the same List object that was stored in NgDic, so this empties that
                // list in place. Dropping it from NgDic above did not empty it.
                this.CurNbList.Clear();
            }
            this.CurNbListGid = 0;
            this.CurNbList = null;
            this.Force = false;
        }
        /// <summary>
        /// Ticks every active weak hint and then the current step. Weak hints tick even when the
        /// group is done or no group is selected. The current step ticks whether or not its StateId
        /// matches the active state, because only NextStep and NeeInterrupt apply that check.
        /// activeWeakGuides must not change during the loop, since a foreach over a HashSet throws
        /// InvalidOperationException when the set is modified.
        /// </summary>
        public void Update() {
            if (this.activeWeakGuides.Count > 0) {
                foreach (int index in this.activeWeakGuides) {
                    this.WeakNgDic[index].Update();
                }
            }
            // Once the group is done, ActiveNewbieGuide is already null after FinishWholeGuides,
            // so this return also skips the null test below.
            if (this.CurNewbieGuideDone) {
                return;
            }
            if (this.ActiveNewbieGuide != null) {
                this.ActiveNewbieGuide.Update();
            }
        }
    }
}
