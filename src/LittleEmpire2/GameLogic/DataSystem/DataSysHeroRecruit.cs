/*
 * Tracks tavern recruit cooldowns and counts entirely in static fields, so the state is shared no
 * matter which instance exists. UpdateDataFromServer stores the server snapshot and stamps the
 * sync times, then may refresh the recruit building's indicator.
 * UpdateHeroRecruitCDTimesDependOnServerSyncTime later subtracts the time elapsed since the sync
 * from the snapshot's cooldowns. It needs UpdateDataFromServer to have stored a snapshot first.
 */
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.UI;
using System;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
	public class DataSysHeroRecruit : DataSys
	{
		public static int smallRecruitCDLeftSeconds;
		public static int middleRecruitCDLeftSeconds;
		public static int CustomRecuritNum;
		public static int ElitRecuritNum;
		public static int DailyCustomRecuritNum;
		public static int DailyElitRecuritNum;		

        public static DateTime smallRecruitServerSyncTime;
		public static DateTime middleRecruitServerSyncTime;
		public static DateTime bigRecruitServerSyncTime;

        public static int currentSmallRecruitAvailableNum = 1;

		public static PBViewUserTavern CurrnetTavernData;
		public DataSysHeroRecruit(int id) : base(id) { }

		/// <summary>
		/// A null tavern returns at once, leaving every field and sync time as it was.
		/// </summary>
		public static void UpdateDataFromServer(PBViewUserTavern tavern)
		{
            if (tavern == null)
            {
                return;
            }

            CurrnetTavernData = tavern;
            // Reset to 1 on every server update.
            currentSmallRecruitAvailableNum = 1;

			smallRecruitCDLeftSeconds = tavern.nextGetRewardCustomTime;
			middleRecruitCDLeftSeconds = tavern.nextGetRewardElitTime;
            CustomRecuritNum = tavern.dailyCustomCount;
            ElitRecuritNum = tavern.lotteryElitCount;
            DailyCustomRecuritNum = tavern.dailyCustomCount;
            DailyElitRecuritNum = tavern.dailyElitCount;

            // All three sync times share one local-clock instant, which is the base that the
            // elapsed-time math subtracts from.
            smallRecruitServerSyncTime = DateTime.Now;
            middleRecruitServerSyncTime = DateTime.Now;
            bigRecruitServerSyncTime = DateTime.Now;

            App.Game.EventMgr.SendEvent(new NorGameEvent("UpdateTimeDataFromServer"));

			//更新招募建筑上的提示图片			
			if (App.Game.ConfigureMgr.Cfg != null)
			{
				// The indicator is only recomputed when neither tavern frame is open, and it is
				// also skipped while the configuration is not loaded.
				if (!App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BistroFrame)
					&& !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BistroLotteryFrame))
				{
					// The indicator shows once the user's level reaches promptLevel and either a
					// small recruit is ready with its daily count below the tavern 0 maximum, or a
					// middle recruit is ready. For example, a small cooldown of 0 with a count of
					// 2 against a maximum of 3 shows it; a small cooldown of 30 with a middle
					// cooldown of 0 shows it too.
					DataSysUser userDS = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
					//提示指示箭头：当玩家达到配置文件 promptLevel 处设置的等级以上，且小招募可免费招募一次或者中招募可免费招募一次时该提示显示。 					
					bool shouldShow = userDS.ViewUser.level >= App.Game.ConfigureMgr.Cfg.globalConf.promptLevel &&
						((smallRecruitCDLeftSeconds <= 0 && 
					    DailyCustomRecuritNum < App.Game.ConfigureMgr.GetTavernConf(0).maxDailyCount) 
						|| middleRecruitCDLeftSeconds <= 0);

					App.Game.EventMgr.SendEvent(new ShowBuildingIndicatorByTypeEvent(BuildingIndicatorType.HeroRecruitBuiliding, shouldShow));
				}
			}
			
		}

		public static int GetPassedSeconds(DateTime syncTime)
		{
			// Uses the local DateTime.Now, so changing the device clock shifts the result. The
			// cast truncates toward zero, so 2.9 seconds counts as 2.
			var timeSpan = DateTime.Now - syncTime;
			int passedSeconds = (int)timeSpan.TotalSeconds;

			return passedSeconds;
		}

        public static void UpdateHeroRecruitCDTimesDependOnServerSyncTime()
        {
            var smallTimePassed = GetPassedSeconds(smallRecruitServerSyncTime);
            var middleTimePassed = GetPassedSeconds(middleRecruitServerSyncTime);

            // Counts down from the snapshot value rather than from the last computed value. For
            // example, 600 seconds from the server with 250 elapsed gives 350, and 700 elapsed
            // gives -100, which is clamped to 0.
            smallRecruitCDLeftSeconds = CurrnetTavernData.nextGetRewardCustomTime - smallTimePassed;
            if (smallRecruitCDLeftSeconds < 0)
            {
                smallRecruitCDLeftSeconds = 0;
            }

            middleRecruitCDLeftSeconds = CurrnetTavernData.nextGetRewardElitTime - middleTimePassed;
            if (middleRecruitCDLeftSeconds < 0)
            {
                middleRecruitCDLeftSeconds = 0;
            }
        }
	}
}
