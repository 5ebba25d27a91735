/*
 * Extension helpers that read equipment and reward data from App.Game.ConfigureMgr: quality,
 * attributes, type, a quality color, and a sort priority for each reward category. A reward's
 * quality is found by testing its type against the DataSysUser category checks in a fixed order
 * and reading the matching config.
 */
using System.Collections.Generic;
using config;
using UnityEngine;
using view;
using LittleEmpire2.GameLogic.Conf;


namespace LittleEmpire2.GameLogic.DataSystem.Extension
{
	public static class PBViewEquipExtension
	{
		/// <summary>
		/// There is no null check here, so an equip gid without config throws
		/// NullReferenceException, as it does in GetConfEquipType. GetConfArtifactAttr returns an
		/// empty list in that case instead.
		/// </summary>
		public static int GetConfQuality(this PBViewEquip equip)
		{
			return App.Game.ConfigureMgr.GetEquipConf(equip.gid).quality;
		}

        public static List<PBEquipAttributeConf> GetConfArtifactAttr(this PBViewEquip equip)
		{
            PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(equip.gid);
            return null != conf ? conf.attrList : new List<PBEquipAttributeConf>();
		}

		public static int GetConfEquipType(this PBViewEquip equip)
		{
			return App.Game.ConfigureMgr.GetEquipConf(equip.gid).type;
		}
        
        /// <summary>
        /// Indexed by quality, where 1 is white, 2 green, 3 blue and 4 purple. Index 0 holds a
        /// default Color.
        /// </summary>
        private static Color[] QualityColors;

        static PBViewEquipExtension()
        {
            QualityColors = new[]
                {
                    new Color(),
                    new Color(1.0f, 1.0f, 1.0f), //white
                    new Color(0.435294118f, 0.882352941f, 0.364705882f), //green
                    new Color(0.156862745f, 0.662745098f, 0.882352941f),//blue
                    new Color(0.737254902f, 0.168627451f, 1.000000000f)//Purple
                };
        }

        /// <summary>
        /// Qualities above 4 are clamped to the last color, so quality 6 gives purple. A negative
        /// quality is not clamped and throws IndexOutOfRangeException.
        /// </summary>
        public static Color GetConfQualityColor(this PBViewEquip equip)
        {
            int id = Mathf.Min(GetConfQuality(equip), QualityColors.Length - 1);
            return QualityColors[id];
        }

        /// <summary>
        /// A soul fragment takes the quality of the hero it recruits. An artifact fragment takes
        /// the quality of what it combines into, which is either a scroll or an artifact. A type
        /// that matches none of the categories gives 0.
        /// </summary>
        public static int GetQuality(this PBViewReward reward)
        {
            if (DataSysUser.IsEquip(reward.type))
            {
                PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(reward.type);
                return conf.quality;
            }

            if (DataSysUser.IsGem(reward.type))
            {
                PBGemConf conf = App.Game.ConfigureMgr.GetGemConf(reward.type);
                return conf.quality;
            }

            if (DataSysUser.IsHero(reward.type))
            {
                PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(reward.type);
                return conf.quality;
            }

            if (DataSysUser.IsSoul(reward.type))
            {
                PBSoulFragmentConf conf = App.Game.ConfigureMgr.GetSoulConf(reward.type);
                PBWarriorItemConf heroConf = App.Game.ConfigureMgr.GetWarriorConf(conf.recruitHeroId);
                return heroConf.quality;
            }

            if (DataSysUser.IsArtifact(reward.type))
            {
                PBArtifactConf conf = App.Game.ConfigureMgr.GetArtifactConf(reward.type);
                return conf.quality;
            }

            if (DataSysUser.IsArtifactFragment(reward.type))
            {
                PBArtifactFragmentConf conf = App.Game.ConfigureMgr.GetArtifactFragmentConf(reward.type);
                if (DataSysUser.IsScorll(conf.synthesisArtifactGid))
                {
                    PBScrollConf scrollConf = App.Game.ConfigureMgr.GetScrollConf(conf.synthesisArtifactGid);
                    return scrollConf.quality;
                }

                PBArtifactConf arConf = App.Game.ConfigureMgr.GetArtifactConf(conf.synthesisArtifactGid);
                return arConf.quality;
            }

            return 0;
        }

        /// <summary>
        /// Heroes rank highest at 6, followed by souls at 5, artifacts 4, artifact fragments 3,
        /// equipment 2 and gems 1. Any other type gives 0.
        /// </summary>
        public static int GetPriority(this PBViewReward reward)
        {
            if (DataSysUser.IsEquip(reward.type))
            {
                return 2;
            }

            if (DataSysUser.IsGem(reward.type))
            {
                return 1;
            }

            if (DataSysUser.IsHero(reward.type))
            {
                return 6;
            }

            if (DataSysUser.IsSoul(reward.type))
            {
                return 5;
            }

            if (DataSysUser.IsArtifact(reward.type))
            {
                return 4;
            }

            if (DataSysUser.IsArtifactFragment(reward.type))
            {
                return 3;
            }

            return 0;
        }

		/// <summary>
		/// True when any of the four gem slots holds a gid above 0.
		/// </summary>
		public static bool HasAnyGem(this PBViewEquip equip)
		{
			return equip.slot0Gid > 0
				|| equip.slot1Gid > 0
				|| equip.slot2Gid > 0
				|| equip.slot3Gid > 0;
		}
	}
}
