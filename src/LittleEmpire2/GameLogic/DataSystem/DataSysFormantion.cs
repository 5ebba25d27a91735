/*
 * Saves, loads and rebuilds hero formations, keyed per account, server and formation index. A
 * formation's hero data is a flat list of four longs per hero: server id, type, left grid and top
 * grid. SaveFormationToDisk writes that list and the formation's name as two PlayerPrefs strings,
 * and LoadFormation reads them back. Warrior layout data is never stored.
 * GenerateFormantionByActorList collects the player's heroes from the current scene, and
 * ParseDataToFormationList expands a layout into FormationElement records.
 */
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
	/// <summary>
	/// One placed unit: the ids of the character plus its column and row, taken from LeftGrid and
	/// TopGrid for heroes.
	/// </summary>
	public class FormationElement
	{
		public SelectCharacterIDs iddata;
		public int col;
		public int row;
		public FormationElement(SelectCharacterIDs IDs, int c, int r)
		{
			iddata = IDs;
			col = c;
			row = r;
		}
	}

	public class DataSysFormantion : DataSys
	{
		private const string FormantionFileName = "formantion";
        /// <summary>
        /// Slot 20 is reserved for the chicken run protect formation, and the two wrappers below
        /// use only this slot.
        /// </summary>
        private const int chickenRunFormationIndex = 20; //百万boss布阵编号

        /// <summary>
        /// Slots of the cross arena formations. Attack and defence keep their three formations in
        /// the same slots, 21 to 23, where the battle frame saves the one chosen.
        /// </summary>
        public enum FormationType
        {
            CrossArena1 = 21,
            CrossArena2 = 22,
            CrossArena3 = 23,
            CrossArenaDef1 = 21,
            CrossArenaDef2 = 22,
            CrossArenaDef3 = 23,
        }
		private string formationStringResult;
		public DataSysFormantion(int id) : base(id) {}

		/// <summary>
		/// Creates the record folder for the current user id as a side effect, and needs DS_USER to
		/// be registered with its ViewUser set.
		/// </summary>
		public string GetLocalAccountFormationPath()
		{
			DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			string path = ResourceMgr.LocalResPath + "record/" + dsUser.ViewUser.userInfo.id + "/";
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			return path;
		}

        public void SaveChickenProtectFormationToDisk()
        {
            SaveFormationToDisk(chickenRunFormationIndex, false);
        }

        public PBViewLayout GetChickenProtectFormation()
        {
            return LoadFormation(chickenRunFormationIndex);
        }

		/// <summary>
		/// For example, account 1234 on server 5 with index 20 gives the key
		/// "1234@5:formantion20.data". Without a local account system both ids stay 0, giving
		/// "0@0:formantion20.data".
		/// </summary>
		private string GetStorageKeyForCurrentUser(int formationIndex)
		{
			long lastLoginedAccountId = 0L;
			int lastLoginedServerId = 0;

			DataSysLocalAccount dsLocalAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
			if (dsLocalAccount != null)
			{
				lastLoginedAccountId = dsLocalAccount.GetLastLoginedAccountID();
				lastLoginedServerId = dsLocalAccount.GetLastLoginServerID();
			}

			return string.Format("{0}@{1}:{2}{3}.data", lastLoginedAccountId, lastLoginedServerId, FormantionFileName, formationIndex);
		}

		private string GetNameStorageKeyForCurrentUser(int formationIndex)
		{
			return GetStorageKeyForCurrentUser(formationIndex)+".name";
		}

		/// <summary>
		/// A null formation is rebuilt from the scene. The name is always overwritten with
		/// formatinName, so a caller that passes a formation but no name saves it with an empty
		/// name.
		/// </summary>
		public PBViewLayout SaveFormationToDisk(int formationIndex, bool updateCarriedHeros, PBViewLayout formation = null, string formatinName = "")
		{
			if(null == formation)
			{
				formation = GenerateFormantionByActorList();
			}
            formation.name = formatinName;

			string key = GetStorageKeyForCurrentUser(formationIndex);
			string nameKey = GetNameStorageKeyForCurrentUser(formationIndex);

			// Only heroLayoutData is serialized, so a formation loaded later has an empty warrior
			// layout.
			string value = SysUtil.LongListToString(formation.heroLayoutData);
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.SetString(nameKey, formation.name);

			if (updateCarriedHeros)
			{
				//给战斗总结界面设置玩家派出去的英雄（此处有瑕疵，如果战斗界面在关闭过程中又打开了布阵界面，保存的值便不对了。）
				BattleResultFrame.carriedHeros.Clear();
				// Steps by four, so only the first long of each hero is added, which is its server
				// id.
				for (int i = 0; i < formation.heroLayoutData.Count; i += 4)
					BattleResultFrame.carriedHeros.Add(formation.heroLayoutData[i]);
			}
			return formation;
		}

		/// <summary>
		/// Deletes a file under the record folder and the PlayerPrefs keys that
		/// SaveFormationToDisk and LoadFormation use.
		/// </summary>
		public void ClearFormationFromDisk(int formationIndex)
		{
			string fCacheFilePath;
			string fileName = FormantionFileName;
			fileName += formationIndex.ToString();
			fileName += ".data";
			fCacheFilePath = GetLocalAccountFormationPath() + fileName;
			// The path sits under the folder that GetLocalAccountFormationPath has just created,
			// so the delete is attempted in an existing directory. The PlayerPrefs keys are then
			// removed whether or not a file was there.
			File.Delete(fCacheFilePath);
			PlayerPrefs.DeleteKey(GetStorageKeyForCurrentUser(formationIndex));
			PlayerPrefs.DeleteKey(GetNameStorageKeyForCurrentUser(formationIndex));
		}

		public PBViewLayout LoadFormation(int formationIndex)
		{
			string key = GetStorageKeyForCurrentUser(formationIndex);
			string nameKey = GetNameStorageKeyForCurrentUser(formationIndex);

			string data = PlayerPrefs.GetString(key);
			// A key that is missing or holds an empty string returns null instead of an empty
			// formation, so callers must check for null.
			if (string.IsNullOrEmpty(data))
			{
				return null;
			}

			PBViewLayout formation = new PBViewLayout();
			formation.heroLayoutData.Clear();
			formation.heroLayoutData.AddRange(SysUtil.StringToLongList(data));
			// A formation saved without a name key loads with an empty name.
			formation.name = PlayerPrefs.GetString(nameKey, string.Empty);

			return formation;
		}

		public List<FormationElement> ParseDataToFormationList(PBViewLayout formation)
		{
			List<FormationElement> elements = new List<FormationElement>();

			List<int> warriors = formation.warriorLayoutData;
			List<long> heros = formation.heroLayoutData;
			// Warriors are read three ints at a time (type, column, row) and heroes four longs at
			// a time. A list whose length is not a multiple of its stride throws an index error on
			// its last partial entry.
			for(int i = 0; i < warriors.Count; i += 3)
			{
				// Warriors carry server id 0, since only their type is stored.
				elements.Add(new FormationElement(new SelectCharacterIDs(0, warriors[i]), warriors[i+1], warriors[i+2]));
			}

			for (int i = 0; i < heros.Count; i += 4)
			{
				elements.Add(new FormationElement(new SelectCharacterIDs(heros[i], (int)heros[i + 1]), (int)heros[i + 2], (int)heros[i + 3]));
			}

			return elements;
		}

		public PBViewLayout GenerateFormantionByActorList()
		{
			PBViewLayout formation = new PBViewLayout();
			formation.heroLayoutData.Clear();
			formation.warriorLayoutData.Clear();

			// The heroes the embattle operation placed on the grid.
			List<LogicObj> characters = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_TEMP_WARRIOR);
			// Keeps only objects that have a character data component, belong to the player's army
			// and are heroes. A hero with server id 77, type 3 at grid (2, 5) adds 77, 3, 2, 5 to
			// the list.
			foreach(LogicObj c in characters)
			{
				CharacterDataComp data = c.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
				if(null != data && data.isMyArmy)
				{
					if(data.IsHero)
					{
						formation.heroLayoutData.Add(data.ServerId);
						formation.heroLayoutData.Add(data.Type);
						formation.heroLayoutData.Add((int)data.LeftGrid);
						formation.heroLayoutData.Add((int)data.TopGrid);
					}
				}
			}

			return formation;
		}
	}
}
