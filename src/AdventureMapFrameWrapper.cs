/*
 * Drives the adventure map screen: it follows the player's chapter and play mode, moves the level
 * map between chapters, and refreshes the header, progress bars and indicator badges from the
 * user, adventure and task data systems. Awake registers the instance, prepares the LevelMap and
 * subscribes to its start event, and that start event makes the first navigation to
 * CurrentChapterIndex. InitMode and InitToChapter set the mode and chapter from outside. Every
 * navigation ends in RefreshChapterUI, which also runs on each user data change while the
 * component is enabled. RefreshChapterUI computes lastNavigatableChapterIndex, and OnNextChapter
 * relies on that value.
 */
using LittleEmpire2;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using rpc;
using System;
using System.Linq;
using UnityEngine;
using view;

public class AdventureMapFrameWrapper : MonoBehaviour
{
	public XDataAdventureMapFrameWrapper BaseType;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy only while it still points to this instance, so
	/// destroying an older frame does not clear a newer one.
	/// </summary>
	public static AdventureMapFrameWrapper ActiveInstance;
	public AdventureMode Mode { get; private set; }
	public int CurrentChapterIndex { get; private set; }
	public AdventureMapFrameWrapper()
	{
		this.Mode = AdventureMode.Normal;
	}
	private LevelMap levelMap;
	/// <summary>
	/// Full widths of the XP and stamina bars as authored. RefreshChapterUI overwrites the widgets'
	/// width on each refresh, so it scales from these saved values and not from the current width.
	/// </summary>
	private int EXProgressFullLength;
	private int StaminaProgressFullLength;
	private void Start()
	{
		Logger.LogCyan("Chapter count: " + App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount());
		// These must be read before any refresh shrinks the bars, or later refreshes would scale
		// from a reduced width.
		this.EXProgressFullLength = this.BaseType.ExProgress.width;
		this.StaminaProgressFullLength = this.BaseType.StaminaProgress.width;
		var adventureDataSys = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
		// Chapter rewards waiting in the adventure data system are taken here, and the reward
		// panel opens only when at least one is present.
		var instanceRewards = adventureDataSys.PopInstanceRewardsAndClear();
		if (instanceRewards.Count > 0)
		{
			Logger.LogYellow("Got chapter rewards, count: " + instanceRewards.Count);
			AdventurechapterRewardFrame.ShowPanel(instanceRewards);
		}
		else
		{
			Logger.LogYellow("Start without chapter rewards.");
		}
	}
	private void OnDrag(GameObject gameObject, Vector2 delta)
	{
		levelMap.OnDrag(delta);
	}
	private void Awake()
	{
		AdventureMapFrameWrapper.ActiveInstance = this;
		this.BaseType = base.GetComponent<XDataAdventureMapFrameWrapper>();
		if (this.BaseType != null)
		{
			base.enabled = this.BaseType.enabled;
			// The navigation level passed here is whatever navigateLevelID holds at this point.
			// InitNavigateLevel repeats this setup with the ID it is given.
			this.levelMap = this.BaseType.LevelMapObj.EnsureComponent<LevelMap>();
			this.levelMap.SetNagivationLevel(this.navigateLevelID);
			// The first navigation runs when the map raises StartEvent, not here, and OnDestroy
			// removes this handler.
			this.levelMap.StartEvent += OnLevelMapStart;
		}
	}
	private void OnEnable()
	{
		// The user data system is fetched once and kept. The subscription is paired with
		// OnDisable, so a disabled frame stops refreshing.
		if (userData == null)
		{
			userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		}
		userData.Change += OnDataChange;
	}
	private void OnDisable()
	{
		if (userData != null)
		{
			userData.Change -= OnDataChange;
		}
	}
	private void OnDataChange(DataSysUser userData)
	{
		if (base.gameObject != null)
		{
			RefreshChapterUI();
		}
	}
	private void OnDestroy()
	{
		if (levelMap)
		{
			levelMap.StartEvent -= OnLevelMapStart;
		}
		if (ActiveInstance == this)
		{
			ActiveInstance = null;
		}
	}
	private void OnLevelMapStart(LevelMap levelMap)
	{
		// Applies the chapter that InitToChapter may have stored before the map was ready, with no
		// animation.
		NavigateToChapter(CurrentChapterIndex, false);
	}
	public void OnClose()
	{
		FadingFrame.Instance.Show(delegate
		{
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventureMapFrame, false);
		});
	}
	private bool CanNavigateToChapter(int index)
	{
		// The index must be below the configured chapter count, and the level map must also accept
		// it.
		return index < App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount() && levelMap.CanNavigateToChapter(index);
	}
	private void RefreshChapterUI()
	{
		InstanceConfig instanceConfigByIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(CurrentChapterIndex);
		this.BaseType.ChapterTitleLabel.text = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceName(instanceConfigByIndex.ID);
		bool isNormalMode = Mode == AdventureMode.Normal;
		this.BaseType.ChestGroup.SetActive(isNormalMode);
		this.BaseType.ModeLabel.text = MultilanguageMgr.GetMutiText(isNormalMode ? "text_1066" : "text_1065");
		DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		// The stored level is zero-based, so level 0 is shown as 1.
		this.BaseType.LevelLabel.text = MultilanguageMgr.GetMutiText("extra_level") + (dataSysUser.ViewUser.level + 1);
		int xp = dataSysUser.ViewUser.xp;
		int levelXp;
		// XP for the current level is the gap between this level's threshold and the previous one.
		// For example, thresholds of 300 at level 2 and 500 at level 3 give 200 at level 3. At
		// level 0 the whole threshold is used.
		if (dataSysUser.ViewUser.level == 0)
		{
			levelXp = App.Game.ConfigureMgr.GetUserLevelConf(dataSysUser.ViewUser.level).xp;
		}
		else
		{
			levelXp = App.Game.ConfigureMgr.GetUserLevelConf(dataSysUser.ViewUser.level).xp - App.Game.ConfigureMgr.GetUserLevelConf(dataSysUser.ViewUser.level - 1).xp;
		}
		this.BaseType.ExLabel.text = xp.ToString() + "/" + levelXp;
		// With a full width of 400, xp 50 and levelXp 200, the width is 400*50/200 = 100. A zero
		// requirement shows a full bar, which also avoids dividing by zero.
		this.BaseType.ExProgress.width = ((levelXp == 0) ? EXProgressFullLength : (EXProgressFullLength * xp / levelXp));
		this.BaseType.ExProgress.gameObject.SetActive(xp > 0 || levelXp == 0);
		int stamina = dataSysUser.ViewUser.stamina;
		int maxStamina = App.Game.ConfigureMgr.GetUserLevelConf(dataSysUser.ViewUser.level).stamina;
		this.BaseType.StanimaLabel.text = stamina.ToString() + "/" + maxStamina;
		// Stamina can exceed the maximum, so the width is clamped. For example, 150 of 100 with a
		// full width of 200 gives 300, which is cut to 200.
		this.BaseType.StaminaProgress.width = ((maxStamina == 0) ? StaminaProgressFullLength : Mathf.Min(StaminaProgressFullLength * stamina / maxStamina, StaminaProgressFullLength));
		this.BaseType.StaminaProgress.gameObject.SetActive(stamina > 0 || maxStamina == 0);
		this.BaseType.PrevChapterBtn.isEnabled = CanNavigateToChapter(CurrentChapterIndex - 1);
		DataSysAdventure dataSysAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
		int instanceID = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(dataSysAdventure.LastLevelID).InstanceID;
		int instanceIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceIndex(instanceID);
		int instanceCount = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount();
		// This is the chapter after the one holding the last played level, capped at the final
		// chapter. With that chapter at index 2 and 5 chapters it is 3. At index 4 it stays 4.
		this.lastNavigatableChapterIndex = Mathf.Min(instanceIndex + 1, instanceCount - 1);
		// The button is enabled for any chapter before the last one, even beyond the unlocked
		// limit. OnNextChapter then shows a toast instead of moving.
		this.BaseType.NextChapterBtn.isEnabled = (CurrentChapterIndex < instanceCount - 1);
		this.BaseType.EliteBattleIndicator.SetActive(false);
		this.BaseType.BagIndicator.SetActive(MainUIFrame.haveNewItemInBag);
		this.BaseType.HeroFormationIndicator.SetActive(GameLogicUtil.HaveHeroIndicatorOn());
		RefreshTaskIndicator();
		RefreshDailyTaskIndicator();
	}
	public void InitMode(AdventureMode mode)
	{
		this.Mode = mode;
	}
	private int navigateLevelID;
	public void InitNavigateLevel(int levelID)
	{
		this.navigateLevelID = levelID;
		this.levelMap = this.BaseType.LevelMapObj.EnsureComponent<LevelMap>();
		this.levelMap.SetNagivationLevel(this.navigateLevelID);
		// The adventure UI is shown only when no specific level is targeted, that is when levelID
		// is 0 or below.
		this.BaseType.AdventureUI.SetActive(levelID <= 0);
	}
	public void InitToChapter(int chapterIndex)
	{
		Logger.LogYellow("Init to Chapter #" + chapterIndex + ", Mode: " + Mode);
		CurrentChapterIndex = chapterIndex;
		// Normal mode goes through NavigateToChapter, which also updates the chest board. Other
		// modes switch the map directly, and the chest group is hidden outside normal mode anyway.
		if (Mode == AdventureMode.Normal)
		{
			NavigateToChapter(chapterIndex, false);
		}
		else
		{
			levelMap.SwitchModeAndNavigateToChapter(Mode, CurrentChapterIndex, false);
			RefreshChapterUI();
		}
	}
	public void NavigateToChapter(int chapterIndex, bool hasAnimate)
	{
		// CurrentChapterIndex and the chest board change only when the map accepts the move, but
		// the UI is refreshed either way. AdventureChestInfoBoard.ActiveInstance must be present
		// at this point.
		if (levelMap.NavigateToChapter(chapterIndex, hasAnimate))
		{
			Logger.LogCyan("Navigated to chapter: " + chapterIndex);
			CurrentChapterIndex = chapterIndex;
			var instanceConfigByIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(CurrentChapterIndex);
			AdventureChestInfoBoard.ActiveInstance.SetInstanceID(instanceConfigByIndex.ID);
		}
		else
		{
			Logger.LogWarning("Cannot navigate to chapter: " + chapterIndex);
		}
		RefreshChapterUI();
	}
	// Event handlers.
	public void OnPreviousChapter()
	{
		Logger.LogYellow("OnPreviousChapter invoked.");
		var targetChapterIndex = CurrentChapterIndex - 1;
		if (CanNavigateToChapter(targetChapterIndex))
		{
			NavigateToChapter(targetChapterIndex, true);
		}
	}
	private int lastNavigatableChapterIndex;
	public void OnNextChapter()
	{
		var adventureDataSys = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
		var instanceID = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(adventureDataSys.LastLevelID).InstanceID;
		Logger.LogYellow("OnNextChapter invoked, current index: " + CurrentChapterIndex + ", last navigatable index: " + lastNavigatableChapterIndex);
		var targetChapterIndex = CurrentChapterIndex + 1;
		// The limit comes from the last RefreshChapterUI. Going past it shows a toast naming the
		// chapter of the last played level.
		if (targetChapterIndex > lastNavigatableChapterIndex)
		{
			UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1922"), App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceName(instanceID)), 0f);
		}
		else if (CanNavigateToChapter(targetChapterIndex))
		{
			NavigateToChapter(targetChapterIndex, true);
		}
	}
	private DataSysUser userData;
	public void OnSwitchMode()
	{
		// When the active newbie guide points at the switch-mode button, pressing it advances the
		// guide, even if the level check below then refuses the switch.
		if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "RightBottom/MenuButtons/SwitchModeButton")
		{
			App.Game.NewbieGuideMgr.NextStep();
		}
		var userDataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		if (userDataSys.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.eliteInstanceOpenLevel)
		{
			// The required level is shown as openLevel + 1 to match the one-based level display.
			UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1018"), App.Game.ConfigureMgr.Cfg.globalConf.eliteInstanceOpenLevel + 1), 0f);
			return;
		}
		Mode = (Mode == AdventureMode.Normal) ? AdventureMode.Elite : AdventureMode.Normal;
		Logger.LogYellow("OnSwitchMode invoked, switch to: " + Mode);
		var dataSysAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
		// Each mode resumes at the chapter of its own last played level, capped at the final
		// chapter index.
		int levelID = (Mode == AdventureMode.Elite) ? dataSysAdventure.LastEliteLevelID : dataSysAdventure.LastLevelID;
		var instanceConfigMgr = App.Game.ConfigureMgr.InstanceConfMgr;
		var targetChapterIndex = Mathf.Min(instanceConfigMgr.GetInstanceIndex(instanceConfigMgr.GetInstanceLevelConfig(levelID).InstanceID), App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceCount() - 1);
		CurrentChapterIndex = targetChapterIndex;
		levelMap.SwitchModeAndNavigateToChapter(Mode, CurrentChapterIndex, true);
		RefreshChapterUI();
	}
	public void OnHeroListBtn()
	{
		App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroListFrame);
	}
	public void OnBackpackBtn()
	{
		MainUIFrame.haveNewItemInBag = false;
		// The flag is cleared first, so the change event that follows refreshes the bag indicator
		// as off through OnDataChange.
		App.Game.DataSysMgr.DataSysUser.TriggerChangeEvent();
		App.Game.GUIFrameMgr.Active((int)GameFrameID.BagFrame);
	}
	public void OnTaskBtn()
	{
		// The category is set before activation so the task list opens on it.
		TaskListFrame.Instance.Category = 1;
		App.Game.GUIFrameMgr.Active((int)GameFrameID.TaskListFrame);
	}
	public void OnDailyTaskBtn()
	{
		var userDataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		int conditionLevel = App.Game.ConfigureMgr.Cfg.globalConf.dailyTaskOpenLevel;
		if (userDataSys.ViewUser.level >= conditionLevel)
		{
			TaskListFrame.Instance.Category = 2;
			App.Game.GUIFrameMgr.Active((int)GameFrameID.TaskListFrame);
		}
		else
		{
			string message = MultilanguageMgr.GetMutiText("text_724");
			// The placeholder is replaced directly, with the open level shown one-based.
			message = message.Replace("{0}", (conditionLevel + 1).ToString());
			UICommon.ShowToast(message, 0f);
		}
	}
	public void RefreshTaskIndicator()
	{
		// Reset to off, then turned on if any main task in the dictionary has finished status.
		BaseType.NewTaskIndicator.SetActive(false);
		DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
		foreach (TaskInfo task in dataSysTaskList.TaskDic.Values)
		{
			if (task.TaskType == (int)TaskInfo.TASK_TYPE.MAIN_TASK && task.Task.status == (int)TaskInfo.TASK_STATUS.TS_FINISHED)
			{
				BaseType.NewTaskIndicator.SetActive(true);
			}
		}
	}
	public void RefreshDailyTaskIndicator()
	{
		// This widget may be absent. The search stops at the first finished daily task.
		if (BaseType.NewDailyTaskIndicator != null)
		{
			BaseType.NewDailyTaskIndicator.SetActive(false);
			DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
			foreach (TaskInfo task in dataSysTaskList.DailyTaskDic.Values)
			{
				if (task.TaskType == (int)TaskInfo.TASK_TYPE.DAILY_TASK && task.DailyTask.status == (int)TaskInfo.TASK_STATUS.TS_FINISHED)
				{
					this.BaseType.NewDailyTaskIndicator.SetActive(true);
					break;
				}
			}
		}
	}
}
