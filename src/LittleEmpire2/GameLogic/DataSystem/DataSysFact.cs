/*
 * Builds and tears down the set of data systems held by a DataSysMgr, pairing each class with its
 * DataSysID constant. Build registers every system, and it activates seven of them right after
 * registering each one: buildings, user, battle list, net, soldier recruitment, shop and item.
 * Clear unregisters by id, and systems whose ids it does not pass, such as DS_LOCAL_ACCOUNT, stay
 * with the manager after it runs.
 */
namespace LittleEmpire2.GameLogic.DataSystem {
	public class DataSysFact
	{
		public static bool NeedReBuildDataSys = false;
		/// <summary>
		/// Each Active call directly follows the Register call for the same id, so a system is only
		/// activated once it is already held by the manager.
		/// </summary>
		public static void Build(DataSysMgr mgr)
		{
            mgr.Register(new DataSysTaskList(DataSysID.DS_TASKLIST));
            mgr.Register(new DataSysBattleGrid(DataSysID.DS_BATTLE));
			mgr.Register(new DataSysCharacter(DataSysID.DS_CHARACTER));
			mgr.Register(new DataSysFormantion(DataSysID.DS_FORMATION));
			mgr.Register(new DataSysBuildings(DataSysID.DS_BUILDINGS));
			mgr.Active(DataSysID.DS_BUILDINGS);
			// DataSysFormantion reads this system to build its PlayerPrefs keys, and Clear does
			// not unregister it.
			mgr.Register(new DataSysLocalAccount(DataSysID.DS_LOCAL_ACCOUNT));
			mgr.Register(new DataSysWarrior(DataSysID.DS_WARRIOR));
			mgr.Register(new DataSysUser(DataSysID.DS_USER));
			mgr.Active(DataSysID.DS_USER);
			mgr.Register(new DataSysFriends(DataSysID.DS_FRIENDS));
			mgr.Register(new DataSysBattleList(DataSysID.DS_BATTLELIST));
			mgr.Active (DataSysID.DS_BATTLELIST);
			mgr.Register(new DataSysNet(DataSysID.DS_NET));
			mgr.Active(DataSysID.DS_NET);
			mgr.Register(new DataSysSoldierRecruitment(DataSysID.DS_SOLDIERRECRUITMENT));
			mgr.Active(DataSysID.DS_SOLDIERRECRUITMENT);
			mgr.Register(new DataSysSoldierUpgrade(DataSysID.DS_SOLDIERUPGRADE));
			mgr.Register(new DataSysHeroScienceUpgrade(DataSysID.DS_SCIENCEUPGRADE));
			mgr.Register(new DataSysBuildingCreate(DataSysID.DS_BUILDINGCREATE));
			mgr.Register(new DataSysShop(DataSysID.DS_SHOP));
			mgr.Active(DataSysID.DS_SHOP);
			mgr.Register(new DataSysItem(DataSysID.DS_ITEM));
			mgr.Active(DataSysID.DS_ITEM);
			mgr.Register(new DataSysCommon(DataSysID.DS_COMMON));
			mgr.Register(new DataSysMail(DataSysID.DS_MAIL));
			mgr.Register(new DataSysPlayBackData(DataSysID.DS_PLAYBACK));
			mgr.Register(new DataSysAlliance(DataSysID.DS_ALLIANCE));
			mgr.Register(new DataSysAdventure(DataSysID.DS_ADVENTURE));
			// Registered but not activated; its data arrives through UpdateData.
			mgr.Register(new DataSysEventAdventure(DataSysID.DS_EVENT_ADVENTURE));
			mgr.Register(new DataSysEmbattle(DataSysID.DS_EMBATTLE));
			mgr.Register(new DataSysRevenge(DataSysID.DS_REVENGE));		
			mgr.Register(new DataSysTalk(DataSysID.DS_TALK));
			mgr.Register(new DataSysAllianceInstanceReward(DataSysID.DS_ALLIANCEINSTANCEREWARD));
			mgr.Register(new DataSysRune(DataSysID.DS_RUNE));
            mgr.Register(new DataSysChickenRun(DataSysID.DS_CHICKEN_RUN));
			mgr.Register (new DataSysAbyss(DataSysID.DS_ABYSS));
			mgr.Register(new DataSysRandomEvent(DataSysID.DS_RANDOM_EVENT));
		}
		
		/// <summary>
		/// Unregisters by id in roughly the order Build uses; an id passed here must already be
		/// registered by Build.
		/// </summary>
		public static void Clear(DataSysMgr mgr)
		{
            mgr.UnRegister(DataSysID.DS_TASKLIST);
			mgr.UnRegister(DataSysID.DS_BATTLE);
			mgr.UnRegister(DataSysID.DS_CHARACTER);
			mgr.UnRegister(DataSysID.DS_FORMATION);
			mgr.UnRegister(DataSysID.DS_BUILDINGS);
			mgr.UnRegister(DataSysID.DS_WARRIOR);
			mgr.UnRegister(DataSysID.DS_USER);
			mgr.UnRegister(DataSysID.DS_FRIENDS);
			mgr.UnRegister(DataSysID.DS_BATTLELIST);
			mgr.UnRegister(DataSysID.DS_NET);
			mgr.UnRegister(DataSysID.DS_SOLDIERRECRUITMENT);
			mgr.UnRegister(DataSysID.DS_SOLDIERUPGRADE);		
			mgr.UnRegister(DataSysID.DS_SCIENCEUPGRADE);
			mgr.UnRegister(DataSysID.DS_BUILDINGCREATE);
			mgr.UnRegister(DataSysID.DS_SHOP);
			mgr.UnRegister(DataSysID.DS_ITEM);
			mgr.UnRegister(DataSysID.DS_COMMON);
			mgr.UnRegister(DataSysID.DS_MAIL);
			mgr.UnRegister(DataSysID.DS_PLAYBACK);
			mgr.UnRegister(DataSysID.DS_ALLIANCE);
			mgr.UnRegister(DataSysID.DS_ADVENTURE);
			mgr.UnRegister(DataSysID.DS_EVENT_ADVENTURE);
			mgr.UnRegister(DataSysID.DS_EMBATTLE);
			mgr.UnRegister(DataSysID.DS_REVENGE);
			mgr.UnRegister(DataSysID.DS_TALK);
			mgr.UnRegister(DataSysID.DS_ALLIANCEINSTANCEREWARD);
			mgr.UnRegister(DataSysID.DS_RUNE);
			mgr.UnRegister(DataSysID.DS_ABYSS);
			mgr.UnRegister(DataSysID.DS_RANDOM_EVENT);
        }
	}
}
