namespace LittleEmpire2.GameLogic.DataSystem {
	public class DataSysFact
	{
		public static bool NeedReBuildDataSys = false;
		/// <summary>
		/// Some systems are made active right after they are registered; Active is given an id that
		/// is already registered.
		/// </summary>
		public static void Build(DataSysMgr mgr)
		{
            mgr.Register(new DataSysTaskList((int)DataSysID.DS_TASKLIST));
            mgr.Register(new DataSysBattleGrid((int)DataSysID.DS_BATTLE));
			mgr.Register(new DataSysCharacter((int)DataSysID.DS_CHARACTER));
			mgr.Register(new DataSysFormantion((int)DataSysID.DS_FORMATION));
			mgr.Register(new DataSysBuildings((int)DataSysID.DS_BUILDINGS));
			// Buildings is activated before the user system is registered, so its activation
			// cannot depend on user data being present.
			mgr.Active((int)DataSysID.DS_BUILDINGS);
			mgr.Register(new DataSysLocalAccount((int)DataSysID.DS_LOCAL_ACCOUNT));
			mgr.Register(new DataSysWarrior((int)DataSysID.DS_WARRIOR));
			mgr.Register(new DataSysUser((int)DataSysID.DS_USER));
			mgr.Active((int)DataSysID.DS_USER);
			mgr.Register(new DataSysFriends((int)DataSysID.DS_FRIENDS));
			mgr.Register(new DataSysBattleList((int)DataSysID.DS_BATTLELIST));
			mgr.Active ((int)DataSysID.DS_BATTLELIST);
			mgr.Register(new DataSysNet((int)DataSysID.DS_NET));
			mgr.Active((int)DataSysID.DS_NET);
			mgr.Register(new DataSysSoldierRecruitment((int)DataSysID.DS_SOLDIERRECRUITMENT));
			mgr.Active((int)DataSysID.DS_SOLDIERRECRUITMENT);
			mgr.Register(new DataSysSoldierUpgrade((int)DataSysID.DS_SOLDIERUPGRADE));
			mgr.Register(new DataSysHeroScienceUpgrade((int)DataSysID.DS_SCIENCEUPGRADE));
			mgr.Register(new DataSysBuildingCreate((int)DataSysID.DS_BUILDINGCREATE));
			mgr.Register(new DataSysShop((int)DataSysID.DS_SHOP));
			mgr.Active((int)DataSysID.DS_SHOP);
			mgr.Register(new DataSysItem((int)DataSysID.DS_ITEM));
			mgr.Active((int)DataSysID.DS_ITEM);
			mgr.Register(new DataSysCommon((int)DataSysID.DS_COMMON));
			mgr.Register(new DataSysMail((int)DataSysID.DS_MAIL));
			mgr.Register(new DataSysPlayBackData((int)DataSysID.DS_PLAYBACK));
			mgr.Register(new DataSysAlliance((int)DataSysID.DS_ALLIANCE));
			mgr.Register(new DataSysAdventure((int)DataSysID.DS_ADVENTURE));
			mgr.Register(new DataSysEventAdventure((int)DataSysID.DS_EVENT_ADVENTURE));
			mgr.Register(new DataSysEmbattle((int)DataSysID.DS_EMBATTLE));
			mgr.Register(new DataSysRevenge((int)DataSysID.DS_REVENGE));		
			mgr.Register(new DataSysTalk((int)DataSysID.DS_TALK));
			mgr.Register(new DataSysAllianceInstanceReward((int)DataSysID.DS_ALLIANCEINSTANCEREWARD));
			mgr.Register(new DataSysRune((int)DataSysID.DS_RUNE));
            // Clear below does not unregister this id or DS_LOCAL_ACCOUNT, so those entries stay
            // with the manager after Clear.
            mgr.Register(new DataSysChickenRun((int)DataSysID.DS_CHICKEN_RUN));
			mgr.Register (new DataSysAbyss((int)DataSysID.DS_ABYSS));
			mgr.Register(new DataSysRandomEvent((int)DataSysID.DS_RANDOM_EVENT));
		}
		
		/// <summary>
		/// Unregisters in roughly the same order Build registered them.
		/// </summary>
		public static void Clear(DataSysMgr mgr)
		{
            mgr.UnRegister((int)DataSysID.DS_TASKLIST);
			mgr.UnRegister((int)DataSysID.DS_BATTLE);
			mgr.UnRegister((int)DataSysID.DS_CHARACTER);
			mgr.UnRegister((int)DataSysID.DS_FORMATION);
			mgr.UnRegister((int)DataSysID.DS_BUILDINGS);
			mgr.UnRegister((int)DataSysID.DS_WARRIOR);
			mgr.UnRegister((int)DataSysID.DS_USER);
			mgr.UnRegister((int)DataSysID.DS_FRIENDS);
			mgr.UnRegister((int)DataSysID.DS_BATTLELIST);
			mgr.UnRegister((int)DataSysID.DS_NET);
			mgr.UnRegister((int)DataSysID.DS_SOLDIERRECRUITMENT);
			mgr.UnRegister((int)DataSysID.DS_SOLDIERUPGRADE);		
			mgr.UnRegister((int)DataSysID.DS_SCIENCEUPGRADE);
			mgr.UnRegister((int)DataSysID.DS_BUILDINGCREATE);
			mgr.UnRegister((int)DataSysID.DS_SHOP);
			mgr.UnRegister((int)DataSysID.DS_ITEM);
			mgr.UnRegister((int)DataSysID.DS_COMMON);
			mgr.UnRegister((int)DataSysID.DS_MAIL);
			mgr.UnRegister((int)DataSysID.DS_PLAYBACK);
			mgr.UnRegister((int)DataSysID.DS_ALLIANCE);
			mgr.UnRegister((int)DataSysID.DS_ADVENTURE);
			mgr.UnRegister((int)DataSysID.DS_EVENT_ADVENTURE);
			mgr.UnRegister((int)DataSysID.DS_EMBATTLE);
			mgr.UnRegister((int)DataSysID.DS_REVENGE);
			mgr.UnRegister((int)DataSysID.DS_TALK);
			mgr.UnRegister((int)DataSysID.DS_ALLIANCEINSTANCEREWARD);
			mgr.UnRegister((int)DataSysID.DS_RUNE);
			mgr.UnRegister((int)DataSysID.DS_ABYSS);
			mgr.UnRegister((int)DataSysID.DS_RANDOM_EVENT);
        }
	}
}
