/*
 * Stores the player's main and daily tasks and the data behind the server party task screen.
 * BuildServerPartyTaskHelperData reads the user's newer-task pattern and the task config into a
 * day-to-tab-to-tasks table, a day_tab name table and per-task day and tab maps.
 * RebuildIndicatorData then combines those maps with ServerPartyTaskViewDic to list, per day, the
 * tabs that hold new tasks, and refreshes the server party and main UI frames if they are open.
 * BuildServerPartyTaskHelperData must run first; otherwise no task has a day or tab, and no
 * indicator is produced.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
    using System;
    using System.Collections.Generic;
    using view;
    using config;
    using LittleEmpire2.GameLogic;
    using LittleEmpire2.GameLogic.UI;

    public class DataSysTaskList : DataSys
    {
        public Dictionary<long, TaskInfo> TaskDic = new Dictionary<long, TaskInfo>();
        public Dictionary<long, TaskInfo> DailyTaskDic = new Dictionary<long, TaskInfo>();
        /// <summary>
        /// Stacks, so the most recently pushed finished task is popped first.
        /// </summary>
        public Stack<PBViewUserTask> FinishedTasks = new Stack<PBViewUserTask>();
        public Stack<PBViewUserDailyTask> FinishedDailyTasks = new Stack<PBViewUserDailyTask>();
        public PBViewUserOpenServerAttr OpenServerAtt;
        /// <summary>
        /// Maps day, then tab, to the config rows of the tasks listed for that tab.
        /// </summary>
        public Dictionary<int, Dictionary<int, List<PBNewerTaskConf>>> ServerPartyDayToTasksDic = new Dictionary<int, Dictionary<int, List<PBNewerTaskConf>>>();
        public long NewerTaskActiveEndTime;
        public long NewerTaskGotRewardEndTime;
        /// <summary>
        /// Keyed by day_tab text such as "3_1", holding a multilanguage name id.
        /// </summary>
        public Dictionary<string, string> taskTypeToNameDic = new Dictionary<string, string>();
        public Dictionary<int, PBViewUserNewerTask> ServerPartyTaskViewDic = new Dictionary<int, PBViewUserNewerTask>();
        /// <summary>
        /// Maps each day to the distinct tabs that hold at least one task in the new state.
        /// </summary>
        public Dictionary<int, List<int>> IndicatorForDayTypeDic = new Dictionary<int, List<int>>();
        /// <summary>
        /// Maps each task gid to the day and tab of the first pattern row that lists it.
        /// </summary>
        private Dictionary<int, int> taskToDayDic = new Dictionary<int, int>();
        private Dictionary<int, int> taskToTabDic = new Dictionary<int, int>();

        public DataSysTaskList(int id) : base(id)
        {
        }

        public void Init()
        {
        }

        /// <summary>
        /// Scans DailyTaskDic linearly, skipping entries without a daily task. Returns the first
        /// match, or null when no gid matches.
        /// </summary>
        public PBViewUserDailyTask GetDailyTask(int Gid)
        {
            foreach (TaskInfo info in this.DailyTaskDic.Values)
            {
                if ((info.DailyTask != null) && (info.DailyTask.taskGid == Gid))
                {
                    return info.DailyTask;
                }
            }
            return null;
        }

        public void RebuildIndicatorData()
        {
            IndicatorForDayTypeDic.Clear();
            foreach (PBViewUserNewerTask newerTask in ServerPartyTaskViewDic.Values)
            {
                // Only tasks in the new state count, and a task whose gid has no day or tab
                // mapping is skipped.
                if (newerTask.status == (int)TaskStatus.StateNew)
                {
                    if (taskToDayDic.ContainsKey(newerTask.gid) && taskToTabDic.ContainsKey(newerTask.gid))
                    {
                        int day = taskToDayDic[newerTask.gid];
                        int type = taskToTabDic[newerTask.gid];
                        // Each tab is added once per day: gids 101 and 102, both new on day 1 tab
                        // 2, leave IndicatorForDayTypeDic[1] as [2].
                        if (IndicatorForDayTypeDic.ContainsKey(day))
                        {
                            List<int> types = IndicatorForDayTypeDic[day];
                            if (!types.Contains(type))
                            {
                                types.Add(type);
                            }
                        }
                        else
                        {
                            List<int> types = new List<int>();
                            types.Add(type);
                            IndicatorForDayTypeDic.Add(day, types);
                        }
                    }
                }
            }

            // Frames that are already open are refreshed so they show the rebuilt indicators.
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ServerPartyFrame))
            {
                ServerPartyFrame.Instance.CallWapperFunction("RefreshUI");
            }

            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MainUIFrame))
            {
                MainUIFrame.Instance.UpdateMainUIValue();
            }
        }

        public void BuildServerPartyTaskHelperData()
        {
            Dictionary<int, PBNewerTaskConf> dic = App.Game.ConfigureMgr.GetServerPartyTaskDic();
            ServerPartyDayToTasksDic.Clear();
            taskToDayDic.Clear();
            taskToTabDic.Clear();
            taskTypeToNameDic.Clear();
            DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // Pattern rows come from the user view. The maps are cleared above, so each call
            // rebuilds them from scratch.
            foreach (PBNewerTaskPatternConf patternConf in user.ViewUser.newerTaskPattern)
            {

                // Day 3 and tab 1 give the key "3_1"; a later row with the same key overwrites the
                // name.
                string daytype = patternConf.day.ToString() + "_" + patternConf.tab;
                taskTypeToNameDic[daytype] = patternConf.nameId;
                List<PBNewerTaskConf> filtedList = new List<PBNewerTaskConf>();
                foreach (int gid in patternConf.gidList)
                {
                    // Gids missing from the config dictionary are left out of the list and get no
                    // day or tab mapping.
                    if (dic.ContainsKey(gid))
                    {
                        filtedList.Add(dic[gid]);
                        // The first pattern row that lists a gid fixes its day and tab; later rows
                        // do not change them.
                        if (!taskToDayDic.ContainsKey(gid))
                        {
                            taskToDayDic.Add(gid, patternConf.day);
                        }
                        if (!taskToTabDic.ContainsKey(gid))
                        {
                            taskToTabDic.Add(gid, patternConf.tab);
                        }
                    }
                }

                // A later row with the same day and tab replaces the earlier task list.
                if (ServerPartyDayToTasksDic.ContainsKey(patternConf.day))
                {
                    Dictionary<int, List<PBNewerTaskConf>> typeToList = ServerPartyDayToTasksDic[patternConf.day];
                    typeToList[patternConf.tab] = filtedList;
                }
                else 
                {
                    Dictionary<int, List<PBNewerTaskConf>> typeToTasks = new Dictionary<int, List<PBNewerTaskConf>>();
                    typeToTasks.Add(patternConf.tab, filtedList);
                    ServerPartyDayToTasksDic.Add(patternConf.day, typeToTasks);
                }
            }
        }

        /// <summary>
        /// Builds the same day_tab key as BuildServerPartyTaskHelperData. Returns the localized
        /// name, or an empty string when that day and tab were never built.
        /// </summary>
        public string GetTaskDayTypeName(int day, int type)
        {
            string daytype = day.ToString() + "_" + type.ToString(); ;
            if (taskTypeToNameDic.ContainsKey(daytype))
            {
                return MultilanguageMgr.GetMutiText(taskTypeToNameDic[daytype]);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Empties the task collections and the server party task views, but keeps OpenServerAtt,
        /// the end times, the server party helper maps and the indicators.
        /// </summary>
        public void Clear() 
        {
            TaskDic.Clear();
            DailyTaskDic.Clear();
            FinishedTasks.Clear();
            FinishedDailyTasks.Clear();
            ServerPartyTaskViewDic.Clear();
        }
    }



    public class TaskInfo
    {
        public enum TASK_TYPE
        {
            MAIN_TASK = 1,
            DAILY_TASK = 2,
        }

        /// <summary>
        /// A finished task waits for its reward to be taken.
        /// </summary>
        public enum TASK_STATUS
        {
            TS_UNFINISH = 0,
            TS_FINISHED = 1,
            TS_REWARDED = 2,
        }

        /// <summary>
        /// -1 until set; TASK_TYPE uses 1 for main tasks and 2 for daily tasks.
        /// </summary>
        public int TaskType = -1;
        public PBViewUserTask Task;
        public PBViewUserDailyTask DailyTask;
    }
}
