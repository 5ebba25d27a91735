/*
 * Collects one instance's star-chest rewards as an ordered list of reward tiers, one inner list
 * per tier.
 */
using System.Collections.Generic;
using config;

namespace LittleEmpire2.GameLogic.Conf
{
	public class InstanceChestConfig
	{
		public int InstanceID;
		public List<List<PBConfReward>> Rewards = new List<List<PBConfReward>>();

		public InstanceChestConfig(PBStarChestConf conf)
		{
			InstanceID = conf.instanceId;
			// Tiers are nested: level 1 is added only if level 0 was, and level 2 only if level 1
			// was. With levels 0 and 2 set but not level 1, Rewards holds one tier.
			if (conf.hasLevel0Specified && conf.hasLevel0)
            {
                Rewards.Add(conf.level0Reward);
                if (conf.hasLevel1Specified && conf.hasLevel1)
                {
				    Rewards.Add(conf.level1Reward);
                    if (conf.hasLevel2Specified && conf.hasLevel2)
                    {
					    Rewards.Add(conf.level2Reward);
                    }
                }
            }
		}
	}
}
