using System.Collections.Generic;
using config;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// The scenarios by ID, and by level and time point for the ones a level plays.
	/// </summary>
	public class ScenarioConfigManager
	{
		Dictionary<int, ScenarioConfig> configs = new Dictionary<int, ScenarioConfig>();
		Dictionary<KeyValuePair<int, int>, ScenarioConfig> levelConfigs = new Dictionary<KeyValuePair<int, int>, ScenarioConfig>();

		/// <summary>
		/// Replaces everything held before.
		/// </summary>
		public void ParseConfig(List<PBScenarioConf> pbConfList)
		{
			configs.Clear();
			levelConfigs.Clear();
			foreach (PBScenarioConf pbConf in pbConfList)
			{
				ScenarioConfig config = new ScenarioConfig(pbConf);
				configs[config.ScenarioID] = config;
				if (config.LevelID != 0)
				{
					levelConfigs[new KeyValuePair<int, int>(config.LevelID, (int)config.TimePointType)] = config;
				}
			}
		}

		/// <summary>
		/// Null when the scenario ID is unknown.
		/// </summary>
		public ScenarioConfig QueryConfig(int scenarioID)
		{
			ScenarioConfig config;
			configs.TryGetValue(scenarioID, out config);
			return config;
		}

		/// <summary>
		/// The scenario played at the level's begin (1) or end (2); null when it has none.
		/// </summary>
		public ScenarioConfig QueryConfig(int levelID, int timePoint)
		{
			ScenarioConfig config;
			levelConfigs.TryGetValue(new KeyValuePair<int, int>(levelID, timePoint), out config);
			return config;
		}
	}
}
