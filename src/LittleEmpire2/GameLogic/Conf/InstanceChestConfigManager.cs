/*
 * Keeps chest configs keyed by instance ID.
 */
using System.Collections.Generic;
using config;

namespace LittleEmpire2.GameLogic.Conf
{
	public class InstanceChestConfigManager
	{
		public Dictionary<int,InstanceChestConfig> ChestConfigDict = new Dictionary<int, InstanceChestConfig>();

		public InstanceChestConfigManager ()
		{
		}

		public void Clear()
		{
			ChestConfigDict.Clear ();
		}

		public void AddConfig(PBStarChestConf conf)
		{
			// Indexer assignment replaces an existing entry for the same instance ID instead of
			// throwing as Add would.
			ChestConfigDict [conf.instanceId] = new InstanceChestConfig (conf);
		}
	}
}
