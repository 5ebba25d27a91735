/*
 * Extension helpers that read an artifact's config, quality color, level and passive-skill text.
 * The name, icon, quality, quality color, show level and info getters first check whether the gid
 * is a scroll and, if so, read the scroll config. The other config getters read the artifact
 * config. The level comes from the user's artifact skill entry in DataSysUser, is 0 when there is
 * no entry, and feeds the highest-level check, the skill texts and the enhancement cost.
 */
using config;
using LittleEmpire2.GameLogic.Conf.Extension;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.DataSystem.Extension
{
    /// <summary>
    /// Holds the material and gold cost that GetConfEnhanceCost reads for the artifact's current
    /// level.
    /// </summary>
    public class ArtifactEnhanceCostData
    {
        public int CostMaterial;
        public int CostGold;
    };
    
    public static class PBViewHeroArtifactExtension
    {
        private static Color[] QualityColors;
        public const int ArtifactTypeAdvanced = 3;
        public const int ArtifactTypeMaterial = 2;
        public const int ArtifactTypeIngot = 1;

        /// <summary>
        /// Passing NOTSHOWLEVEL to a title getter returns only the skill name. MaxArtifactLevel,
        /// the default, makes both skill-text getters use the user's current artifact level. Any
        /// other value makes them use level 0.
        /// </summary>
        public const int NOTSHOWLEVEL = -4;
        private const int MaxArtifactLevel = -3;

        static PBViewHeroArtifactExtension()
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
        /// Reads the artifact config even for scroll gids. GetMaxLevel, GetLevel, IsHighestLevel
        /// and GetConfPassiveSkillGid all go through this method.
        /// </summary>
        public static PBArtifactConf GetConf(this PBViewHeroArtifact artifact)
        {
            return App.Game.ConfigureMgr.GetArtifactConf(artifact.gid);
        }

        /// <summary>
        /// Scroll gids read nameId from the scroll config and other gids read it from the artifact
        /// config. The icon, show-level and info getters below split the same way.
        /// </summary>
        public static string GetConfNameID(this PBViewHeroArtifact artifact)
        {
            //for scorll
            if (((GlobalType)artifact.gid).IsScroll())
            {
                return App.Game.ConfigureMgr.GetScrollConf(artifact.gid).nameId;
            }

            return App.Game.ConfigureMgr.GetArtifactConf(artifact.gid).nameId;
        }

        public static string GetConfIconName(this PBViewHeroArtifact artifact)
        {
            //for scorll
            if (((GlobalType)artifact.gid).IsScroll())
            {
                return App.Game.ConfigureMgr.GetScrollConf(artifact.gid).icon;
            }

            return App.Game.ConfigureMgr.GetArtifactConf(artifact.gid).icon;
        }

        /// <summary>
        /// This goes through GetConfQuality, so a scroll gid uses the scroll config like the
        /// other getters do.
        /// </summary>
        public static Color GetConfQualityColor(this PBViewHeroArtifact artifact)
        {
            int id = Mathf.Min(GetConfQuality(artifact), QualityColors.Length - 1);
            return QualityColors[id];
        }

        /// <summary>
        /// Returns 0 when the matching scroll or artifact config is missing, unlike the other
        /// getters, which read the config without a null check.
        /// </summary>
        public static int GetConfQuality(this PBViewHeroArtifact artifact)
        {
            int quality = 0;

            //for scorll
            if (((GlobalType)artifact.gid).IsScroll())
            {
                PBScrollConf scorllConf = App.Game.ConfigureMgr.GetScrollConf(artifact.gid);
                if (null != scorllConf)
                {
                    quality = scorllConf.quality;
                }
            }
            else
            {
                PBArtifactConf conf = App.Game.ConfigureMgr.GetArtifactConf(artifact.gid);
                if (null != conf)
                {
                    quality = conf.quality;
                }
            }
           
            return quality;
        }

        /// <summary>
        /// Quality 0 or below also gives White, and quality 4 or above gives Purple.
        /// </summary>
        public static ArtifactQualityColor GetConfColorValue(this PBViewHeroArtifact artifact)
        {
            ArtifactQualityColor color = ArtifactQualityColor.White;
            int quality = GetConfQuality(artifact);
            if (quality == 1)
            {
                 color = ArtifactQualityColor.White;
            }
            else if (quality == 2)
            {
                 color = ArtifactQualityColor.Green;
            }
            else if (quality == 3)
            {
                color = ArtifactQualityColor.Blue;
            }
            else if (quality >= 4)
            {
                 color = ArtifactQualityColor.Purple;
            }
            return color;
        }

        public static int GetConfShowLevel(this PBViewHeroArtifact artifact)
        {
            //for scorll
            if (((GlobalType)artifact.gid).IsScroll())
            {
                return App.Game.ConfigureMgr.GetScrollConf(artifact.gid).showLv;
            }

            return App.Game.ConfigureMgr.GetArtifactConf(artifact.gid).showLevel;
        }

        public static System.Collections.Generic.List<PBArtifactSynthesisConf> GetConfSynthesisFragments(this PBViewHeroArtifact artifact)
        {
            return App.Game.ConfigureMgr.GetArtifactConf(artifact.gid).synConf;
        }

        public static string GetConfInfo(this PBViewHeroArtifact artifact)
        {
            //for scorll
            if (((GlobalType)artifact.gid).IsScroll())
            {
                return App.Game.ConfigureMgr.GetScrollConf(artifact.gid).info;
            }

            return App.Game.ConfigureMgr.GetArtifactConf(artifact.gid).info;
        }

        public static int GetMaxLevel(this PBViewHeroArtifact artifact)
        {
            return GetConf(artifact).maxLevel;
        }

        public static int GetLevel(this PBViewHeroArtifact artifact)
        {
            return GetLevel(GetConf(artifact));
        }

        public static bool IsHighestLevel(this PBViewHeroArtifact artifact)
        {
            return IsHighestLevel(GetConf(artifact));
        }

        public static int GetConfPassiveSkillGid(this PBViewHeroArtifact artifact)
        {
            return GetConf(artifact).passiveSkillId;
        }

        public static System.Collections.Generic.List<int> GetConfMakeUpArtifacts(this PBViewHeroArtifact artifact)
        {
            PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(artifact.gid);
            return artifactConf.makeUpArts;
        }

        public static int GetConfType(this PBViewHeroArtifact artifact)
        {
            int type = App.Game.ConfigureMgr.GetArtifactConf(artifact.gid).type;
            return type;

        }



        public static string GetConfPassiveSkillTitleString(this PBViewHeroArtifact artifact, int level = MaxArtifactLevel)
        {
            return GetConfPassiveSkillTitleString(GetConf(artifact), level);
        }

        public static string GetConfPassiveSkillInfoString(this PBViewHeroArtifact artifact, int level= MaxArtifactLevel)
        {
            return GetConfPassiveSkillInfoString(GetConf(artifact), level);
        }

        /// <summary>
        /// True when the user has an artifact skill entry for this gid, whatever its level.
        /// </summary>
        public static bool IsActive(this PBViewHeroArtifact artifact)
        {
            DataSysUser dataSysUser =App.Game.DataSysMgr.DataSysUser;
            PBViewUserArtifactSkill mySkill = dataSysUser.GetViewArtifactSkill(artifact.gid);
            return mySkill != null;
        }

        /// <summary>
        /// Uses the same clamped lookup as the PBViewHeroArtifact version, but reads the artifact
        /// config's quality directly.
        /// </summary>
        public static Color GetConfQualityColor(this PBArtifactConf artifact)
        {
            int id = Mathf.Min(artifact.quality, QualityColors.Length - 1);
            return QualityColors[id];
        }

        /// <summary>
        /// The artifact's level is the user's skill level for this gid. An artifact with no skill
        /// entry is level 0.
        /// </summary>
        public static int GetLevel(this PBArtifactConf artifact)
        {
            DataSysUser dataSysUser=App.Game.DataSysMgr.DataSysUser;
            PBViewUserArtifactSkill mySkill = dataSysUser.GetViewArtifactSkill(artifact.gid);
            if (mySkill != null)
            {
                return mySkill.level;
            }

            return 0;
        }

        /// <summary>
        /// With no skill entry the level is 0, so an artifact whose maxLevel is 0 already counts as
        /// highest.
        /// </summary>
        public static bool IsHighestLevel(this PBArtifactConf artifact)
        {
            return GetLevel(artifact) == artifact.maxLevel;
        }
        
        /// <summary>
        /// The title shows the level plus one, so at the default argument an artifact at level 2
        /// shows its name with 3. A missing skill config returns an empty string.
        /// </summary>
        public static string GetConfPassiveSkillTitleString(this PBArtifactConf artifact, int level = MaxArtifactLevel)
        {
            PBSkillConf skillConf = App.Game.ConfigureMgr.GetSkillConf(artifact.passiveSkillId);
            if (skillConf == null)
            {
                return string.Empty;
            }
            var str = string.Empty;
            var skilllevel = 0;

            if (level == MaxArtifactLevel)
            {
                skilllevel = GetLevel(artifact);
            }

            if (level == NOTSHOWLEVEL)
            {
                str= MultilanguageMgr.GetMutiText(skillConf.nameId);
                return str;
            }
            else
            {
                str= string.Format(MultilanguageMgr.GetMutiText("extra_artifact_passive_skill_title"), MultilanguageMgr.GetMutiText(skillConf.nameId), (skilllevel + 1));
                return str;
            }
        }
        
        /// <summary>
        /// Passes the user's current level to GetDescriptionExt when the default argument is used,
        /// and level 0 otherwise. A missing skill config gives an empty string.
        /// </summary>
        public static string GetConfPassiveSkillInfoString(this PBArtifactConf artifact, int level= MaxArtifactLevel)
        {
            string str = string.Empty;
            PBSkillConf skillConf = App.Game.ConfigureMgr.GetSkillConf(artifact.passiveSkillId);
            if (skillConf != null)
            {
                int skilllevel = 0;

                if (level == MaxArtifactLevel)
                {
                    skilllevel = GetLevel(artifact);
                }
                str =skillConf.GetDescriptionExt(skilllevel);
            }
            return str;
        }
        /// <summary>
        /// The cost tables follow quality: quality 1 uses the quality1 arrays, 2 uses quality2, 3
        /// uses quality3, and 4 or above uses quality4. The current level is the array index, so a
        /// level past the end of the table throws. A quality below 1 gives zero costs.
        /// </summary>
        public static ArtifactEnhanceCostData GetConfEnhanceCost(this PBArtifactConf artifact)
        {
            int quality = artifact.quality;
            // curLevel indexes the cost arrays directly, so level 0 reads the first entry.
            int curLevel = GetLevel(artifact);

            Logger.Log("GetConfEnhanceCost quality = " + quality + " level " + curLevel);

            int costGold = 0;
            int costMaterial = 0;
            PBArtifactExpConf expConf = App.Game.ConfigureMgr.Cfg.artExpConf;

            if (quality == 1)
            {
                costMaterial = expConf.quality1Count[curLevel];
                costGold = expConf.qualityGold1[curLevel];
            }
            else if (quality == 2)
            {
                costMaterial = expConf.quality2Count[curLevel];
                costGold = expConf.qualityGold2[curLevel];
            }
            else if (quality == 3)
            {
                costMaterial = expConf.quality3Count[curLevel];
                costGold = expConf.qualityGold3[curLevel];
            }
            else if (quality >= 4)
            {
                costMaterial = expConf.quality4Count[curLevel];
                costGold = expConf.qualityGold4[curLevel];
            }

            return new ArtifactEnhanceCostData { CostMaterial = costMaterial, CostGold = costGold };
        }

       
    }
}
