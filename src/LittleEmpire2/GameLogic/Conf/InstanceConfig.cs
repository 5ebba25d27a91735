/*
 * Groups the normal and elite level configs of one instance, each in a dictionary keyed by level
 * ID. It tracks the lowest and highest level ID added to each dictionary. Both add methods parse
 * the message into a new InstanceLevelConfig. MinUserLevel and MinEliteUserLevel read the entry at
 * the lowest ID, so at least one level of that kind must be added first.
 */
using System.Collections.Generic;
using config;

using UnityEngine;

namespace LittleEmpire2.GameLogic.Conf
{
	public class InstanceConfig
	{
		public Dictionary<int, InstanceLevelConfig> LevelConfigDict = new Dictionary<int, InstanceLevelConfig> ();
		public Dictionary<int, InstanceLevelConfig> EliteLevelConfigDict = new Dictionary<int, InstanceLevelConfig> ();

		private int instanceID = 0;

		public InstanceConfig ()
		{
			// The extreme starting values make the first added level set both bounds; a first ID
			// of 1003 makes min and max 1003.
			MinEliteLevelID = MinLevelID = int.MaxValue;
			MaxEliteLevelID = MaxLevelID = int.MinValue;
		}

		/// <summary>
		/// actually instance ID
		/// </summary>
		/// <value>The I.</value>
		public int ID {
			// The getter returns the stored value mapped through
			// InstanceConfigManager.MapEliteInstanceID, while the setter stores the raw value.
			get { return InstanceConfigManager.MapEliteInstanceID (instanceID); }
			set { instanceID = value; }
		}

		/// <summary>
		/// Minimum level ID
		/// </summary>
		/// <value>The minimum level I.</value>
		public int MinLevelID { get; private set; }

		public int MaxLevelID { get; private set; }

		public int MinEliteLevelID { get; private set; }

		public int MaxEliteLevelID { get; private set; }

		public InstanceLevelConfig AddLevelByConf (PBInstanceItemConf conf)
		{
			// A repeated levelId replaces the dictionary entry, and the bounds stay correct since
			// they depend only on the ID.
			var levelConfig = this.LevelConfigDict [conf.levelId] = new InstanceLevelConfig ();
			levelConfig.Parse (conf);
			if (conf.levelId < this.MinLevelID) {
				this.MinLevelID = conf.levelId;
			}
			if (conf.levelId > this.MaxLevelID) {
				this.MaxLevelID = conf.levelId;
			}
			return levelConfig;
		}

		public InstanceLevelConfig AddEliteLevelByConf (PBInstanceItemConf conf)
		{
			var levelConfig = this.EliteLevelConfigDict [conf.levelId] = new InstanceLevelConfig ();
			levelConfig.Parse (conf);
			if (conf.levelId < this.MinEliteLevelID) {
				this.MinEliteLevelID = conf.levelId;
			}
			if (conf.levelId > this.MaxEliteLevelID) {
				this.MaxEliteLevelID = conf.levelId;
			}
			return levelConfig;
		}

		public int MinUserLevel {
			// With no level added, MinLevelID is still int.MaxValue and the dictionary lookup
			// throws KeyNotFoundException.
			get { return LevelConfigDict [MinLevelID].MinUserLevel; }
		}

		public int MinEliteUserLevel {
			get { return EliteLevelConfigDict [MinEliteLevelID].MinUserLevel; }
		}
	}
}
