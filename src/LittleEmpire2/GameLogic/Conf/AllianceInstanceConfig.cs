using System.Collections.Generic;
using config;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// One alliance adventure island (instance) with its levels in order.
	/// </summary>
	public class AllianceInstanceConfig
	{
		public AllianceInstanceConfig(PBAllianceInstanceBaseConf pbConf)
		{
			InstanceID = pbConf.instanceId;
			NameId = pbConf.nameId;
			ResetCost = pbConf.resetCost;
			Rewards = new List<int>(pbConf.rewards);
			LevelConfigs = new List<AllianceInstanceLevelConfig>();
		}

		public int InstanceID { get; private set; }
		public string NameId { get; private set; }
		/// <summary>
		/// what opening the island again costs
		/// </summary>
		public int ResetCost { get; private set; }
		/// <summary>
		/// GIDs of the rewards the island gives out to the alliance, in order
		/// </summary>
		public List<int> Rewards { get; private set; }
		public List<AllianceInstanceLevelConfig> LevelConfigs { get; private set; }

		/// <summary>
		/// Position of the level on the island, from 0; -1 when it is not there.
		/// </summary>
		public int GetLevelIndex(int levelId)
		{
			return LevelConfigs.FindIndex(e => e.LevelId == levelId);
		}
	}
}
