using System.Collections.Generic;
using config;
using view;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// One adventure level, normal or elite, built from its protobuf config. Scene, colour and fog
	/// are read through ArtConfig.
	/// </summary>
	public class InstanceLevelConfig : ISceneInfo
	{
		/// <summary>
		/// A hero of the level's army.
		/// </summary>
		public class OpponentInfo
		{
			public int Gid;
			public int Level;
			public int Upgrade;
			public int Star;
		}

		public void Parse(PBInstanceItemConf conf)
		{
			LevelID = conf.levelId;
			// Elite levels name their elite instance; the level belongs to its chapter.
			InstanceID = InstanceConfigManager.MapEliteInstanceID(conf.instanceId);
			Index = conf.index;
			Type = conf.type;
			NameID = conf.nameId;
			DescriptionID = conf.descriptionId;
			OpenLevelID = conf.openLevelId;
			MinUserLevel = conf.minUserLevel;
			StarCount = conf.starCount;
			MaxPlayCount = conf.maxPlayCount;
			RefreshCount = conf.refreshCount;
			StaminaCost = conf.staminaCost;
			PlayerExp = conf.playerExp;
			HeroExp = conf.heroExp;
			Gold = conf.gold;
			MonsterID = conf.monsterId;
			BossID = conf.bossId;
			MonsterIcon = conf.monsterIcon;
			MonsterName = conf.monsterName;
			SoldierType = conf.soldierType;
			WallHp = conf.wallHp;
			EnterStage = conf.enterStage;
			RevisionAtk = conf.revisionAtk;
			RevisionHP = conf.revisionHp;
			SpecialEffectID = conf.specialEffectId;
			SpecialEffectLevel = conf.specialEffectLevel;
			ArtID = conf.artId;
			NeedSceneRotate180 = conf.sceneDirection;

			Rewards = App.Game.ConfigureMgr.ConvertToViewReward(conf.reward) ?? new List<PBViewReward>();

			// opponentInfo is read as flat groups of four: gid, level, upgrade, star.
			Opponents = new List<OpponentInfo>();
			for (int i = 0; i + 3 < conf.opponentInfo.Count; i += 4)
			{
				Opponents.Add(new OpponentInfo
				{
					Gid = conf.opponentInfo[i],
					Level = conf.opponentInfo[i + 1],
					Upgrade = conf.opponentInfo[i + 2],
					Star = conf.opponentInfo[i + 3],
				});
			}
		}

		public int LevelID { get; private set; }
		/// <summary>
		/// ID of the chapter the level is in
		/// </summary>
		public int InstanceID { get; private set; }
		/// <summary>
		/// position in the chapter, from 1
		/// </summary>
		public int Index { get; private set; }
		public PBInstanceItemConf.PBInstanceType Type { get; private set; }
		/// <summary>
		/// Normal levels lie in the adventure level block; the rest are elite levels.
		/// </summary>
		public bool IsNormalLevel
		{
			get { return ((GlobalType)LevelID).IsAdventureLevel(); }
		}
		public string NameID { get; private set; }
		public string DescriptionID { get; private set; }
		/// <summary>
		/// the normal level that opens this elite level
		/// </summary>
		public int OpenLevelID { get; private set; }
		public int MinUserLevel { get; private set; }
		/// <summary>
		/// stars the level can give
		/// </summary>
		public int StarCount { get; private set; }
		public int MaxPlayCount { get; private set; }
		public int RefreshCount { get; private set; }
		public int StaminaCost { get; private set; }
		public int PlayerExp { get; private set; }
		public int HeroExp { get; private set; }
		public int Gold { get; private set; }
		public int MonsterID { get; private set; }
		public int BossID { get; private set; }
		public string MonsterIcon { get; private set; }
		public string MonsterName { get; private set; }
		public int SoldierType { get; private set; }
		public int WallHp { get; private set; }
		public int EnterStage { get; private set; }
		public float RevisionAtk { get; private set; }
		public float RevisionHP { get; private set; }
		public int SpecialEffectID { get; private set; }
		public int SpecialEffectLevel { get; private set; }
		public List<PBViewReward> Rewards { get; private set; }
		public List<OpponentInfo> Opponents { get; private set; }
		public int ArtID { get; private set; }
		public int NeedSceneRotate180 { get; private set; }

		public string Scene { get { return ArtConfig.Scene; } }
		public int SceneColor { get { return ArtConfig.SceneColor; } }
		public List<int> FogColor { get { return ArtConfig.FogColors; } }
		public float FogStart { get { return ArtConfig.FogStart; } }
		public float FogEnd { get { return ArtConfig.FogEnd; } }

		private InstanceArtConfig artConfig;

		public InstanceArtConfig ArtConfig
		{
			get { return artConfig ?? (artConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceArtConfig(ArtID)); }
		}
	}
}
