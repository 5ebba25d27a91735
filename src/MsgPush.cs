/*
 * Schedules local push notifications when the app is paused or quits, and clears them when it
 * resumes or starts. On pause it schedules local reminders and, if a user token exists, a
 * server-driven query. The static NotificationMessage overloads turn a time of day or a delay into
 * an absolute DateTime. They pass on only times in the future, or repeating ones, to
 * NotificationManager.
 */
using UnityEngine;
using LittleEmpire2;

public class MsgPush : MonoBehaviour
{	
	private bool notifyStart = false;

	// Use this for initialization
	private void Awake(){
		notifyStart = false;
		NotificationManager.Instance.CleanNotification();	//重开游戏先初始化
	}

	private void OnApplicationPause(bool paused){
		if (paused)
		{
			startLocalNotification();
			if(LittleEmpire2.GameLogic.DataSystem.DataSysUser.Token!=null){
				startServerNotification();
			}
		}
		else
		{
			notifyStart = false;
			NotificationManager.Instance.CleanNotification();
		}	
	}

	private void OnApplicationQuit()
	{
		startLocalNotification();
	}

    private void startLocalNotification()
    {
		var user	= App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) 	as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
		
		// notifyStart becomes true only when the stamina reminders are scheduled; until then,
		// every pause or quit runs this block again.
		if(!notifyStart)
		{	//只进入1次	
			startServerNotification();

			if (user.IsUserLoginAndPushSwitcherOn(LittleEmpire2.GameLogic.DataSystem.PushNotificationSwitcher.StanimaItemAvailable))
			{
				// Three daily repeating reminders at 11:55, 17:55 and 20:55 of the current day,
				// shifted by the user's offset, with ids 1001–1003.
				NotificationMessage(MultilanguageMgr.GetMutiText("text_950"), 11, 55, true, 1001);
				NotificationMessage(MultilanguageMgr.GetMutiText("text_950"), 17, 55, true, 1002);
				NotificationMessage(MultilanguageMgr.GetMutiText("text_950"), 20, 55, true, 1003);
				notifyStart = true;
			}

			if (App.Game.GameStateMgr.ActiveState is LittleEmpire2.GameLogic.GameState.BuildingState ||
				App.Game.GameStateMgr.ActiveState is LittleEmpire2.GameLogic.GameState.Battle3DState ||
				App.Game.GameStateMgr.ActiveState is LittleEmpire2.GameLogic.GameState.AdventureChapterState)
			{	//界面进入后进入
				if (user.IsUserLoginAndPushSwitcherOn(LittleEmpire2.GameLogic.DataSystem.PushNotificationSwitcher.FreeHeroRecruitment))
				{
				}

				if (user.IsUserLoginAndPushSwitcherOn(LittleEmpire2.GameLogic.DataSystem.PushNotificationSwitcher.StanimaFull))
				{
				}

				
				var dataSysUser = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) 	as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
				var allianceInfo = dataSysUser.ViewUser.alliance.allianceSimple;

				// Each reminder fires one hour before the war phase's remaining time runs out, and
				// only when more than 3600 s are left. For example, 5000 s left schedules it 1400
				// s from now; id 1004 is used for matching and 1005 for fighting.
				if (allianceInfo != null && allianceInfo.currentWarId > 0 && allianceInfo.warStatus == (int)view.PBViewAllianceSimple.AllianceWarStatus.AWS_MATCHING && LittleEmpire2.GameLogic.DataSystem.DataSysAlliance.AllianceBattleLeftTimeSeconds > 60*60)
				{	//联盟战开始,一小时间...
					NotificationMessage(MultilanguageMgr.GetMutiText("text_1212"), LittleEmpire2.GameLogic.DataSystem.DataSysAlliance.AllianceBattleLeftTimeSeconds - 60 * 60, 1004);
				}

				if (allianceInfo != null && allianceInfo.currentWarId > 0 && allianceInfo.warStatus == (int)view.PBViewAllianceSimple.AllianceWarStatus.AWS_FIGHTING && LittleEmpire2.GameLogic.DataSystem.DataSysAlliance.AllianceBattleLeftTimeSeconds > 60*60)
				{	//联盟战结束,一小时间...
					NotificationMessage(MultilanguageMgr.GetMutiText("text_1213"), LittleEmpire2.GameLogic.DataSystem.DataSysAlliance.AllianceBattleLeftTimeSeconds - 60 * 60, 1005);
				}
			}
		}
    }

	private void startServerNotification(){//从服务器获取推送消息

		var user	= App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) 	as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
		// A user id of 0 schedules nothing. Any other id registers an immediate, non-repeating
		// entry with an empty message and the query URL.
		var userId	= user.ViewUser.userInfo.id.ToString();
		if( userId != "0" ) {
			var url = LittleEmpire2.App.HttpManager.Url + "/tool/queryNotifications?user_id=" + userId;
			NotificationManager.Instance.NotificationMessage("", url, System.DateTime.Now, false, 0);
		}
	}

	public static void NotificationMessage(string message, float afterSec, int msgId)
	{
		NotificationMessage(message, System.DateTime.Now.AddSeconds(afterSec), false, msgId);
	}

	public static void NotificationMessage(string message, int hour, int min, bool isRepeatDay, int msgId)
	{	// 当日定时推送
		var year = System.DateTime.Now.Year;
        var mon = System.DateTime.Now.Month;
        var day = System.DateTime.Now.Day;
		var newDate = new System.DateTime(year, mon, day, hour, min, 0);

		var user = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) 	as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
		newDate = newDate.AddMinutes(user.offsetInMinute);	//校正显示时间

		NotificationMessage(message, newDate, isRepeatDay, msgId);
	}

	static void NotificationMessage(string message, System.DateTime newDate, bool isRepeatDay, int msgId)
	{	//到时间前通知发送 或者是重复日期的
		// Past times are dropped unless the notification repeats daily.
		if(newDate > System.DateTime.Now || isRepeatDay)
			NotificationManager.Instance.NotificationMessage(message, string.Empty, newDate, isRepeatDay, msgId);
	}



	float leftFreeHeroRecruitTime = 0;
	float leftStaminaRecoverTime = 0;
	float leftPowerRecoverTime = 0;

	private float GetleftStaminaRecoverTime()
	{
		var user = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) 	as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
		int staminaDeltaTime = App.Game.ConfigureMgr.Cfg.globalConf.staminaRecoverTime;
		int staminaMax = App.Game.ConfigureMgr.GetUserLevelConf(user.ViewUser.level).stamina;
		int userStamina = user.ViewUser.stamina;
		// Time until full is one interval for each missing point except the one already
		// recovering, plus that point's remaining time. For example, interval 300, max 10, current
		// 7 and 120 remaining give 300·2 + 120 = 720 seconds.
		float staminaLeftTime = staminaDeltaTime * (staminaMax - userStamina - 1) + user.ViewUser.leftStaminaRecoverTime;

		staminaLeftTime = GetModifyDelta(staminaLeftTime);
		return staminaLeftTime;
	}

	private float GetleftPowerRecoverTime()
	{
		int powerDeltaTime = App.Game.ConfigureMgr.Cfg.globalConf.powerRecoverTime;
		var user = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) 	as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
		int energyMax = App.Game.ConfigureMgr.GetUserLevelConf(user.ViewUser.level).energy;
		int energyCur = user.ViewUser.power;
		float powerLeftTime = powerDeltaTime * (energyMax - energyCur - 1) + user.ViewUser.leftPowerRecoverTime;

		powerLeftTime = GetModifyDelta(powerLeftTime);
		return powerLeftTime;
	}

	/// <summary>
	/// If now plus Delta lands before 09:00, Delta is replaced by (9 − that hour) · 3600; landing
	/// at 03:40 gives 21600. Otherwise Delta is returned unchanged.
	/// </summary>
	float GetModifyDelta(float Delta)
	{
		System.DateTime cdTime = System.DateTime.Now.AddSeconds(Delta);
		if (cdTime.Hour < 9){
			//next day delta
			Delta =  (9 - cdTime.Hour) * 3600;
		}
		return Delta;
	}

	private float GetleftFreeHeroRecruitTime()
	{
		float cdHeroFree = LittleEmpire2.GameLogic.DataSystem.DataSysHeroRecruit.middleRecruitCDLeftSeconds;
		
		cdHeroFree = GetModifyDelta(cdHeroFree);
		return cdHeroFree;
	}
}
