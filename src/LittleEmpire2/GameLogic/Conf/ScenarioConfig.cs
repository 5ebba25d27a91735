using System.Collections.Generic;
using config;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// One scenario (a dialog played before or after a level, or by the newbie guide) built from
	/// its protobuf config. ScenarioLines is keyed by line number, from 1.
	/// </summary>
	public class ScenarioConfig
	{
		public enum PBInterlocutorType
		{
			Player = 0,
			NPC = 1,
		}

		public enum ScenarioTimePointType
		{
			eNone = 0,
			eBeginTime = 1,
			eEndTime = 2,
		}

		public ScenarioConfig(PBScenarioConf pbConf)
		{
			ScenarioID = pbConf.gid;
			LevelID = pbConf.levelId;
			TimePointType = (ScenarioTimePointType)pbConf.timePoint;
			ScenarioLines = new Dictionary<int, ScenarioLineConfig>();
			for (int i = 0; i < pbConf.lines.Count; i++)
			{
				ScenarioLines[i + 1] = new ScenarioLineConfig(pbConf.lines[i]);
			}
		}

		public int ScenarioID { get; private set; }
		/// <summary>
		/// the level the scenario is played at; 0 for one played by its ID only
		/// </summary>
		public int LevelID { get; private set; }
		public ScenarioTimePointType TimePointType { get; private set; }
		public Dictionary<int, ScenarioLineConfig> ScenarioLines { get; private set; }
	}
}
