using System;
using config;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.Conf
{
	/// <summary>
	/// Scene, colour and fog values are read through ArtConfig, not stored here.
	/// </summary>
	public class EventInstanceLevelConfig : ISceneInfo
	{
		public EventInstanceLevelConfig(PBRaidLevelConf pbConf, EventInstanceConfig config)
		{
			InstanceID = pbConf.gid;
			EventInstanceConfig = config;
			MinUserLevel = pbConf.minUserLevel;
			Difficulty = pbConf.difficulty;
			RevisionAtk = pbConf.revisionAtk;
			RevisionHp = pbConf.revisionHp;

			ArtID = pbConf.artId;
			SpecialEffectID = pbConf.specialEffectId;
			SpecialEffectLevel = pbConf.specialEffectLevel;


			Rewards = new List<PBConfReward> ();
			// rewardInfo is read as flat pairs: [type, count, type, count]. For example, [3, 100,
			// 5, 2] gives two rewards, 100 of type 3 and 2 of type 5. An odd-length list throws on
			// the last index.
			for (int i = 0; i < pbConf.rewardInfo.Count; i += 2) {
				PBConfReward conf = new PBConfReward ();
				conf.type = pbConf.rewardInfo [i];
				conf.count = pbConf.rewardInfo [i + 1];
				Rewards.Add (conf);
			}
			PlayerExp = pbConf.playerExp;
			HeroExp = pbConf.heroExp;
			ConstrainData = new List<int>(pbConf.constrainData);

			MonsterIcon = pbConf.monsterIcon;
			MonsterName = pbConf.monsterName;
			// The server's sceneDirection value is stored as is in NeedSceneRotate180.
			NeedSceneRotate180 = pbConf.sceneDirection;
		}

		/// <summary>
		/// config gid
		/// </summary>
		/// <value>The instance I.</value>
		public int InstanceID{ get; private set; }
		/// <summary>
		/// event instance config
		/// </summary>
		public EventInstanceConfig EventInstanceConfig{ get; private set; }
		/// <summary>
		/// min user level needed
		/// </summary>
		public int MinUserLevel { get; private set; }
		/// <summary>
		/// difficulty
		/// </summary>
		public int Difficulty{ get; private set; }
		/// <summary>
		/// scene
		/// </summary>
		public string Scene { get { return ArtConfig.Scene; } }
		/// <summary>
		/// scene color
		/// </summary>
		public int SceneColor { get { return ArtConfig.SceneColor; } }
		/// <summary>
		/// attack fixer
		/// </summary>
		public float RevisionAtk{ get; private set; }
		/// <summary>
		/// hp fixer
		/// </summary>
		public float RevisionHp{ get; private set; }
		/// <summary>
		/// rewards
		/// </summary>
		public List<PBConfReward> Rewards{ get; private set; }
		/// <summary>
		/// Reward for player's Exp.
		/// </summary>
		public int PlayerExp{ get; private set; }
		/// <summary>
		/// Reward for hero's erp
		/// </summary>
		public int HeroExp{ get; private set; }
		/// <summary>
		/// HP wall (default value)
		/// </summary>
		[Obsolete]
		public int WallHp{ get; private set; }
		/// <summary>
		/// config constrain data
		/// </summary>
		public List<int> ConstrainData {get; private set;}

		/// <summary>
		/// art id
		/// </summary>
		/// <value>The art I.</value>
		public int ArtID{ get; private set; }
		/// <summary>
		/// special effect
		/// </summary>
		public int SpecialEffectID{ get; private set; }
		/// <summary>
		/// special effect level
		/// </summary>
		public int SpecialEffectLevel{ get; private set; }
		/// <summary>
		/// Monster icon name
		/// </summary>
		public string MonsterIcon{ get; private set; }

		/// <summary>
		/// monster name
		/// </summary>
		public string MonsterName{ get; private set; }

		/// <summary>
		/// scene fog color
		/// </summary>
		public List<int> FogColor { get { return ArtConfig.FogColors; } }

		/// <summary>
		/// scene fog start
		/// </summary>
		public float FogStart { get { return ArtConfig.FogStart; } }

		/// <summary>
		/// scene fog end
		/// </summary>
		public float FogEnd { get { return ArtConfig.FogEnd; } }

		public int NeedSceneRotate180{
			get;
			private set;
		}

		private InstanceArtConfig artConfig;

		/// <summary>
		/// art config
		/// </summary>
		/// <returns>The art config.</returns>
		public InstanceArtConfig ArtConfig {
			// Looked up on first access and cached. A null result is not cached, so the lookup is
			// retried on every access, and the Scene, colour and fog getters then throw.
			get { return artConfig ?? (artConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceArtConfig (ArtID)); }
		}
	}
}
