/*
 * Lists main or daily tasks and turns a click on a task link into navigation to the screen that
 * link names. Active finds the infinite-list populator and calls Refresh, which filters the task
 * data system's dictionaries for the chosen tab, sorts the rows, hands them to the populator and
 * remembers the first as CurTaskInfo. Clicking a finished task sends a completion request.
 * Clicking its link builds a difficulty mask from the task config and calls DoTaskLink, which
 * opens a frame or switches game state and then usually closes this list. Clked, cleared by
 * Refresh, blocks further detail clicks once one has acted.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;
using System.Collections;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI.Utils;
using config;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.UI.LogicFrame;


namespace LittleEmpire2.GameLogic.UI
{
    class TaskListFrame : GUIFrame
    {
        /// <summary>
        /// Holds the most recently constructed instance; the constructor assigns it.
        /// </summary>
        public static TaskListFrame Instance = null;
        /// <summary>
        /// Tab shown on activation: 1 lists main tasks and 2 lists daily tasks; Refresh does
        /// nothing for any other value.
        /// </summary>
        public int Category = 1;
        /// <summary>
        /// First row of the last refreshed list, or the task last clicked; stays null when the
        /// refreshed list is empty.
        /// </summary>
        public TaskInfo CurTaskInfo;
        /// <summary>
        /// True once a click has sent a completion request or followed a link; while set, detail
        /// clicks are ignored. Refresh clears it, and so does the locked-level path in DoTaskLink.
        /// </summary>
        bool Clked;
        /// <summary>
        /// Found under root in Active; Refresh dereferences it, so Refresh must not run before the
        /// first activation.
        /// </summary>
        LittleEmpire2.Base.InfiniteList.InfiniteListPopulator listPopulator;

        public TaskListFrame(int id)
            :
            base(id)
        {
            Instance = this;
            isModal = true;
        }
        
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("TaskListCloseMsg"), HandleTaskListCloseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("TaskDetailMsg"), HandleTaskDetailMsg);
            // Each hash registered here is removed in UnRegisterHandlers with the same handler, so
            // the pair cancels out.
            mgr.RegisterHandler(SysUtil.StringToHash("TaskLinkClkMsg"), HandleTaskLinkClkMsg);
        }


        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("TaskListCloseMsg"), HandleTaskListCloseMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("TaskDetailMsg"), HandleTaskDetailMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("TaskLinkClkMsg"), HandleTaskLinkClkMsg);
        }

        /// <summary>
        /// Follows the clicked task's link. Main tasks take the difficulty from the first entry of
        /// conditionList and daily tasks take it from condition; only daily tasks pass their gid on
        /// to DoTaskLink.
        /// </summary>
        private void HandleTaskLinkClkMsg(GUIMsg msg)
        {
            // Set before navigating, so a detail click that arrives meanwhile is ignored;
            // DoTaskLink clears it again when the level is locked.
            Clked = true;
            TaskLinkClkMsg m = msg as TaskLinkClkMsg;
            if (m.Info.TaskType == (int)TaskInfo.TASK_TYPE.MAIN_TASK)
            {
                PBTaskConf taskconf = App.Game.ConfigureMgr.GetTaskConf(m.Info.Task.taskGid);
                int difficultMask = -1;//默认三个难度都可以
                if (taskconf != null && taskconf.conditionList.Count > 0)
                {
                    // Shifts one bit to the difficulty index: condition2 = 2 gives mask 4 (binary
                    // 100), selecting only that difficulty instead of the all-bits-set -1.
                    difficultMask = 1 << taskconf.conditionList[0].condition2;
                }
                DoTaskLink(taskconf.taskLink, difficultMask);
            }
            // Checked separately from the main-task branch; a task matching neither type does
            // nothing beyond setting Clked.
            if (m.Info.TaskType == (int)TaskInfo.TASK_TYPE.DAILY_TASK)
            {
                // Daily configs are looked up by the daily task's gid, not by the main task
                // record.
                PBDailyTaskConf taskconf = App.Game.ConfigureMgr.GetDailyTaskConf(m.Info.DailyTask.taskGid);
                int difficultMask = -1;
                if (taskconf != null && taskconf.condition != null)
                {
                    difficultMask = 1 << taskconf.condition.condition2;
                }
                // Only this call passes a gid, so main tasks reach the shop cases with Gid 0 and
                // get offset 0.
                DoTaskLink(taskconf.taskLink, difficultMask, m.Info.DailyTask.taskGid);
            }
        }

        /// <summary>
        /// Values above 1000 are treated as instance level ids, and smaller values are link kinds
        /// handled by the switch. difficultMask is forwarded only to the level info frame, and Gid
        /// is read only by the two shop cases.
        /// </summary>
        void DoTaskLink(int Link, int difficultMask = -1, int Gid = 0)
        {
            bool needclosetask = true;
            
            // For example, Link 1001 is looked up as a level config; if no config exists, nothing
            // is opened.
            if (Link > 1000)
            {
                InstanceLevelConfig lc = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(Link);
                if (lc != null)
                {
                    DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                    DataSysAdventure das = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
                    // The level opens only when the user's level reaches MinUserLevel and the
                    // adventure data system reports the level unlocked. Otherwise a localized
                    // toast is shown and Clked is reset so another task can be picked.
                    if (user.ViewUser.level >= lc.MinUserLevel && !das.IsLevelLocked(Link))
                    {
                        AdventureLevelInfoFrame frame = (AdventureLevelInfoFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.AdventureLevelInfoFrame);
                        // Config and DefaultDifficultMask are set on the frame before it is
                        // activated, so its Active can read them.
                        frame.Config = lc;
                        frame.DefaultDifficultMask = difficultMask;
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.AdventureLevelInfoFrame);
                    }
                    else
                    {
                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_666"), 0);
                        Clked = false;
                        needclosetask = false;
                    }
                }
                // Returning here skips the close at the end, so on every level-link path the task
                // list stays open.
                return;
            }
            switch (Link)
            {
                // Cases that break without opening anything (1, 2, 9, 11, 13, 14, 17 and default)
                // still reach the close of the task list below.
                case 1://none
                case 2://对话
                    break;
                case 3://建筑升级
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BuildingUpgradeInfoFrame);
                    break;
                case 4://建筑建造
                    // In the building state the list opens at once. From any other state the frame
                    // is first pushed onto the frame manager's restore stack, and then the state
                    // switch follows.
                    BuildingState bs = App.Game.GameStateMgr.ActiveState as BuildingState;
                    if (bs != null)
                    {
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.BuildingListFrame);
                    }
                    else
                    {
                        App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.BuildingListFrame);
                        App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal), true);
                    }
                    break;
                case 5://铜钱商店
                    // For this one task gid the shop opens at item offset 4; every other gid,
                    // including the default 0, opens at offset 0. Case 22 repeats this.
                    if (Gid == 72000070)
                    {
                        ShopFrame.Instance.ItemOffsetIndex = 4;
                    }
                    else
                    {
                        ShopFrame.Instance.ItemOffsetIndex = 0;
                    }
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.ShopFrame);
                    break;
                case 6:
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroListFrame);
                    break;
                case 7://英雄卡池
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroFrame);
                    break;
                case 8://步兵生产
                    {
                        // Takes a barracks that is free. The frame's SelectObj and the recruitment
                        // data system's CurrentId are both set to it before activation, so the
                        // frame and the data agree on the building.
                        LogicObj bks = App.Game.LogicSceneMgr.GetFreeBarracks();
                        if (bks != null)
                        {
                            SoldierRecruitmentFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.SoldierRecruitmentFrame) as SoldierRecruitmentFrame;
                            frame.SelectObj = bks;
                            DataSysSoldierRecruitment ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
                            ds.CurrentId = bks.ServerId;
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.SoldierRecruitmentFrame);
                        }
                        else
                        {
                            UICommon.ShowMessageBox("No Barrack or Barrack is busy!!!");
                        }
                    }
                    break;
                case 9:
                    break;
                case 10://精灵兵生产
                    {
                        // Same flow as case 8, but with an elf tree house.
                        LogicObj bks = App.Game.LogicSceneMgr.GetFreeElfTreeHouse();

                        if (bks != null)
                        {
                            SoldierRecruitmentFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.SoldierRecruitmentFrame) as SoldierRecruitmentFrame;
                            frame.SelectObj = bks;
                            DataSysSoldierRecruitment ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
                            ds.CurrentId = bks.ServerId;
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.SoldierRecruitmentFrame);
                        }
                        else
                        {
                            UICommon.ShowMessageBox("No ElfTreeHouse or ElfTreeHouse is busy!!!");
                        }
                    }
                    break;
                case 11:
                    break;
                case 12:
                    {
                        // The action re-checks that the active state is BuildingState before it
                        // closes the adventure map and opens the lottery frame.
                        Action act = () =>
                        {
                            BuildingState cstate = App.Game.GameStateMgr.ActiveState as BuildingState;
                            if (cstate != null)
                            {
                                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventureMapFrame, false);
                                App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroLotteryFrame);
                            }
                        };
                        // Outside the building state the action is handed to the state switch as
                        // GotoSummonCallback; when already inside it, the action runs at once.
                        if (App.Game.GameStateMgr.ActiveState.ID != GameStateID.ST_BUILDING)
                        {
                            BuildingStateParam oparam = new BuildingStateParam(EBattle3DType.eNormal);
                            oparam.GotoSummonCallback = act;
                            App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, oparam, true);
                        }
                        else
                        {
                            act();
                        }
                    }
                    break;
                case 13:
                    break;
                case 14:
                    break;
                case 15:
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroAltarFrame);
                    break;
                case 16:
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSynthesisFrame);
                    break;
                case 17:
                    break;
                case 18:
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroFrame);
                    break;
                case 19:
                    AdventureMapFrame.Show();
                    break;
                case 20:
		            App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipFrame);
                    break;
                case 21:
                    // IsEnhanceMode is set before activation so the artifact frame opens in
                    // enhance mode.
                    LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactFrame AFrame = (LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactFrame);
                    AFrame.IsEnhanceMode = true;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactFrame);
                    break;
                case 22:
                    if (Gid == 72000070)
                    {
                        ShopFrame.Instance.ItemOffsetIndex = 4;
                    }
                    else
                    {
                        ShopFrame.Instance.ItemOffsetIndex = 0;
                    }
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.ShopFrame);
                    break;
                case 23:
                    {
                        Action act = () =>
                        {
                            BuildingState cstate = App.Game.GameStateMgr.ActiveState as BuildingState;
                            if (cstate != null)
                            {
                                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventureMapFrame, false);
                                // The crusade field is pushed before the crusade frame is
                                // activated.
                                cstate.PushToCrusadeField(false);
                                App.Game.GUIFrameMgr.Active((int)GameFrameID.CrusadeFrame);
                            }
                        };
                        if (App.Game.GameStateMgr.ActiveState.ID != GameStateID.ST_BUILDING)
                        {
                            BuildingStateParam oparam = new BuildingStateParam(EBattle3DType.eNormal);
                            oparam.GotoSummonCallback = act;
                            App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, oparam, true);
                        }
                        else
                        {
                            act();
                        }
                    }
                    break;
                case (int)TaskLinkType.LINK_RECHARGE:
                    UIUtils.ShowBuyDiamondFrame();
                    break;
                case (int)TaskLinkType.LINK_WORLDBOSS:
                    // Several links share one frame: 15, world boss and hero style all open
                    // HeroAltarFrame, and 7, 18 and gremlin workshop all open BistroFrame.
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroAltarFrame);
                    break;
                case (int)TaskLinkType.LINK_MYSTERYSHOP:
                    // Clears the shop's data mask and the crusade flag before activation, so it
                    // opens as the regular mystery shop.
                    MysteryShopFrame.Instance.ClearDataMask();
                    MysteryShopFrame.Instance.IsCrusadeShop = false;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.MysteryShopFrame);
                    break;
                case (int)TaskLinkType.LINK_EQUIPMENT_COMPOSE:
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipFragmentFrame);
                    break;
                case (int)TaskLinkType.LINK_HEROSTYLE:
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroAltarFrame);
                    // The tab is switched only after the frame has been activated.
                    HeroAltarFrame.Instance.SetTab2();
                    break;
                case (int)TaskLinkType.LINK_GREMLIN_WORKSHOP:
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroFrame);
                    break;
                default:
                    break;

            }
            // Reached only through the switch paths, none of which clear needclosetask.
            if (needclosetask)
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.TaskListFrame, true);
            }
        }

        /// <summary>
        /// The populator lookup must come before Refresh, which uses it; the Category field selects
        /// the tab.
        /// </summary>
        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetTitle", null);
            listPopulator = root.GetComponentInChildren<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>();
            Refresh(Category);
        }

        /// <summary>
        /// Orders by config type, higher type first: with types 3 and 1, the left 3 returns -1 and
        /// sorts ahead. Equal types compare as 0.
        /// </summary>
        int TaskTypeComparator(TaskInfo lts, TaskInfo rts)
        {
            int result;

            PBTaskConf ltconf = App.Game.ConfigureMgr.GetTaskConf(lts.Task.taskGid);
            PBTaskConf rtconf = App.Game.ConfigureMgr.GetTaskConf(rts.Task.taskGid);        

            if (ltconf.type == rtconf.type)
            {
                result = 0;
            }
            else
            {
                result = (ltconf.type < rtconf.type) ? 1 : -1;
            }
            return result;
        }

        /// <summary>
        /// Sorts higher status first, then later completeTime first, then lower config type first.
        /// Example: with equal status and time and types 1 and 2, the left type 1 is not greater,
        /// so the result is -1 and it comes first.
        /// </summary>
        int TaskComparator(TaskInfo lts, TaskInfo rts)
        {
            int result;

            PBTaskConf ltconf = App.Game.ConfigureMgr.GetTaskConf(lts.Task.taskGid);
            PBTaskConf rtconf = App.Game.ConfigureMgr.GetTaskConf(rts.Task.taskGid);

            if (lts.Task.status == rts.Task.status && lts.Task.completeTime == rts.Task.completeTime
                && ltconf.type == rtconf.type)
            {
                result = 0;
            }
            else
            {
                result = (lts.Task.status < rts.Task.status || (lts.Task.status == rts.Task.status && lts.Task.completeTime < rts.Task.completeTime)
                    || (lts.Task.status == rts.Task.status && lts.Task.completeTime == rts.Task.completeTime && ltconf.type > rtconf.type)) ? 1 : -1;
            }
            return result;
        }

        /// <summary>
        /// Puts the higher daily status first; equal statuses compare as 0.
        /// </summary>
        int DailyTaskComparator(TaskInfo lts, TaskInfo rts)
        {
            int result;

            if (lts.DailyTask.status == rts.DailyTask.status)
            {
                result = 0;
            }
            else
            {
                result = (lts.DailyTask.status < rts.DailyTask.status) ? 1 : -1;
            }
            return result;
        }

        /// <summary>
        /// The parameter hides the Category field; Active passes the field, but other callers may
        /// pass any tab.
        /// </summary>
        public void Refresh(int Category)
        {
            // Clearing Clked re-enables detail clicks once the list is rebuilt.
            Clked = false;
            if (Category == 1)
            {
                CurTaskInfo = null;
                // The wrapper's list is cleared before the populator is re-initialized with fresh
                // rows.
                CallWapperFunction("TaskListClear", null);
                DataSysTaskList ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;

                List<TaskInfo> slist = new List<TaskInfo>();
                foreach (var t in ds.TaskDic.Values)
                {
                    if (t.TaskType == (int)TaskInfo.TASK_TYPE.MAIN_TASK)
                    {
                        slist.Add(t);
                    }
                }

                // List.Sort is not stable, so tasks that compare equal may change places between
                // refreshes.
                slist.Sort(TaskComparator);

                ArrayList tmpList = new ArrayList();
                foreach (var t in slist)
                {
                    // slist already holds only main tasks, so every entry is added and CurTaskInfo
                    // becomes the first sorted task, or stays null if there are none.
                    if (t.TaskType == (int)TaskInfo.TASK_TYPE.MAIN_TASK)
                    {
                        if (CurTaskInfo == null)
                        {
                            CurTaskInfo = t;
                        }
                        tmpList.Add(t);
                    }   
                }
                listPopulator.InitTableView(tmpList);
            }
            if (Category == 2)
            {
                CurTaskInfo = null;
                CallWapperFunction("TaskListClear", null);
                DataSysTaskList ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;

                List<TaskInfo> slist = new List<TaskInfo>();
                foreach (var t in ds.DailyTaskDic.Values)
                {
                    if (t.TaskType == (int)TaskInfo.TASK_TYPE.DAILY_TASK && t.DailyTask.status != (int)TaskInfo.TASK_STATUS.TS_REWARDED) // 每日任务显示除领取完状态显示显示
                    {
                        slist.Add(t);
                    }
                }

                // Same unstable sort as the main tab, here by daily status alone.
                slist.Sort(DailyTaskComparator);

                ArrayList tmpList = new ArrayList();
                foreach (var t in slist)
                {
                    // Every entry passes, since slist was filtered to daily tasks, so the first
                    // sorted row becomes CurTaskInfo.
                    if (t.TaskType == (int)TaskInfo.TASK_TYPE.DAILY_TASK)
                    {
                        if (CurTaskInfo == null)
                        {
                            CurTaskInfo = t;
                        }
                        tmpList.Add(t);
                    }
                }
                listPopulator.InitTableView(tmpList);
            }
        }


        void HandleTaskListCloseMsg(GUIMsg msg)
        {
            // Closes this frame and plays the bubble sound.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.TaskListFrame);
            App.SoundMgr.Play(AudioResources.bubble);
        }


        void HandleTaskDetailMsg(GUIMsg msg)
        {
            // Ignored once a click has already sent a completion request or followed a link, until
            // Refresh clears Clked.
            if (Clked)
            {
                return;
            }
            TaskDetailMsg m = msg as TaskDetailMsg;
            // Any accepted click updates CurTaskInfo, even when the task is not finished and
            // nothing is sent.
            CurTaskInfo = m.Info;
            if (CurTaskInfo.TaskType == (int)TaskInfo.TASK_TYPE.MAIN_TASK && CurTaskInfo.Task.status == (int)TaskInfo.TASK_STATUS.TS_FINISHED)
            {
                // Main tasks are completed by taskId; daily tasks below are completed by taskGid.
                HttpMsgSender.Http_Building_Sender.CompleteTaskRequest(CurTaskInfo.Task.taskId);
                Clked = true;
            }
            if (CurTaskInfo.TaskType == (int)TaskInfo.TASK_TYPE.DAILY_TASK && CurTaskInfo.DailyTask.status == (int)TaskInfo.TASK_STATUS.TS_FINISHED)
            {
                // TaskCompleteFrame is given the gid before the daily completion request is sent.
                TaskCompleteFrame.Instance.TaskId = CurTaskInfo.DailyTask.taskGid;
                HttpMsgSender.Http_Building_Sender.CompleteDailyTaskRequest(CurTaskInfo.DailyTask.taskGid);
                Clked = true;
            }
        }

    }
}
