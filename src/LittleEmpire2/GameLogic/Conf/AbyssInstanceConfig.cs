using System.Collections.Generic;
using config;
using view;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// One abyss chapter built from its protobuf config.
	/// </summary>
	public class AbyssInstanceConfig
	{
		public AbyssInstanceConfig(PBAbyssInstanceBaseConf pbConf)
		{
			InstanceID = pbConf.instanceId;
			NameID = pbConf.nameId;
			OpenLevel = pbConf.openLevel;
			OpenCost = pbConf.openCost;
			HeroChangeCount = pbConf.heroChangeCount;
			FirstReward = App.Game.ConfigureMgr.ConvertToViewReward(pbConf.firstReward);
			FullStarReward = App.Game.ConfigureMgr.ConvertToViewReward(pbConf.fullStarReward);
		}

		public int InstanceID { get; private set; }
		public string NameID { get; private set; }
		/// <summary>
		/// user level needed
		/// </summary>
		public int OpenLevel { get; private set; }
		/// <summary>
		/// the ticket item (type) and count that open the chapter
		/// </summary>
		public PBConfReward OpenCost { get; private set; }
		/// <summary>
		/// how often the heroes may be changed in one run
		/// </summary>
		public int HeroChangeCount { get; private set; }
		/// <summary>
		/// the chests' rewards: on the chapter's first pass, and with all its stars
		/// </summary>
		public List<PBViewReward> FirstReward { get; private set; }
		public List<PBViewReward> FullStarReward { get; private set; }
	}
}
