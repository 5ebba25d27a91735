/*
 * Builds a copy of a hero with its attributes maximized for a given user level. SetUserLevelLimit
 * and SetArtifactConf must be called first, because they fill the per-level limit map and the
 * artifact max-level map. GetMaxAttributeHero then looks up the limits for the user level and
 * builds a new HeroInfo. Its equipment, artifact and gem arrays have their level slots overwritten
 * before the hero is passed to ArmyHelper.CreateSingle.
 */
using System.Collections.Generic;
using LBE;
using LBE.Utils;
using LBE.Configs;
using LBE.Data;

namespace SyveRix
{
    public class AttributeHelper
    {
        public static AttributeHelper Instance = new AttributeHelper();

	    /// <summary>
	    /// The key is the user level. The map is null until SetUserLevelLimit runs.
	    /// </summary>
	    Dictionary<int, UserLevelLimit> levelLimitMap;
        Dictionary<int, int> artifactMaxLevels;

        private AttributeHelper(){
        }

        public void SetUserLevelLimit(config.PBConf pbConf){
            List<config.PBUserLevelConf> confs = pbConf.levelConf;
            levelLimitMap = new Dictionary<int, UserLevelLimit>();
            foreach (config.PBUserLevelConf conf in confs)
            {
                UserLevelLimit ul = new UserLevelLimit();
                ul.equipLevel = conf.equipLevelLimit;
                ul.gemLevel = conf.gemLevelLimit;
                ul.heroUpgrade = conf.heroUpgradeLimit;
                // A duplicate userLevel overwrites the earlier entry.
                levelLimitMap[conf.userLevel] = ul;
            }

            if (pbConf.heroMasterConf != null)
            {
                //遍历收集heroLevel变化的点，根据该点的userLevel，设置masterLevelLimit
                int lastLv = -1;
                // heroLevel is indexed by master level. When the value changes at index i, the
                // previous hero level's entry gets a masterLevel of i. For example,
                // [10,10,20,20,20] sets level 10 to 2. User levels 11 to 19 keep the default of 0.
                for (int i = 0; i < pbConf.heroMasterConf.heroLevel.Count; i++)
                {
                    int heroLv = pbConf.heroMasterConf.heroLevel[i];
                    if (lastLv == -1)
                    {
                        lastLv = heroLv;
                    }
                    else if (lastLv != heroLv)
                    {
                        if (levelLimitMap.ContainsKey(lastLv))
                        {
                            levelLimitMap[lastLv].masterLevel = i;
                        }
                        lastLv = heroLv;
                    }
                }
                int maxLimit = pbConf.heroMasterConf.heroLevel.Count;
                // The last hero level and each following consecutive user level get the full list
                // count, stopping at the first missing key. In the example above, levels 20, 21
                // and onward get 5.
                while (levelLimitMap.ContainsKey(lastLv))
                {
                    levelLimitMap[lastLv++].masterLevel = maxLimit;
                }
            }
        }
        
        public void SetArtifactConf(Dictionary<int, ArtifactConfig> artifactConfigs)
        {
            artifactMaxLevels = new Dictionary<int, int>();
            foreach (KeyValuePair<int, ArtifactConfig> entry in artifactConfigs)
            {
                artifactMaxLevels[entry.Key] = entry.Value.maxLevel;
            }
        }

        /// <summary>
        /// The input is read as (id, level) pairs, so its length must be even. For example,
        /// [5,3,7,1] with level 40 becomes [5,40,7,40]. A null input gives an empty array.
        /// </summary>
        public int[] CreateEquipsInfo(int[] equipsInfo, int equipLevel)
        {
            if (equipsInfo == null)
            {
                equipsInfo = new int[0];
            }
            int[] ret = new int[equipsInfo.Length];
            for (int j = 0; j < equipsInfo.Length; j += 2)
            {
                ret[j] = equipsInfo[j];
                ret[j + 1] = equipLevel;
            }
            return ret;
        }

        /// <summary>
        /// The input is read as triples. The first two values are kept and the third is replaced,
        /// so the length must be a multiple of 3.
        /// </summary>
        public int[] CreateGemsInfo(int[] gemsInfo, int gemLevel)
        {
            if (gemsInfo == null)
            {
                gemsInfo = new int[0];
            }
            int[] ret = new int[gemsInfo.Length];
            for (int j = 0; j < gemsInfo.Length; j += 3)
            {
                ret[j] = gemsInfo[j];
                ret[j + 1] = gemsInfo[j + 1];
                ret[j + 2] = gemLevel;
            }
            return ret;
        }

        /// <summary>
        /// The input is read as (id, level) pairs, with the level replaced by the configured
        /// artifact max. An id with no configuration gets 0, because TryGetValue writes the
        /// default. This needs SetArtifactConf to have run.
        /// </summary>
        public int[] CreateArtifactInfo(int[] artifactInfo)
        {
            if (artifactInfo == null)
            {
                return new int[0];
            }
            int[] ret = new int[artifactInfo.Length];
            for (int j = 0; j < ret.Length; j += 2)
            {
                ret[j] = artifactInfo[j];
                artifactMaxLevels.TryGetValue(ret[j], out ret[j + 1]);
            }
            return ret;
        }

        public ArmyInfo CreateMaxFriendArmy(int gid, int upgrade)
        {
            return new ArmyInfo(null);
        }

        private int GetMaxUpgrade(int userLv)
        {
            return 0;
        }

        public int GetMaxGemLevel(int userLv)
        {
            return 0;
        }
        
        public Hero GetMaxAttributeHero(HeroInfo heroInfo, int userLv)
        {
            // The dictionary indexer throws KeyNotFoundException when no limits exist for userLv.
            UserLevelLimit limit = levelLimitMap[userLv];
            WarriorConfig config = ConfigsManager.Instance.GetHeroConfig(heroInfo.config.type, limit.heroUpgrade);
            // The new hero takes the user level as its level and uses the upgrade limit, the
            // config's max star and the computed master level.
            HeroInfo maxAttrHeroInfo = new HeroInfo(heroInfo.config.type, userLv, limit.heroUpgrade, config.maxStar, limit.masterLevel);
            maxAttrHeroInfo.EquipsInfo = CreateEquipsInfo(heroInfo.EquipsInfo, limit.equipLevel);
            maxAttrHeroInfo.ArtifactInfo = CreateArtifactInfo(heroInfo.ArtifactInfo);
            maxAttrHeroInfo.GemsInfo = CreateGemsInfo(heroInfo.GemsInfo, limit.gemLevel);

            ArmyInfo heroFriend = CreateMaxFriendArmy(heroInfo.config.type, limit.heroUpgrade);

            return (Hero)ArmyHelper.CreateSingle(maxAttrHeroInfo, heroFriend);
        }
    }

    /// <summary>
    /// Per-user-level caps built by SetUserLevelLimit. masterLevel stays 0 unless the hero master
    /// config sets it.
    /// </summary>
    class UserLevelLimit
    {
        public int heroUpgrade;
        public int equipLevel;
        public int gemLevel;
        public int masterLevel;
    }
}
