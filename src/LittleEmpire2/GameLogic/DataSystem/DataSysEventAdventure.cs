/*
 * Turns the server's raid instance list into Data records and reports which adventure ports have
 * events left to play. UpdateData replaces the list, sends a show or hide indicator event for the
 * normal port and for the hero port, and then raises Change. The type id of each event is derived
 * from its belong type and a slot from 0 to 2, and the availability queries look records up by
 * that id.
 */
using LittleEmpire2.GameLogic.GameEvent;
using System.Collections.Generic;
using System.Linq;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
	public class DataSysEventAdventure : DataSys
	{
		public delegate void ChangeDelegate(DataSysEventAdventure eventAdventureData);
		public event ChangeDelegate Change;

		public const int BelongTypeNormal = 1;
		public const int BelongTypeHero = 2;

		/// <summary>
		/// Type ids are computed as (belongType - 1) * 3 + slot + 1, so normal events are types 1
		/// to 3 and hero events are types 4 to 6.
		/// </summary>
		public const int AdventureCount = 3;

		public class Data
		{
			public Data(int type, int playCount, int maxCount)
			{
				Type = type;
				PlayCount = playCount;
				MaxCount = maxCount;
			}

			public int Type { get; private set; }
			public int PlayCount { get; private set; }
			public int MaxCount { get; private set; }
		}

		/// <summary>
		/// Stays null until UpdateData runs, and GetData and every query built on it throw before
		/// then.
		/// </summary>
		private List<Data> dataList;

		public DataSysEventAdventure(int id)
			: base(id)
		{
		}

		public void UpdateData(PBViewRaidInstance pbData)
		{
			dataList = pbData.instances.Select(e => new Data(e.type, e.playCount, e.maxCount)).ToList();

			var showNormal = HasPlayableEvent(BelongTypeNormal);
			var showHero = HasPlayableEvent(BelongTypeHero);

			Logger.Log("Send ShowBuildingIndicatorByTypeEvent, type: " + BuildingIndicatorType.EventAdventurePort +
				", shouldShow0: " + showNormal +
				", shouldShow1: " + showHero);

			App.Game.EventMgr.SendEvent(new ShowBuildingIndicatorByTypeEvent(BuildingIndicatorType.EventAdventurePort, showNormal));
			App.Game.EventMgr.SendEvent(new ShowBuildingIndicatorByTypeEvent(BuildingIndicatorType.EventAdventureHeroPort, showHero));

			// Change is raised only after both indicator events have been sent, so handlers see
			// the new list.
			if (Change != null)
				Change(this);
		}

		public bool IsTypeAvailable(int type)
		{
			return GetData(type) != null;
		}

		public bool IsTypeAvailableAndHavePlayCount(int type)
		{
			var data = GetData(type);
			// A record with PlayCount 2 and MaxCount 3 still counts as playable; with PlayCount 3
			// it does not.
			return data != null && data.PlayCount < data.MaxCount;
		}

		public bool HasPlayableEvent(int belongType)
		{
			var hasPlayableEvent = false;
			var dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

			// Normal events skip the level check, while hero events need a user level of at least
			// raidInstanceLevel; below that level the method returns false without looking at any
			// data.
			if(belongType != DataSysEventAdventure.BelongTypeHero || dataSysUser.ViewUser.level >= App.Game.ConfigureMgr.Cfg.globalConf.raidInstanceLevel)
			{
				for(var i = 0; i < DataSysEventAdventure.AdventureCount; ++i)
				{
					var type = (belongType - 1) * DataSysEventAdventure.AdventureCount + i + 1;
					if(IsTypeAvailableAndHavePlayCount(type))
					{
						hasPlayableEvent = true;
						break;
					}
				}
			}

			return hasPlayableEvent;
		}

		public Data GetData(int type)
		{
			// Returns the first record whose Type matches, or null if there is none.
			return dataList.Find(e => e.Type == type);
		}
	}
}
