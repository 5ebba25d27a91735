using System.Collections.Generic;
using config;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// The abyss chapters in ID order, and their floors by ID and per chapter in ID order.
	/// </summary>
	public class AbyssInstanceConfigManager
	{
		SortedList<int, AbyssInstanceConfig> instanceConfigs = new SortedList<int, AbyssInstanceConfig>();
		Dictionary<int, AbyssInstanceLevelConfig> levelConfigs = new Dictionary<int, AbyssInstanceLevelConfig>();
		Dictionary<int, SortedDictionary<int, AbyssInstanceLevelConfig>> instanceLevels = new Dictionary<int, SortedDictionary<int, AbyssInstanceLevelConfig>>();

		public void ResetConfig(List<PBAbyssInstanceBaseConf> pbConfList)
		{
			instanceConfigs.Clear();
			foreach (PBAbyssInstanceBaseConf pbConf in pbConfList)
			{
				instanceConfigs[pbConf.instanceId] = new AbyssInstanceConfig(pbConf);
			}
		}

		public void ResetLevelConfig(List<PBAbyssInstanceConf> pbConfList)
		{
			levelConfigs.Clear();
			instanceLevels.Clear();
			foreach (PBAbyssInstanceConf pbConf in pbConfList)
			{
				AbyssInstanceLevelConfig config = new AbyssInstanceLevelConfig(pbConf);
				levelConfigs[config.LevelID] = config;
				GetLevelConfigSetForInstance(config.InstanceID)[config.LevelID] = config;
			}
		}

		/// <summary>
		/// Null for an unknown chapter ID.
		/// </summary>
		public AbyssInstanceConfig GetInstanceConfig(int instanceID)
		{
			AbyssInstanceConfig config;
			instanceConfigs.TryGetValue(instanceID, out config);
			return config;
		}

		public AbyssInstanceConfig GetInstanceConfigByIndex(int index)
		{
			return (index >= 0 && index < instanceConfigs.Count) ? instanceConfigs.Values[index] : null;
		}

		public int GetInstanceIndex(int instanceID)
		{
			return instanceConfigs.IndexOfKey(instanceID);
		}

		public AbyssInstanceLevelConfig GetInstanceLevelConfig(int levelID)
		{
			AbyssInstanceLevelConfig config;
			levelConfigs.TryGetValue(levelID, out config);
			return config;
		}

		/// <summary>
		/// The chapter's floor at that position, from 0; null past its last floor.
		/// </summary>
		public AbyssInstanceLevelConfig GetInstanceLevelConfig(int instanceID, int index)
		{
			SortedDictionary<int, AbyssInstanceLevelConfig> levels = GetLevelConfigSetForInstance(instanceID);
			int i = 0;
			foreach (AbyssInstanceLevelConfig config in levels.Values)
			{
				if (i++ == index)
				{
					return config;
				}
			}
			return null;
		}

		/// <summary>
		/// The chapter's floors by level ID; an empty set for a chapter without floors.
		/// </summary>
		public SortedDictionary<int, AbyssInstanceLevelConfig> GetLevelConfigSetForInstance(int instanceID)
		{
			SortedDictionary<int, AbyssInstanceLevelConfig> levels;
			if (!instanceLevels.TryGetValue(instanceID, out levels))
			{
				levels = new SortedDictionary<int, AbyssInstanceLevelConfig>();
				instanceLevels.Add(instanceID, levels);
			}
			return levels;
		}

		/// <summary>
		/// Position of the floor in its chapter, from 0; -1 when it is not there.
		/// </summary>
		public int GetLevelIndex(AbyssInstanceLevelConfig levelConfig)
		{
			int i = 0;
			foreach (int levelID in GetLevelConfigSetForInstance(levelConfig.InstanceID).Keys)
			{
				if (levelID == levelConfig.LevelID)
				{
					return i;
				}
				i++;
			}
			return -1;
		}
	}
}
