/*
 * Runs the seven-day server party task panel. InitUI starts a one-second timer for the two
 * countdowns, builds one day item per day key in DataSysTaskList and selects the current server
 * day. Choosing a day or a type toggle rebuilds the task list for the pair (currentDay,
 * currentType), looked up in ServerPartyDayToTasksDic. Day and type indicators come from
 * IndicatorForDayTypeDic, and Awake copies all UI references from an XData component.
 */
using System.Collections.Generic;
using config;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using UnityEngine;
using view;

public class ServerPartyFrameWrapper : MonoBehaviour
{
	public const int MaxServerPartyDays = 7;

	public GameObject DayItem;

	public GameObject TaskItem;

	public UIGrid DayItemGrid;

	public UIGrid TaskItemGrid;

	public UIToggle[] ToggleTasks;

	public GameObject[] Indicators;

	public UILabel[] TaskTypeNames;

	public UILabel[] TaskTypeNamesBack;

	public UILabel ActivityEndTime;

	public UILabel RewardEndTime;

	/// <summary>
	/// Type keys start at 1, and toggle index i selects type i + 1.
	/// </summary>
	private int currentType = 1;

	/// <summary>
	/// Starts at 0, so the first ChooseDay call with any day from 1 upward passes the same-day
	/// guard.
	/// </summary>
	private int currentDay;

	private PBViewUserOpenServerAttr serverAtt;

	private void Start()
	{
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		serverAtt = dataSysUser.ViewUser.userServerAttr;
	}

	private void OnDisable()
	{
		CancelInvoke("RefreshLeftTime");
	}

