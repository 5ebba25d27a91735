using System.Collections.Generic;
using config;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// The alliance adventure islands in configuration order, each with its levels.
	/// </summary>
	public class AllianceInstanceConfigManager
	{
		List<AllianceInstanceConfig> islandConfigs = new List<AllianceInstanceConfig>();

		/// <summary>
		/// Replaces everything held before. A level of an island not in the base list is dropped.
		/// </summary>
		public void InitConfig(List<PBAllianceInstanceBaseConf> baseConfList, List<PBAllianceInstanceConf> levelConfList)
		{
			islandConfigs.Clear();
			foreach (PBAllianceInstanceBaseConf baseConf in baseConfList)
			{
				islandConfigs.Add(new AllianceInstanceConfig(baseConf));
			}
			foreach (PBAllianceInstanceConf levelConf in levelConfList)
			{
				AllianceInstanceConfig island = GetIslandConfigByInstanceId(levelConf.instanceId);
				if (island == null)
				{
					Logger.LogWarning("Alliance instance level #" + levelConf.levelId + " names unknown instance #" + levelConf.instanceId);
					continue;
				}
				island.LevelConfigs.Add(new AllianceInstanceLevelConfig(levelConf, island.LevelConfigs.Count));
			}
		}

		/// <summary>
		/// Null for an index past the last island.
		/// </summary>
		public AllianceInstanceConfig GetIslandConfig(int index)
		{
			return (index >= 0 && index < islandConfigs.Count) ? islandConfigs[index] : null;
		}

		public AllianceInstanceConfig GetIslandConfigByInstanceId(int instanceId)
		{
			return islandConfigs.Find(e => e.InstanceID == instanceId);
		}

		/// <summary>
		/// -1 for an index past the last island.
		/// </summary>
		public int ConvertIndex2InstId(int index)
		{
			AllianceInstanceConfig config = GetIslandConfig(index);
			return config == null ? -1 : config.InstanceID;
		}
	}
}
