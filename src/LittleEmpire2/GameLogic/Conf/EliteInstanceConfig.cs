using System.Collections.Generic;
using config;
using view;

namespace LittleEmpire2.GameLogic.Conf {
	/// <summary>
	/// Immutable view of one elite stage built from its protobuf config; fog and rotation members
	/// are never assigned here, so they keep their defaults (null list, 0).
	/// </summary>
	public class EliteInstanceConfig : ISceneInfo
	{
		public EliteInstanceConfig(PBEliteInstanceConf config)
		{
			this.InstanceID = config.instanceId;
			this.NameID = config.nameId;
			this.DescriptionID = config.descriptionId;
			this.EnterStage = config.enterStage;
			this.MonsterIcon = config.monsterIcon;
			this.MonsterName = config.monsterName;
			this.MonsterID = config.monsterId;
			this.WallHp = config.wallHp;
			this.Scene = config.scene;
			this.SceneColor = config.sceneColor;
			this.RevisionAtk = config.revisionAtk;
			this.RevisionHP = config.revisionHp;
			this.StaminaCost = config.staminaCost;
			this.PlayerExp = config.playerExp;
			this.HeroExp = config.heroExp;
			this.Gold = config.gold;
			// Copied into a new list so later changes to the protobuf message do not alter this
			// config.
			constrainData = new List<int>();
			constrainData.AddRange(config.constrainData);
			Rewards = new List<PBViewReward>();
			// Rewards are converted once at construction; later changes to the reward conversion
			// do not reach configs already built.
			Rewards.AddRange (App.Game.ConfigureMgr.ConvertToViewReward(config.reward));

		}

		/// <summary>
		/// config GID
		/// </summary>
		public int InstanceID { get; private set; }
		/// <summary>
		/// name lang ID
		/// </summary>
		public string NameID { get; private set; }
		/// <summary>
		/// description lang ID
		/// </summary>
		public string DescriptionID { get; private set; }
		/// <summary>
		/// user level needed
		/// </summary>
		public int EnterStage { get; private set; }
		/// <summary>
		/// monster icon name
		/// </summary>
		public string MonsterIcon { get; private set; }
		/// <summary>
		/// monster name
		/// </summary>
		public string MonsterName { get; private set; }
		/// <summary>
		/// monster art config ID
		/// </summary>
		public int MonsterID { get; private set; }
		/// <summary>
		/// member HP
		/// </summary>
		public int WallHp { get; private set; }
		/// <summary>
		/// Model bundle name
		/// </summary>
		public string Scene { get; private set; }
		/// <summary>
		/// scene model color
		/// </summary>
		public int SceneColor { get; private set; }
		/// <summary>
		/// factor to fix monster's attack, 1 for 100%
		/// </summary>
		public float RevisionAtk { get; private set; }
		/// <summary>
		/// factor to fix monster's hp, 1 for 100%
		/// </summary>
		public float RevisionHP { get; private set; }
		/// <summary>
		/// required stamina
		/// </summary>
		public int StaminaCost { get; private set; }
		/// <summary>
		/// exp for user's exp-bar reward
		/// </summary>
		public int PlayerExp { get; private set; }
		/// <summary>
		/// exp for each mem
		/// </summary>
		public int HeroExp { get; private set; }
		/// <summary>
		/// gold as config
		/// </summary>
		public int Gold { get; private set; }
		/// <summary>
		/// rewards
		/// </summary>
		public List<PBViewReward> Rewards { get; private set; }
		/// <summary>
		/// color
		/// </summary>
		public List<int> FogColor { get; private set;}

		/// <summary>
		/// start
		/// </summary>
		public float FogStart { get; private set; }
		/// <summary>
		/// end
		/// </summary>
		public float FogEnd { get; private set;}
		/// <summary>
		/// 是否需要旋轉180度
		/// </summary>
		public int NeedSceneRotate180{
			// Never set in this class, so it always reads 0.
			get;
			private set;
		}

		/// <summary>
		/// config constrain data
		/// </summary>
		public List<int> constrainData { get; private set; }
	}
}
