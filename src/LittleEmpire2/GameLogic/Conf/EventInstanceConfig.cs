/*
 * Wraps one raid configuration record. It copies the record's scalar fields and turns each of its
 * level records into a level config that points back to this object. GetLevelConfig picks a level
 * entry by user level and difficulty, and logs a warning and returns null when no entry qualifies.
 */
using System;
using config;
using System.Collections.Generic;

using System.Linq;


namespace LittleEmpire2.GameLogic.Conf
{
	public class EventInstanceConfig
	{
		public EventInstanceConfig(PBRaidConf pbConf)
		{
			EventInstanceID = pbConf.gid;
			Type = pbConf.type;
			NameID = pbConf.nameId;
			OpenTimeTextID = pbConf.openTimeTextId;
			StaminaCost = pbConf.staminaCost;
			DescriptionID = pbConf.descriptionId;
			HeroGID = pbConf.heroId;
			TextID = pbConf.textId;
			BelongType = pbConf.belong;
			// Passing this lets each level config reach its parent. It runs after every other
			// field is set, so the parent is fully filled in when the children are built.
			LevelConfigList = pbConf.levelConfs.Select (e => new EventInstanceLevelConfig(e, this)).ToList ();
		}

		public int EventInstanceID{ get; private set; }
		public int Type{ get; private set; }
		public string NameID{ get; private set; }
		public string OpenTimeTextID{ get; private set; }
		public int StaminaCost{ get; private set; }
		public string DescriptionID{ get; private set; }
		public int HeroGID{ get; private set; }
		public string TextID{ get; private set; }
		public int BelongType { get; private set; }

		public List<EventInstanceLevelConfig> LevelConfigList{ get; private set; }


		public EventInstanceLevelConfig GetLevelConfig(int level, int difficulty = 0)
		{
			// Find returns the first qualifying entry in list order, not the closest level. With
			// entries whose MinUserLevel is 1 and then 20, and level 25, the level-1 entry wins.
			var config = LevelConfigList.Find (e => e.MinUserLevel <= level && e.Difficulty == difficulty);
			if (config == null) {
				Logger.LogWarning ("Failed to load event instance config, user level: " + level + ", difficulty: " + difficulty);
			}
			return config;
		}
	}
}
