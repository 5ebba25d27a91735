/*
 * Fills one task row in a task list, showing a quest (TaskType 1) or a daily task (TaskType 2)
 * with its name, description, icon, progress, link button, completion state and up to seven reward
 * slots. Awake first copies widget references from an XDataTaskItem on the same GameObject when
 * one is present. InitTaskItemID then reads the task's config, fills the row and calls
 * UpdateOtherRewards, which hides every reward slot and shows only the non-zero ones. SetIconType
 * picks the atlas and sprite for any GlobalType, and OnClick posts the stored Info to the GUI
 * message manager.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using config;
using userconfigs;

public class TaskItem : MonoBehaviour
{
	/// <summary>
	/// Set by InitTaskItemID and sent unchanged by OnClick, so a click before initialisation sends
	/// whatever value the field already holds.
	/// </summary>
	public TaskInfo Info;
	public GameObject nameLabel;
	public UILabel Desc;
	public UISprite Icon;
	public ItemBackground MainItemBackground;
	public ItemFrame MainItemFrame;
	public GameObject BtnLink;
	/// <summary>
	/// Entries 0 to 4 serve reward slots 3 to 7; a slot that shows a reward indexes its entry
	/// directly, so each of those entries must exist.
	/// </summary>
	public ItemFrame[] ItemFrames;
	public ItemBackground[] ItemBackgrounds;
	public UILabel Progress;
	public UISprite RewardIcon1;
	public UILabel Reward1;
	public UISprite RewardIcon2;
	public UILabel Reward2;
	public UISprite Back3;
	public UISprite RewardIcon3;
	public UILabel Reward3;
	/// <summary>
	/// Each IconSoulN overlay is hidden by SetIconType and shown again only when the reward is a
	/// hero soul.
	/// </summary>
	public UISprite IconSoul3;
	public UISprite Back4;
	public UISprite RewardIcon4;
	public UILabel Reward4;
	public UISprite IconSoul4;
	public UISprite Back5;
	public UISprite RewardIcon5;
	public UILabel Reward5;
	public UISprite IconSoul5;
	public UISprite Back6;
	public UISprite RewardIcon6;
	public UILabel Reward6;
	public UISprite IconSoul6;
	public UISprite Back7;
	public UISprite RewardIcon7;
	public UILabel Reward7;
	public UISprite IconSoul7;
	public GameObject Complete;
	public GameObject LinkEffect;
	public UISprite Back;
	/// <summary>
	/// SetIconType assigns one of these four atlases to a sprite according to the item category it
	/// resolves.
	/// </summary>
	public UIAtlas ArtifactAtlas;
	public UIAtlas EquipAtlas;
	public UIAtlas CommonAtlas;
	public UIAtlas HeadAtlas;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Casts the untyped payload and fills the row; anything other than a TaskInfo makes the cast
	/// throw InvalidCastException.
	/// </summary>
	private void InitiateByData(object data)
	{
		TaskInfo taskConf = (TaskInfo)data;
		InitTaskItemID(taskConf);
	}

	/// <summary>
	/// Adjusts BtnLink for a few daily-task gids from the user's state. It runs after the generic
	/// taskLink check, so its choice overrides that check for these gids.
	/// </summary>
	private void ProcessSpecTask(config.PBDailyTaskConf conf)
	{

		//VIP粮草特权
		if (conf.gid == 72000039)
		{
			
			// The button is hidden while monthCardDays is above zero and shown when it is zero or
			// below.
			DataSysUser dsu = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			if (dsu.ViewUser.monthCardDays > 0)
			{
				BtnLink.SetActive(false);
			}
			else {
				BtnLink.SetActive(true);
			}
		}

		//vip
		if (conf.gid >= 72000040 && conf.gid <= 72000053 || conf.gid == 72000055)
		{
			// Reached for gids 72000040 to 72000053 inclusive, or for 72000055, because && binds
			// tighter than || in the condition. For these gids the button shows only at vipLevel
			// 0.
			DataSysUser dsu = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			if (dsu.ViewUser.vip.vipLevel == 0)
			{
				BtnLink.SetActive(true);
			}
			else {
				BtnLink.SetActive(false);
			}
		}

	}


	/// <summary>
	/// Fills every widget for the given task. Each branch reads its config by taskGid, sets texts
	/// and icon, decides link and progress visibility, fills rewards, and then applies the status
	/// look. Later steps may overwrite what earlier ones set, so the order of the blocks decides
	/// what the player sees.
	/// </summary>
	private void InitTaskItemID(TaskInfo In)
	{
		// Stored first because UpdateOtherRewards and OnClick rely on it.
		Info = In;
		//主线支线

		if (Info.TaskType == 1)
		{

			// Quest path: the config comes from GetTaskConf, and progress comes from the first
			// finishDatas entry against the first condition.
			config.PBTaskConf CurConf = App.Game.ConfigureMgr.GetTaskConf(In.Task.taskGid);
			UILabel NameLabelText = nameLabel.GetComponent<UILabel>();
			NameLabelText.text = MultilanguageMgr.GetMutiText(CurConf.nameId);
			Desc.text = MultilanguageMgr.GetMutiText(CurConf.targetDescId);

			// The icon field holds "type,level" as two integers, for example "5,2" gives type 5
			// and level 2. A part that is not numeric throws FormatException, and a value with no
			// comma throws IndexOutOfRangeException.
			string[] icons = CurConf.icon.Split(',');
			int iconType = int.Parse(icons[0]);
			int iconLevel = int.Parse(icons[1]);

			//设置图标
			SetIconType(ref Icon, ref IconSoul7, (GlobalType)iconType, iconLevel);
			// The frame and background are styled from the same type as the icon so that the three
			// match.
			MainItemFrame.SetItemType((GlobalType)iconType);
			MainItemBackground.SetItemType((GlobalType)iconType);

			//显示链接
			if (CurConf.taskLink == 0)
			{
				BtnLink.SetActive(false);
			}
			else
			{

				BtnLink.SetActive(true);

			}

			//显示进度
			if (In.Task.finishDatas != null && In.Task.finishDatas.Count > 0 && CurConf.conditionList != null && CurConf.conditionList.Count > 0)
			{



				// Shown only when both lists have entries; the checks below may hide it again
				// after the text is written.
				Progress.gameObject.SetActive(true);


				int finishcout = In.Task.finishDatas[0].finishCount;
				int targetCout = CurConf.conditionList[0].targetCount;

				// Clamps the shown count, so finishCount 5 against targetCount 3 displays "3/3"
				// rather than "5/3".
				if (finishcout > targetCout)
				{
					finishcout = targetCout;
				}

				Progress.text = finishcout.ToString() + "/" + targetCout.ToString();

				if (In.Task.finishDatas[0].conditionType == 8)
				{//如果是110级的特殊条件不显示
					Progress.gameObject.SetActive(false);
				}
				// A 0/0 progress is hidden, while a 0/5 progress stays visible.
				if (finishcout == 0 && targetCout == 0)//如果进度为0
				{
					Progress.gameObject.SetActive(false);
				}

			}
			else
			{
				Progress.gameObject.SetActive(false);
			}

			// Rewards are filled before the status block, which touches only the link, completion
			// mark, background colour and link effect.
			UpdateOtherRewards(In);

			// Status 0 shows the task as open: white background and no completion mark. The link
			// effect appears only for gid 71003028.
			if (Info.Task.status == 0)
			{
				Complete.SetActive(false);
				Back.color = Color.white;
				if (Info.Task.taskGid == 71003028)
				{
					LinkEffect.SetActive(true);
				}
				else
				{
					LinkEffect.SetActive(false);
				}
			}
			else if (Info.Task.status == 1)
			{
				// A finished task always hides the link button, overriding the taskLink choice
				// above.
				BtnLink.SetActive(false);
				Complete.SetActive(true);
				// Finished rows get a pale yellow tint, about (0.99, 0.93, 0.68) in the 0 to 1
				// colour range.
				Back.color = new Color(253.0f / 255.0f, 238.0f / 255.0f, 173.0f / 255.0f);
				LinkEffect.SetActive(false);
			}
		}
		//日常
		if (Info.TaskType == 2)
		{
			// Daily path: the same layout steps, with config from GetDailyTaskConf and progress
			// read from DailyTask.finishCount.
			config.PBDailyTaskConf CurConf = App.Game.ConfigureMgr.GetDailyTaskConf(In.DailyTask.taskGid);
			UILabel NameLabelText = nameLabel.GetComponent<UILabel>();

			NameLabelText.text = MultilanguageMgr.GetMutiText(CurConf.nameId);
			Desc.text = MultilanguageMgr.GetMutiText(CurConf.targetDesc);

			// When the time-replaced description is non-empty it replaces the plain localized text
			// set just above.
			string desc = GameLogicUtil.GetDescTimeReplaceString(CurConf.targetDesc);
			if (!string.IsNullOrEmpty(desc))
			{
				Desc.text = desc;
			}

			string[] icons = CurConf.taskIcon.Split(',');
			int iconType = int.Parse(icons[0]);
			int iconLevel = int.Parse(icons[1]);

			//设置图标
			SetIconType(ref Icon, ref IconSoul7, (GlobalType)iconType, iconLevel);
			MainItemFrame.SetItemType((GlobalType)iconType);
			MainItemBackground.SetItemType((GlobalType)iconType);

			//显示链接
			if (CurConf.taskLink == 0)
			{
				BtnLink.SetActive(false);
			}
			else
			{

				BtnLink.SetActive(true);

			}

			// Called after the taskLink check so that the special gids can override it; a finished
			// status later hides the button in any case.
			ProcessSpecTask(CurConf);
			//显示进度
			if (CurConf.condition != null)
			{
				// Unlike quests there is no hidden case here, so a zero target still shows "0/0";
				// the value is clamped the same way.
				int finishcout = In.DailyTask.finishCount;
				int targetCout = CurConf.condition.targetCount;

				if (finishcout > targetCout)
				{
					finishcout = targetCout;
				}


				Progress.gameObject.SetActive(true);
				Progress.text = finishcout.ToString() + "/" + targetCout.ToString();
			}
			else
			{
				Progress.gameObject.SetActive(false);
			}

			UpdateOtherRewards(In);

			// Status 0 leaves the completion mark off; for gid 72000039 the description is rebuilt
			// with a price.
			if (Info.DailyTask.status == 0)
			{
				Complete.SetActive(false);
				Back.color = Color.white;

				DataSysUser dsu = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				if (In.DailyTask.taskGid == 72000039)
				{
					// Takes the first price with type 1 from the first MojoConfs entry; Find
					// returns null when no price matches.
					PBMojoPriceConf mojoconf = dsu.MojoConfs[0].prices.Find((e) => { return e.type == 1; });
					// string.Format fills {0} in the localized text with mojoPerDay, replacing the
					// description set earlier.
					Desc.text = string.Format(MultilanguageMgr.GetMutiText(CurConf.targetDesc), mojoconf.mojoPerDay);
				}

			}
			else if (Info.DailyTask.status == 1)
			{
				BtnLink.SetActive(false);
				Complete.SetActive(true);
				Back.color = new Color(253.0f / 255.0f, 238.0f / 255.0f, 173.0f / 255.0f);
				DataSysUser dsu = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				if (In.DailyTask.taskGid == 72000039)
				{
					// Only the literal "{0}" is replaced here, using the user's remaining
					// monthCardDays.
					Desc.text = MultilanguageMgr.GetMutiText("text_918").Replace("{0}", dsu.ViewUser.monthCardDays.ToString());
				}

				// For these two gids a finished task shows "1/1" and re-enables Progress
				// regardless of the condition block above.
				if (In.DailyTask.taskGid == 72000037 || In.DailyTask.taskGid == 72000038)
				{
					Progress.gameObject.SetActive(true);
					Progress.text = "1/1";
				}

			}
            
			// Runs after the status block and for any status, so for this gid its description wins
			// over earlier ones.
			if (In.DailyTask.taskGid == 72000068) {
				DataSysUser dsu = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				PBMojoPriceConf mojoconf = dsu.MojoConfs[0].prices.Find((e) => { return e.type == 2; });
				// When no type-2 price exists the description set earlier stays.
				if (mojoconf != null) {
					string cardDesc = MultilanguageMgr.GetMutiText(CurConf.targetDesc);
					Desc.text = cardDesc.Replace("{0}",mojoconf.mojoPerDay.ToString());
				}

				
			}

		}


	}

	/// <summary>
	/// NGUI calls OnClick on the clicked GameObject; the handler wraps the current Info in a
	/// TaskDetailMsg and posts it.
	/// </summary>
	void OnClick()
	{

		TaskDetailMsg msg = new TaskDetailMsg("TaskDetailMsg");
		msg.Info = Info;

		App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
	}

	/// <summary>
	/// 更新其他的奖励
	/// </summary>
	private void UpdateOtherRewards(TaskInfo Info)
	{
		// Every slot is hidden first so that a row filled again for another task never keeps an
		// earlier reward; only slots with a non-zero count are shown again below.
		RewardIcon1.gameObject.SetActive(false);
		Reward1.gameObject.SetActive(false);

		RewardIcon2.gameObject.SetActive(false);
		Reward2.gameObject.SetActive(false);

		Back3.gameObject.SetActive(false);
		RewardIcon3.gameObject.SetActive(false);
		Reward3.gameObject.SetActive(false);

		Back4.gameObject.SetActive(false);
		RewardIcon4.gameObject.SetActive(false);
		Reward4.gameObject.SetActive(false);

		Back5.gameObject.SetActive(false);
		RewardIcon5.gameObject.SetActive(false);
		Reward5.gameObject.SetActive(false);

		Back6.gameObject.SetActive(false);
		RewardIcon6.gameObject.SetActive(false);
		Reward6.gameObject.SetActive(false);

		Back7.gameObject.SetActive(false);
		RewardIcon7.gameObject.SetActive(false);
		Reward7.gameObject.SetActive(false);


		// The parameter Info shadows the field of the same name; both normally hold the same
		// TaskInfo because InitTaskItemID stores it first.
		if (Info.TaskType == 1)
		{
			config.PBTaskConf conf = App.Game.ConfigureMgr.GetTaskConf(Info.Task.taskGid);

			int index = 1;

			// shiftX collects a leftward shift of 100 for each zero-count reward in slots 1 and 2.
			// Slots 3 to 7 do not add to it: a zero count there just leaves that slot hidden.
			float shiftX = 0.0f;

			// The position in conf.rewards chooses the slot: the first reward goes to slot 1, the
			// seventh to slot 7, and rewards after the seventh match no branch and are skipped.
			foreach (var item in conf.rewards)
			{
				if (index == 1)
				{

					// Slots 1 and 2 only get their count text in this branch; their sprites are
					// left as they are.
					if (item.count != 0)
					{

						RewardIcon1.gameObject.SetActive(true);
						Reward1.gameObject.SetActive(true);
						Reward1.text = item.count.ToString();

					}
					else
					{
						shiftX -= 100.0f;
					}

				}



				if (index == 2)
				{

					if (item.count != 0)
					{

						RewardIcon2.gameObject.SetActive(true);
						Reward2.gameObject.SetActive(true);
						Reward2.text = item.count.ToString();

					}
					else
					{
						shiftX -= 100.0f;
					}

				}


				if (index == 3)
				{
					if (item.count != 0)
					{
						RewardIcon3.gameObject.SetActive(true);
						Reward3.gameObject.SetActive(true);
						Back3.gameObject.SetActive(true);

						// Only y and z of the current position are kept; x is recomputed below.
						Vector3 Position = new Vector3(Back3.gameObject.transform.localPosition.x, Back3.gameObject.transform.localPosition.y, Back3.gameObject.transform.localPosition.z);

						// For quests, x is set absolutely to 44 + 74 × (index − 3) + shiftX. For
						// example, slot 3 goes to 44 and slot 4 to 118. If slot 1 had a zero
						// count, slot 4 goes to 18.
						Back3.gameObject.transform.localPosition = new Vector3(44.0f + ((index - 3) * 74.0f) + shiftX, Position.y, Position.z);

						// The fields are passed by ref, so if RewardIcon3 were null SetIconType
						// would store the fallback sprite back into it.
						SetIconType(ref RewardIcon3, ref IconSoul3, (GlobalType)item.type, item.level);

						// Slot 3 styles entry 0 of the frame and background arrays, and each later
						// slot uses the next entry.
						this.ItemFrames[0].SetItemType((GlobalType)item.type);
						this.ItemBackgrounds[0].SetItemType((GlobalType)item.type);

						Reward3.text = item.count.ToString();
					}

				}

				else if (index == 4)
				{
					if (item.count != 0)
					{
						RewardIcon4.gameObject.SetActive(true);
						Reward4.gameObject.SetActive(true);
						Back4.gameObject.SetActive(true);

						Vector3 Position = new Vector3(Back4.gameObject.transform.localPosition.x, Back4.gameObject.transform.localPosition.y, Back4.gameObject.transform.localPosition.z);

						Back4.gameObject.transform.localPosition = new Vector3(44.0f + ((index - 3) * 74.0f) + shiftX, Position.y, Position.z);

						SetIconType(ref RewardIcon4, ref IconSoul4, (GlobalType)item.type, item.level);

						this.ItemFrames[1].SetItemType((GlobalType)item.type);
						this.ItemBackgrounds[1].SetItemType((GlobalType)item.type);
						Reward4.text = item.count.ToString();
					}


				}
				else if (index == 5)
				{
					if (item.count != 0)
					{
						RewardIcon5.gameObject.SetActive(true);
						Reward5.gameObject.SetActive(true);
						Back5.gameObject.SetActive(true);

						Vector3 Position = new Vector3(Back5.gameObject.transform.localPosition.x, Back5.gameObject.transform.localPosition.y, Back5.gameObject.transform.localPosition.z);

						Back5.gameObject.transform.localPosition = new Vector3(44.0f + ((index - 3) * 74.0f) + shiftX, Position.y, Position.z);
						SetIconType(ref RewardIcon5, ref IconSoul5, (GlobalType)item.type, item.level);

						this.ItemFrames[2].SetItemType((GlobalType)item.type);
						this.ItemBackgrounds[2].SetItemType((GlobalType)item.type);
						Reward5.text = item.count.ToString();
					}

				}
				else if (index == 6)
				{
					if (item.count != 0)
					{
						RewardIcon6.gameObject.SetActive(true);
						Reward6.gameObject.SetActive(true);
						Back6.gameObject.SetActive(true);

						Vector3 Position = new Vector3(Back6.gameObject.transform.localPosition.x, Back6.gameObject.transform.localPosition.y, Back6.gameObject.transform.localPosition.z);

						Back6.gameObject.transform.localPosition = new Vector3(44.0f + ((index - 3) * 74.0f) + shiftX, Position.y, Position.z);
						SetIconType(ref RewardIcon6, ref IconSoul6, (GlobalType)item.type, item.level);

						this.ItemFrames[3].SetItemType((GlobalType)item.type);
						this.ItemBackgrounds[3].SetItemType((GlobalType)item.type);
						Reward6.text = item.count.ToString();
					}

				}
				else if (index == 7)
				{
					if (item.count != 0)
					{
						RewardIcon7.gameObject.SetActive(true);
						Reward7.gameObject.SetActive(true);
						Back7.gameObject.SetActive(true);

						Vector3 Position = new Vector3(Back7.gameObject.transform.localPosition.x, Back7.gameObject.transform.localPosition.y, Back7.gameObject.transform.localPosition.z);

						Back7.gameObject.transform.localPosition = new Vector3(44.0f + ((index - 3) * 74.0f) + shiftX, Position.y, Position.z);
						SetIconType(ref RewardIcon7, ref IconSoul7, (GlobalType)item.type, item.level);

						this.ItemFrames[4].SetItemType((GlobalType)item.type);
						this.ItemBackgrounds[4].SetItemType((GlobalType)item.type);
						Reward7.text = item.count.ToString();
					}

				}

				// The index grows even for skipped zero-count rewards, so a zero in slot 3 leaves
				// slot 3 hidden and the next reward still goes to slot 4.
				index++;


			}


		}




		if (Info.TaskType == 2)
		{



			// Daily rewards use the same slot mapping, but slots 3 to 7 shift from their current x
			// instead of getting a computed x.
			config.PBDailyTaskConf conf = App.Game.ConfigureMgr.GetDailyTaskConf(Info.DailyTask.taskGid);


			int index = 1;

			// Collects −100 for each zero-count reward in slots 1 and 2, as in the quest branch.
			// For example, a Back3 at x = 50 moves to −50 when one of those slots is empty.
			float shiftX = 0.0f;

			foreach (var item in conf.rewards)
			{

				if (index == 1)
				{
					if (item.count != 0)
					{
						RewardIcon1.gameObject.SetActive(true);
						Reward1.gameObject.SetActive(true);

						// Unlike the quest branch, the daily branch sets slot 1's icon from the
						// reward type and level.
						SetIconType(ref RewardIcon1, ref IconSoul3, (GlobalType)item.type, item.level);
						Reward1.text = item.count.ToString();
					}
					else
					{
						shiftX -= 100.0f;
					}

				}



				if (index == 2)
				{

					if (item.count != 0)
					{
						RewardIcon2.gameObject.SetActive(true);
						Reward2.gameObject.SetActive(true);
						Reward2.text = item.count.ToString();
					}
					else
					{
						shiftX -= 100.0f;
					}




				}


				if (index == 3)
				{
					if (item.count != 0)
					{
						RewardIcon3.gameObject.SetActive(true);
						Reward3.gameObject.SetActive(true);
						Back3.gameObject.SetActive(true);

						Vector3 Position = new Vector3(Back3.gameObject.transform.localPosition.x, Back3.gameObject.transform.localPosition.y, Back3.gameObject.transform.localPosition.z);

						// The shift is added to the slot's current localPosition.x and not to a
						// fixed base, so the result depends on where the slot stood before this
						// call.
						Back3.gameObject.transform.localPosition = new Vector3(Position.x + shiftX, Position.y, Position.z);

						SetIconType(ref RewardIcon3, ref IconSoul3, (GlobalType)item.type, item.level);

						this.ItemFrames[0].SetItemType((GlobalType)item.type);
						this.ItemBackgrounds[0].SetItemType((GlobalType)item.type);

						Reward3.text = item.count.ToString();
					}

				}

				else if (index == 4)
				{
					if (item.count != 0)
					{
						RewardIcon4.gameObject.SetActive(true);
						Reward4.gameObject.SetActive(true);
						Back4.gameObject.SetActive(true);

						Vector3 Position = new Vector3(Back4.gameObject.transform.localPosition.x, Back4.gameObject.transform.localPosition.y, Back4.gameObject.transform.localPosition.z);

						Back4.gameObject.transform.localPosition = new Vector3(Position.x + shiftX, Position.y, Position.z);

						SetIconType(ref RewardIcon4, ref IconSoul4, (GlobalType)item.type, item.level);

						this.ItemFrames[1].SetItemType((GlobalType)item.type);
						this.ItemBackgrounds[1].SetItemType((GlobalType)item.type);
						Reward4.text = item.count.ToString();
					}


				}
				else if (index == 5)
				{
					if (item.count != 0)
					{
						RewardIcon5.gameObject.SetActive(true);
						Reward5.gameObject.SetActive(true);
						Back5.gameObject.SetActive(true);

						Vector3 Position = new Vector3(Back5.gameObject.transform.localPosition.x, Back5.gameObject.transform.localPosition.y, Back5.gameObject.transform.localPosition.z);

						Back5.gameObject.transform.localPosition = new Vector3(Position.x + shiftX, Position.y, Position.z);

						SetIconType(ref RewardIcon5, ref IconSoul5, (GlobalType)item.type, item.level);

						this.ItemFrames[2].SetItemType((GlobalType)item.type);
						this.ItemBackgrounds[2].SetItemType((GlobalType)item.type);
						Reward5.text = item.count.ToString();
					}

				}
				else if (index == 6)
				{
					if (item.count != 0)
					{
						RewardIcon6.gameObject.SetActive(true);
						Reward6.gameObject.SetActive(true);
						Back6.gameObject.SetActive(true);

						Vector3 Position = new Vector3(Back6.gameObject.transform.localPosition.x, Back6.gameObject.transform.localPosition.y, Back6.gameObject.transform.localPosition.z);

						Back6.gameObject.transform.localPosition = new Vector3(Position.x + shiftX, Position.y, Position.z);

						SetIconType(ref RewardIcon6, ref IconSoul6, (GlobalType)item.type, item.level);

						this.ItemFrames[3].SetItemType((GlobalType)item.type);
						this.ItemBackgrounds[3].SetItemType((GlobalType)item.type);
						Reward6.text = item.count.ToString();
					}

				}
				else if (index == 7)
				{

					if (item.count != 0)
					{
						RewardIcon7.gameObject.SetActive(true);
						Reward7.gameObject.SetActive(true);
						Back7.gameObject.SetActive(true);

						Vector3 Position = new Vector3(Back7.gameObject.transform.localPosition.x, Back7.gameObject.transform.localPosition.y, Back7.gameObject.transform.localPosition.z);

						// Slot 7 shares IconSoul7 with the main icon call in InitTaskItemID.
						Back7.gameObject.transform.localPosition = new Vector3(Position.x + shiftX, Position.y, Position.z);

						SetIconType(ref RewardIcon7, ref IconSoul7, (GlobalType)item.type, item.level);

						this.ItemFrames[4].SetItemType((GlobalType)item.type);
						this.ItemBackgrounds[4].SetItemType((GlobalType)item.type);
						Reward7.text = item.count.ToString();
					}

				}

				index++;


			}

		}





	}


	///<summary>
	///设置iconsprite的图片
	///</summary>
	///<param name="iconSprite">UISprite控件</param>
	///<param name="type">图标类型</param>
	public void SetIconType(ref UISprite iconSprite, ref UISprite SoulIcon, GlobalType type, int level = 0)
	{

		// When the sprite is null, the UISprite on this GameObject is used and, because of ref,
		// also written back to the caller's variable.
		if (iconSprite == null)
		{
			iconSprite = GetComponent<UISprite>();
		}

		// The soul overlay is reset first; only the hero-soul branch turns it back on.
		SoulIcon.gameObject.SetActive(false);

		// Categories are tested in order and the first match wins. A failed config lookup logs a
		// message and leaves the sprite's atlas and name unchanged, except in the hero branch.
		if (type.IsArtifact())
		{
			config.PBArtifactConf conf = App.Game.ConfigureMgr.GetArtifactConf((int)type);
			if (conf != null)
			{
				iconSprite.atlas = ArtifactAtlas;
				iconSprite.spriteName = conf.icon;
			}
			else
			{
				Logger.LogWarning("[ItemIcon] Failed to load config of artifact type: " + (int)type);
			}
		}
		//装备图标
		else if (type.IsEquip())
		{
			config.PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf((int)type);
			if (conf != null)
			{
				iconSprite.atlas = EquipAtlas;
				iconSprite.spriteName = conf.icon;
			}
			else
			{
				Logger.LogWarning("[ItemIcon] Failed to load config of equip type: " + (int)type);
			}
		}
		else if (type.IsEquipFragment())
		{
			config.PBEquipFragmentConf conf = App.Game.ConfigureMgr.GetEquipFragmentConf((int)type);
			// Fragments reuse their parent's icon, so both the fragment config and the equip
			// config it names must exist.
			config.PBEquipConf equipconf = conf != null ? App.Game.ConfigureMgr.GetEquipConf(conf.equipGid) : null;
			if (conf != null && equipconf != null)
			{
				iconSprite.atlas = EquipAtlas;
				iconSprite.spriteName = equipconf.icon;
			}
			else
			{
				Logger.LogWarning("[ItemIcon] Failed to load config of equip type: " + (int)type);
			}
		}
		else if (type.IsItem())
		{//道具图标
			config.PBItemConf conf = App.Game.ConfigureMgr.GetItemConf((int)type);
			if (conf != null)
			{
				iconSprite.atlas = CommonAtlas;
				iconSprite.spriteName = conf.icon;
			}
			else
			{
				Logger.LogWarning("[ItemIcon] Failed to load config of item type: " + (int)type);
			}
		}
		//宝石
		else if (type.IsGem())
		{
			config.PBGemConf conf = App.Game.ConfigureMgr.GetGemConf((int)type);
			if (conf != null)
			{

				iconSprite.atlas = EquipAtlas;
				iconSprite.spriteName = conf.icon;

			}
			else
			{
				Logger.LogWarning("[ItemIcon] Failed to load config of gem type: " + (int)type);
			}
		}
		else if (type.IsGemFragment())
		{
			config.PBGemFragmentConf conf = App.Game.ConfigureMgr.GetGemFragmentConf((int)type);
			// Gem fragments likewise take the icon of the gem named by gemGid.
			config.PBGemConf gemconf = conf != null ? App.Game.ConfigureMgr.GetGemConf(conf.gemGid) : null;
			if (conf != null && gemconf != null)
			{
				iconSprite.atlas = EquipAtlas;
				iconSprite.spriteName = gemconf.icon;
			}
			else
			{
				Logger.LogWarning("[ItemIcon] Failed to load config of gem type: " + (int)type);
			}
		}
		else if (type.IsScroll())
		{//书页
			config.PBScrollConf conf = App.Game.ConfigureMgr.GetScrollConf((int)type);
			if (conf != null)
			{
				iconSprite.atlas = ArtifactAtlas;
				iconSprite.spriteName = conf.icon;
			}
			else
			{
				Logger.LogWarning("[ItemIcon] Failed to load config of artifact fragment type: " + (int)type);
			}
		}
		else if (type.IsArtifactFragment())
		{//神器碎片
			config.PBArtifactFragmentConf conf = App.Game.ConfigureMgr.GetArtifactFragmentConf((int)type);
			if (conf != null)
			{
				iconSprite.atlas = ArtifactAtlas;
				iconSprite.spriteName = conf.icon;
			}
			else
			{
				Logger.LogWarning("[ItemIcon] Failed to load config of artifact fragment type: " + (int)type);
			}
		}
		else if (type.IsHero() && HeadAtlas != null)
		{//英雄
			// The atlas is set before the lookup, so an unknown hero gid still leaves the sprite
			// on HeadAtlas. Without HeadAtlas, hero types drop to the later checks.
			iconSprite.atlas = HeadAtlas;
			config.PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf((int)type);
			if (conf != null)
			{
				iconSprite.spriteName = conf.icon;
			}
			else
			{
				Logger.Log("Unknown hero type GID: " + (int)type);
			}
		}
		else if (type.IsHeroSoul())
		{//将魂
			// A soul shows the icon of the hero given by recruitHeroId, with the soul overlay on
			// top.
			config.PBSoulFragmentConf conf = App.Game.ConfigureMgr.GetSoulConf((int)type);
			if (conf != null)
			{
				config.PBWarriorItemConf wconf = App.Game.ConfigureMgr.GetWarriorConf(conf.recruitHeroId);
				if (wconf != null)
				{
					iconSprite.atlas = HeadAtlas;
					iconSprite.spriteName = wconf.icon;
					SoulIcon.gameObject.SetActive(true);

				}
				else
				{
					Logger.Log("Hero of soul config not found: " + conf.recruitHeroId);
				}
			}
			else
			{
				Logger.Log("Soul conf not found: " + (int)type);
			}
		}
		else if (type.IsPlayerProp())
		{//玩家属性（如元宝、银两等）
			// Player properties use fixed sprite names in CommonAtlas, and Mojo and BindMojo share
			// one sprite.
			iconSprite.atlas = CommonAtlas;
			if (type == GlobalType.Gold)
			{
				iconSprite.spriteName = "icon_gold";
			}
			else if (type == GlobalType.Mojo || type == GlobalType.BindMojo)
			{
				iconSprite.spriteName = "icon_mojo";
			}
			else if (type == GlobalType.PlayerXP)
			{
				iconSprite.spriteName = "icon_fatigue";
			}
			else if (type == GlobalType.Stamina)
			{
				iconSprite.spriteName = "icon_tili";
			}
			else
			{
				Logger.Log("Unknown player-prop type GID: " + (int)type);
			}

		}
		else
		{
			// Reached for any type that none of the predicates above accepts; the sprite is left
			// unchanged.
			Logger.Log("Unknown type GID: " + (int)type);
		}


	}

	///<summary>
	///根据奖励类型得到奖励图标。
	///</summary>
	private string GetRewardIcon(int Type)
	{
		string RewardIcon = string.Empty;

		if (Type == (int)GlobalType.Mojo)
		{// 普通铜钱
			RewardIcon = string.Empty;
		}
		else if (Type == (int)GlobalType.HeroXP)
		{ // 勇气
			RewardIcon = string.Empty;
		}
		return RewardIcon;
	}


	/// <summary>
	/// Runs before any fill call and takes widget references from XDataTaskItem when that component
	/// is present. Without it, the values assigned in the inspector are kept.
	/// </summary>
	void Awake()
	{

		XDataTaskItem Data = GetComponent<XDataTaskItem>();

		if (Data != null)
		{

			// The behaviour's enabled flag mirrors that of the data component.
			enabled = Data.enabled;


			nameLabel = Data.nameLabel;

			Desc = Data.Desc;

			Icon = Data.Icon;

			// A missing ItemBackground is added, so later SetItemType calls always find one.
			if (Data.MainItemBackground != null)
			{
				MainItemBackground = Data.MainItemBackground.gameObject.GetComponent<ItemBackground>();

				if (MainItemBackground == null)
				{
					MainItemBackground = Data.MainItemBackground.gameObject.AddComponent<ItemBackground>();
				}
			}

			if (Data.MainItemFrame != null)
			{
				MainItemFrame = Data.MainItemFrame.gameObject.GetComponent<ItemFrame>();

				if (MainItemFrame == null)
				{
					MainItemFrame = Data.MainItemFrame.gameObject.AddComponent<ItemFrame>();
				}
			}

			BtnLink = Data.BtnLink;


			// The new array matches the source length; null source entries stay null here.
			ItemFrames = new ItemFrame[Data.ItemFrames.Length];

			for (int i = 0; i < Data.ItemFrames.Length; i++)
			{
				if (Data.ItemFrames[i] != null)
				{
					ItemFrames[i] = Data.ItemFrames[i].gameObject.GetComponent<ItemFrame>();

					if (ItemFrames[i] == null)
					{
						ItemFrames[i] = Data.ItemFrames[i].gameObject.AddComponent<ItemFrame>();
					}
				}
			}


			ItemBackgrounds = new ItemBackground[Data.ItemBackgrounds.Length];

			for (int i = 0; i < Data.ItemBackgrounds.Length; i++)
			{
				if (Data.ItemBackgrounds[i] != null)
				{
					ItemBackgrounds[i] = Data.ItemBackgrounds[i].gameObject.GetComponent<ItemBackground>();

					if (ItemBackgrounds[i] == null)
					{
						ItemBackgrounds[i] = Data.ItemBackgrounds[i].gameObject.AddComponent<ItemBackground>();
					}
				}
			}


			// The remaining references are copied one to one, including the atlases used by
			// SetIconType.
			Progress = Data.Progress;

			RewardIcon1 = Data.RewardIcon1;

			Reward1 = Data.Reward1;

			RewardIcon2 = Data.RewardIcon2;

			Reward2 = Data.Reward2;

			Back3 = Data.Back3;

			RewardIcon3 = Data.RewardIcon3;

			Reward3 = Data.Reward3;

			IconSoul3 = Data.IconSoul3;

			Back4 = Data.Back4;

			RewardIcon4 = Data.RewardIcon4;

			Reward4 = Data.Reward4;

			IconSoul4 = Data.IconSoul4;

			Back5 = Data.Back5;

			RewardIcon5 = Data.RewardIcon5;

			Reward5 = Data.Reward5;

			IconSoul5 = Data.IconSoul5;

			Back6 = Data.Back6;

			RewardIcon6 = Data.RewardIcon6;

			Reward6 = Data.Reward6;

			IconSoul6 = Data.IconSoul6;

			Back7 = Data.Back7;

			RewardIcon7 = Data.RewardIcon7;

			Reward7 = Data.Reward7;

			IconSoul7 = Data.IconSoul7;

			Complete = Data.Complete;

			LinkEffect = Data.LinkEffect;

			Back = Data.Back;

			ArtifactAtlas = Data.ArtifactAtlas;

			EquipAtlas = Data.EquipAtlas;

			CommonAtlas = Data.CommonAtlas;

			HeadAtlas = Data.HeadAtlas;
		}

	}
}