	private void RefreshLeftTime()
	{
		if (serverAtt != null)
		{
			DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
			long now = SysUtil.currentTimeMillis();
			// End times are stored in seconds and scaled by 1000 to compare with the millisecond
			// clock. Once the reward end has passed, the label is cleared and the frame closes
			// itself.
			if (dataSysTaskList.NewerTaskActiveEndTime * 1000L < now)
			{
				ActivityEndTime.text = MultilanguageMgr.GetMutiText("text_2001");
			}
			else
			{
				ActivityEndTime.text = TimeUtil.GetUniformLeftTimeStringByLocalEndTimeSince1970(dataSysTaskList.NewerTaskActiveEndTime * 1000L);
			}
			if (dataSysTaskList.NewerTaskGotRewardEndTime * 1000L < now)
			{
				RewardEndTime.text = string.Empty;
				App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ServerPartyFrame, false);
			}
			else
			{
				RewardEndTime.text = TimeUtil.GetUniformLeftTimeStringByLocalEndTimeSince1970(dataSysTaskList.NewerTaskGotRewardEndTime * 1000L);
			}
		}
		else
		{
			ActivityEndTime.text = string.Empty;
			RewardEndTime.text = string.Empty;
		}
	}

	private void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ServerPartyFrame, false);
	}

	private void InitUI()
	{
		// The first refresh comes after 0.02 s, then one every second until OnDisable cancels it.
		InvokeRepeating("RefreshLeftTime", 0.02f, 1f);
		DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
		foreach (int key in dataSysTaskList.ServerPartyDayToTasksDic.Keys)
		{
			GameObject obj = Object.Instantiate(DayItem);
			obj.SetActive(true);
			obj.transform.parent = DayItemGrid.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<ServerPartyDayItem>().RefreshUI(key);
		}
		DayItemGrid.GetComponent<UIGrid>().repositionNow = true;
		int day = 1;
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		if (dataSysUser.ViewUser.userServerAttr != null)
		{
			// The day is the open day plus one, capped at seven: openDay 0 gives day 1, and
			// openDay 9 gives day 7.
			day = Mathf.Min(dataSysUser.ViewUser.userServerAttr.openDay + 1, MaxServerPartyDays);
		}
		ChooseDay(day);
	}

	private void RefreshUI()
	{
		RefreshTable();
		RefreshDayIndicators();
	}

	private void SetSmallTitleName()
	{
		DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
		Dictionary<int, List<PBNewerTaskConf>> tasksByType = dataSysTaskList.ServerPartyDayToTasksDic[currentDay];
		int slot = 0;
		// Each type key of the day fills the next label and indicator slot in dictionary order, so
		// the arrays need at least as many slots as the day has types.
		foreach (int key in tasksByType.Keys)
		{
			TaskTypeNames[slot].text = dataSysTaskList.GetTaskDayTypeName(currentDay, key);
			TaskTypeNamesBack[slot].text = dataSysTaskList.GetTaskDayTypeName(currentDay, key);
			Indicators[slot].SetActive(false);
			if (dataSysTaskList.IndicatorForDayTypeDic.ContainsKey(currentDay) && dataSysTaskList.IndicatorForDayTypeDic[currentDay].Contains(key))
			{
				Indicators[slot].SetActive(true);
			}
			slot++;
		}
	}

	private void RefreshTable()
	{
		SetSmallTitleName();
		// Old items are deactivated before destruction because Unity destroys objects only at the
		// end of the frame.
		Radical.DeactivateChildren(TaskItemGrid.transform);
		NGUITools.DestroyChildren(TaskItemGrid.transform);
		DataSysTaskList dataTasks = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
		Dictionary<int, List<PBNewerTaskConf>> tasksByType = dataTasks.ServerPartyDayToTasksDic[currentDay];
		if (tasksByType.ContainsKey(currentType))
		{
			List<PBNewerTaskConf> tasks = tasksByType[currentType];
			if (tasks != null)
			{
				// Sort keys: a task without a view entry gets 0, a finished task gets -1, and any
				// other task gets its status value; ties fall back to gid.
				tasks.Sort(new CompareChain<PBNewerTaskConf>(false).Add((PBNewerTaskConf item) => dataTasks.ServerPartyTaskViewDic.ContainsKey(item.gid) ? ((dataTasks.ServerPartyTaskViewDic[item.gid].status != (int)TaskStatus.StateFinish) ? dataTasks.ServerPartyTaskViewDic[item.gid].status : (-1)) : 0, false).Add((PBNewerTaskConf item) => item.gid, false));
			}
			foreach (PBNewerTaskConf item in tasks)
			{
				GameObject obj = Object.Instantiate(TaskItem);
				obj.SetActive(true);
				obj.transform.parent = TaskItemGrid.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				obj.GetComponent<ServerPartyTaskItem>().RefreshUI(item);
			}
			UIGrid grid = TaskItemGrid.GetComponent<UIGrid>();
			grid.ForceReposition();
			// Resets the scroll view to its start: the panel goes back to zero, any SpringPanel
			// still moving it is stopped and removed, and the clip offset is cleared.
			grid.transform.parent.localPosition = Vector3.zero;
			SpringPanel springPanel = grid.transform.parent.GetComponent<SpringPanel>();
			if (null != springPanel)
			{
				springPanel.enabled = false;
				Object.Destroy(springPanel);
			}
			grid.transform.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		}
		else
		{
			Debug.LogError("no task in day:" + currentDay + "  type:" + currentType);
		}
	}

	public void ToggleSwitchNotice()
	{
		RefershBoxColliders();
		// All colliders are re-enabled first, then a checked toggle loses its collider so it can't
		// be clicked again. Each checked toggle sets currentType and rebuilds the table, so the
		// last checked one wins.
		for (int i = 0; i < ToggleTasks.Length; i++)
		{
			UIToggle toggle = ToggleTasks[i];
			if (toggle.value)
			{
				toggle.GetComponent<BoxCollider>().enabled = false;
				currentType = i + 1;
				RefreshTable();
			}
		}
	}

	public void RefershBoxColliders()
	{
		for (int i = 0; i < ToggleTasks.Length; i++)
		{
			ToggleTasks[i].GetComponent<BoxCollider>().enabled = true;
		}
	}

	private void ChooseDay(int day)
	{
		// Logs and returns for the day already shown, leaving the table as it is.
		if (currentDay == day)
		{
			Logger.Log("choose the same day twice.");
			return;
		}
		currentDay = day;
		RefreshUI();
		// Inactive day items are included, so every item updates its selection mask.
		ServerPartyDayItem[] dayItems = DayItemGrid.GetComponentsInChildren<ServerPartyDayItem>(true);
		foreach (ServerPartyDayItem dayItem in dayItems)
		{
			dayItem.SetSelectedMask(day);
		}
	}

	private void ChooseTask(int gid)
	{
		// Passes gid to every task item, inactive ones included, so each can set its selection
		// mask.
		ServerPartyTaskItem[] taskItems = TaskItemGrid.GetComponentsInChildren<ServerPartyTaskItem>(true);
		foreach (ServerPartyTaskItem taskItem in taskItems)
		{
			taskItem.SetSelectedMask(gid);
		}
	}

	private void RefreshDayIndicators()
	{
		DataSysTaskList data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
		ServerPartyDayItem[] dayItems = DayItemGrid.GetComponentsInChildren<ServerPartyDayItem>(true);
		foreach (ServerPartyDayItem dayItem in dayItems)
		{
			dayItem.RefreshIndicator(data.IndicatorForDayTypeDic);
		}
	}

	protected void Awake()
	{
		XDataServerPartyFrameWrapper data = GetComponent<XDataServerPartyFrameWrapper>();
		if (!(data != null))
		{
			return;
		}
		base.enabled = data.enabled;
		DayItem = data.DayItem;
		TaskItem = data.TaskItem;
		DayItemGrid = data.DayItemGrid;
		TaskItemGrid = data.TaskItemGrid;
		ToggleTasks = data.ToggleTasks;
		Indicators = data.Indicators;
		TaskTypeNames = data.TaskTypeNames;
		TaskTypeNamesBack = data.TaskTypeNamesBack;
		ActivityEndTime = data.ActivityEndTime;
		RewardEndTime = data.RewardEndTime;
	}
}
