using System.Collections.Generic;
using config;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// One abyss floor built from its protobuf config. Its fog is not configured.
	/// </summary>
	public class AbyssInstanceLevelConfig : ISceneInfo
	{
		public AbyssInstanceLevelConfig(PBAbyssInstanceConf pbConf)
		{
			LevelID = pbConf.levelId;
			InstanceID = pbConf.instanceId;
			Type = pbConf.type;
			NameID = pbConf.nameId;
			DescID = pbConf.descId;
			Gold = pbConf.gold;
			MonsterGid = pbConf.monsterGid;
			MonsterIcon = pbConf.monsterIcon;
			MonsterName = pbConf.monsterName;
			Scene = pbConf.scene;
			SceneColor = pbConf.sceneColor;
			NeedSceneRotate180 = pbConf.sceneDirection;
			Drops = new List<int>(pbConf.drops);

			// opponentInfo is read as flat groups of four: gid, level, upgrade, star.
			OpponentInfoList = new List<InstanceLevelConfig.OpponentInfo>();
			for (int i = 0; i + 3 < pbConf.opponentInfo.Count; i += 4)
			{
				OpponentInfoList.Add(new InstanceLevelConfig.OpponentInfo
				{
					Gid = pbConf.opponentInfo[i],
					Level = pbConf.opponentInfo[i + 1],
					Upgrade = pbConf.opponentInfo[i + 2],
					Star = pbConf.opponentInfo[i + 3],
				});
			}
		}

		public int LevelID { get; private set; }
		public int InstanceID { get; private set; }
		/// <summary>
		/// a PBAbyssInstanceConf.PBAbyssInstanceType value
		/// </summary>
		public int Type { get; private set; }
		public string NameID { get; private set; }
		public string DescID { get; private set; }
		public int Gold { get; private set; }
		public int MonsterGid { get; private set; }
		public string MonsterIcon { get; private set; }
		public string MonsterName { get; private set; }
		public string Scene { get; private set; }
		public int SceneColor { get; private set; }
		public int NeedSceneRotate180 { get; private set; }
		/// <summary>
		/// GIDs of the items the floor can drop
		/// </summary>
		public List<int> Drops { get; private set; }
		public List<InstanceLevelConfig.OpponentInfo> OpponentInfoList { get; private set; }
		public List<int> FogColor { get { return null; } }
		public float FogStart { get { return 0f; } }
		public float FogEnd { get { return 0f; } }
	}
}
