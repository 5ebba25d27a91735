using System.Collections.Generic;
using System.Linq;
using config;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// The adventure chapters (instances) with their normal and elite levels, kept in chapter ID
	/// order, and the art configs their levels use. On the adventure map the chapters lie on
	/// islands, ChaptersPerIsland to an island, in chapter order.
	/// </summary>
	public class InstanceConfigManager
	{
		public const int ChaptersPerIsland = 3;

		SortedList<int, InstanceConfig> instanceConfigs = new SortedList<int, InstanceConfig>();
		Dictionary<int, InstanceLevelConfig> levelConfigs = new Dictionary<int, InstanceLevelConfig>();
		Dictionary<int, InstanceArtConfig> artConfigs = new Dictionary<int, InstanceArtConfig>();
		Dictionary<int, string> instanceNameIDs = new Dictionary<int, string>();
		Dictionary<int, string> eliteInstanceNameIDs = new Dictionary<int, string>();

		/// <summary>
		/// Chapter IDs lie in the 81xxxxxx block; an elite chapter ID from another block keeps its
		/// low six digits and maps to the chapter with the same number.
		/// </summary>
		public static int MapEliteInstanceID(int instanceID)
		{
			return ((GlobalType)instanceID).IsAdventureChapter() ? instanceID : 81000000 + instanceID % 1000000;
		}

		public void Clear()
		{
			instanceConfigs.Clear();
			levelConfigs.Clear();
			artConfigs.Clear();
			instanceNameIDs.Clear();
			eliteInstanceNameIDs.Clear();
		}

		public void ParseAndAddNormalLevel(PBInstanceItemConf conf)
		{
			InstanceConfig instanceConfig = EnsureInstanceConfig(conf.instanceId);
			levelConfigs[conf.levelId] = instanceConfig.AddLevelByConf(conf);
			instanceNameIDs[instanceConfig.ID] = conf.instanceNameId;
		}

		public void ParseAndAddEliteLevel(PBInstanceItemConf conf)
		{
			InstanceConfig instanceConfig = EnsureInstanceConfig(conf.instanceId);
			levelConfigs[conf.levelId] = instanceConfig.AddEliteLevelByConf(conf);
			eliteInstanceNameIDs[instanceConfig.ID] = conf.instanceNameId;
		}

		public void ParseAndAddArtConfig(PBInstanceArtConf conf)
		{
			artConfigs[conf.id] = new InstanceArtConfig(conf);
		}

		private InstanceConfig EnsureInstanceConfig(int instanceID)
		{
			int id = MapEliteInstanceID(instanceID);
			InstanceConfig config;
			if (!instanceConfigs.TryGetValue(id, out config))
			{
				config = new InstanceConfig();
				config.ID = id;
				instanceConfigs.Add(id, config);
			}
			return config;
		}

		public InstanceArtConfig GetInstanceArtConfig(int artID)
		{
			InstanceArtConfig config;
			if (!artConfigs.TryGetValue(artID, out config))
			{
				Logger.LogWarning("Failed to get instance art config of ID: " + artID);
			}
			return config;
		}

		/// <summary>
		/// Null for an unknown chapter ID.
		/// </summary>
		public InstanceConfig GetInstanceConfig(int instanceID)
		{
			InstanceConfig config;
			instanceConfigs.TryGetValue(MapEliteInstanceID(instanceID), out config);
			return config;
		}

		public InstanceConfig GetInstanceConfigByIndex(int index)
		{
			if (index < 0 || index >= instanceConfigs.Count)
			{
				Logger.LogWarning("Instance config index #" + index + " out of " + instanceConfigs.Count);
				return null;
			}
			return instanceConfigs.Values[index];
		}

		public int GetInstanceCount()
		{
			return instanceConfigs.Count;
		}

		/// <summary>
		/// -1 for an unknown chapter ID.
		/// </summary>
		public int GetInstanceIndex(int instanceID)
		{
			return instanceConfigs.IndexOfKey(MapEliteInstanceID(instanceID));
		}

		/// <summary>
		/// Null for an unknown level ID.
		/// </summary>
		public InstanceLevelConfig GetInstanceLevelConfig(int levelID)
		{
			InstanceLevelConfig config;
			levelConfigs.TryGetValue(levelID, out config);
			return config;
		}

		/// <summary>
		/// Level IDs follow each other along the normal and along the elite track; null after the
		/// last level.
		/// </summary>
		public InstanceLevelConfig GetNextLevelConfig(int levelID)
		{
			return GetInstanceLevelConfig(levelID + 1);
		}

		public InstanceLevelConfig GetNextLevelConfig(InstanceLevelConfig levelConfig)
		{
			return levelConfig == null ? null : GetNextLevelConfig(levelConfig.LevelID);
		}

		public string GetInstanceName(int instanceID)
		{
			string nameID;
			return instanceNameIDs.TryGetValue(MapEliteInstanceID(instanceID), out nameID) ? MultilanguageMgr.GetMutiText(nameID) : string.Empty;
		}

		public string GetEliteInstanceName(int instanceID)
		{
			string nameID;
			return eliteInstanceNameIDs.TryGetValue(MapEliteInstanceID(instanceID), out nameID) ? MultilanguageMgr.GetMutiText(nameID) : string.Empty;
		}

		public string GetLevelName(InstanceLevelConfig levelConfig)
		{
			return MultilanguageMgr.GetMutiText(levelConfig.NameID);
		}

		/// <summary>
		/// The stars all normal levels of the chapter can give.
		/// </summary>
		public int GetInstanceTotalStarCount(int instanceID)
		{
			InstanceConfig config = GetInstanceConfig(instanceID);
			return config == null ? 0 : config.LevelConfigDict.Values.Sum(e => e.StarCount);
		}

		public int GetEliteInstanceLevelCount(int instanceID)
		{
			InstanceConfig config = GetInstanceConfig(instanceID);
			return config == null ? 0 : config.EliteLevelConfigDict.Count;
		}

		/// <summary>
		/// The stars that open the three star chests of a chapter: a third, two thirds and all of
		/// its stars (in whole thirds, as the chest board shows them).
		/// </summary>
		public List<int> GetInstanceStarChestOpenCounts(int instanceID)
		{
			int third = GetInstanceTotalStarCount(instanceID) / 3;
			return new List<int> { third, third * 2, third * 3 };
		}

		public int GetIslandIndex(int instanceIndex)
		{
			return instanceIndex / ChaptersPerIsland;
		}

		/// <summary>
		/// Position of the chapter on its island, from 0.
		/// </summary>
		public int GetIslandSubIndex(int instanceIndex)
		{
			return instanceIndex % ChaptersPerIsland;
		}

		public int GetIslandIndexByID(int instanceID)
		{
			return GetIslandIndex(GetInstanceIndex(instanceID));
		}

		public int GetIslandSubIndexByID(int instanceID)
		{
			return GetIslandSubIndex(GetInstanceIndex(instanceID));
		}

		public int GetInstanceIndexOnIsland(int islandIndex, int subIndex)
		{
			return islandIndex * ChaptersPerIsland + subIndex;
		}

		/// <summary>
		/// The last chapter of all counts as the last of its island too.
		/// </summary>
		public bool IsLastChapterOfIsland(int instanceID)
		{
			int index = GetInstanceIndex(instanceID);
			return index >= 0 && (GetIslandSubIndex(index) == ChaptersPerIsland - 1 || index == GetInstanceCount() - 1);
		}
	}
}
