using System;
using System.Collections.Generic;
using config;
using System.Linq;
using view;

namespace LittleEmpire2.GameLogic.Conf {

	/// <summary>
	/// EliteInstanceConfig configuration manager
	/// </summary>
	public class EliteInstanceConfigManager
	{
		/// <summary>
		/// Configs stay ordered by instance ID, which makes index lookups follow ID order.
		/// </summary>
		public EliteInstanceConfigManager()
		{

		}

		SortedList<int, EliteInstanceConfig> configs = new SortedList<int, EliteInstanceConfig> ();

		/// <summary>
		/// Clear
		/// </summary>
		public void Clear()
		{
			configs.Clear ();
		}


		/// <summary>
		/// add a EliteInstanceConfig to manager
		/// </summary>
		/// <param name="config">Config.</param>
		public void ParseAndAdd(PBEliteInstanceConf config)
		{
			if (config != null) {
				// Indexer assignment replaces an earlier config with the same instance ID instead
				// of throwing on duplicates.
				configs[config.instanceId] = new EliteInstanceConfig(config);
			} else {
				Logger.LogWarning ("Null elite instance config received.");
			}
		}

		/// <summary>
		/// get instance config with instance ID
		/// </summary>
		/// <returns>The config.</returns>
		/// <param name="instanceID">Instance I.</param>
		public EliteInstanceConfig GetConfig(int instanceID)
		{
			EliteInstanceConfig val = null;
            // Returns null when the ID is unknown; callers must check.
            configs.TryGetValue(instanceID, out val);
			return val;
		}

		/// <summary>
		/// Gets the config by index
		/// </summary>
		/// <returns>The config by index.</returns>
		/// <param name="index">Index.</param>
		public EliteInstanceConfig GetConfigByIndex(int index)
		{
			EliteInstanceConfig config = null;
			// A negative index passes this check and makes the indexer throw; only too-large
			// indexes get the warning and a null result.
			if (index < configs.Keys.Count) {
				config = configs [configs.Keys [index]];
			} else {
				Logger.LogWarning ("Config index #" + index + " exceeds max elite config count #" + configs.Keys.Count);
			}
			return config;
		}

		/// <summary>
		/// Gets the index by particular InstanceId.
		/// </summary>
		/// <returns>The index by instance identifier.</returns>
		/// <param name="instanceId">Instance identifier.</param>
		public int GetIndexByInstanceId (int instanceId)
		{
			// Returns -1 for an unknown ID, and otherwise the position GetConfigByIndex accepts.
			return this.configs.IndexOfKey (instanceId);

		}
	}
}
