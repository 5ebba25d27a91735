using System.Collections.Generic;
using config;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// One level of an alliance adventure island built from its protobuf config. Its fog is not
	/// configured.
	/// </summary>
	public class AllianceInstanceLevelConfig : ISceneInfo
	{
		public AllianceInstanceLevelConfig(PBAllianceInstanceConf pbConf, int index)
		{
			LevelId = pbConf.levelId;
			InstanceID = pbConf.instanceId;
			Index = index;
			NameID = pbConf.nameId;
			DescID = pbConf.descId;
			MonsterGID = pbConf.monsterGid;
			MonsterIcon = pbConf.monsterIcon;
			MonsterName = pbConf.monsterName;
			SoldierType = pbConf.soldierType;
			WallHp = pbConf.wallHp;
			Scene = pbConf.scene;
			SceneColor = pbConf.sceneColor;
			NeedSceneRotate180 = pbConf.sceneDirection;
			Drop = new List<int>(pbConf.drop);
			Opponent = new List<int>(pbConf.opponent);
		}

		public int LevelId { get; private set; }
		public int InstanceID { get; private set; }
		/// <summary>
		/// position on the island, from 0
		/// </summary>
		public int Index { get; private set; }
		public string NameID { get; private set; }
		public string DescID { get; private set; }
		public int MonsterGID { get; private set; }
		public string MonsterIcon { get; private set; }
		public string MonsterName { get; private set; }
		public int SoldierType { get; private set; }
		public int WallHp { get; private set; }
		public string Scene { get; private set; }
		public int SceneColor { get; private set; }
		public int NeedSceneRotate180 { get; private set; }
		/// <summary>
		/// GIDs of the items the level can drop
		/// </summary>
		public List<int> Drop { get; private set; }
		/// <summary>
		/// the opponents in flat groups of four: gid, level, upgrade, star
		/// </summary>
		public List<int> Opponent { get; private set; }
		public List<int> FogColor { get { return null; } }
		public float FogStart { get { return 0f; } }
		public float FogEnd { get { return 0f; } }
	}
}
