/*
 * Computes combat power ranks for armies, heroes and soldiers from the tables in the shared
 * PowerRankConf. Compute(ArmyInfo) first gathers a tech bonus from the army's extra data and its
 * first tech segment, then sums each warrior's power, adding that bonus to each hero. A hero's
 * power is its base-plus-growth figure plus equipment, skills, gems, artifacts and glyphs. Conf
 * must be assigned on the singleton before any computation, since every helper reads it.
 */
using System;
using System.Collections.Generic;
using SyveRix;
using LBE.Configs;
using LBE.Data;

namespace LBE.Ralrorex
{
    public class PowerRankManager
    {
        private PowerRankManager()
        {
        }

        /// <summary>
        /// The single shared instance is created eagerly; the constructor is private.
        /// </summary>
        private static readonly PowerRankManager instance = new PowerRankManager();

        public static PowerRankManager Instance
        {
            get { return instance; }
        }

        private PowerRankConf conf;

        public PowerRankConf Conf
        {
            get { return conf; }
            set { conf = value; }
        }

        private float ComputeEquip(int[] equipsInfo)
        {
            if (equipsInfo == null)
            {
                return 0;
            }

            float power = 0;
            // equipsInfo is read as flat (gid, level) pairs.
            for (int j = 0; j < equipsInfo.Length; j += 2)
            {
                int gid = equipsInfo[j];
                int level = equipsInfo[j + 1];
                power += conf.GetEquipPowerRank(gid, level);
            }
            return power;
        }

        private float ComputeSpell(HeroInfo heroInfo)
        {
            int[] spellsInfo = heroInfo.SpellsInfo;
            if (spellsInfo == null)
            {
                return 0;
            }

            float power = 0;
            for (int j = 0; j < spellsInfo.Length; j += 2)
            {
                int index = 0;
                int gid = spellsInfo[j];
                int level = spellsInfo[j + 1];
                // Spells with no skill slot in the hero config add nothing. With skillF[index] 2.5
                // and level 3, the spell adds 2.5 * 4 = 10.
                if (heroInfo.config.skillIndexMap.TryGetValue(gid, out index))
                {
                    power += conf.skillF[index] * (level + 1);
                }
            }
            return power;
        }

        private float ComputeGem(int[] gemsInfo)
        {
            if (gemsInfo == null)
            {
                return 0;
            }

            float power = 0;
            // Gem entries are triples, and only the middle element, the gem gid, affects power.
            for (int j = 0; j < gemsInfo.Length; j += 3)
            {
                int gid = gemsInfo[j + 1];
                power += conf.GetGemPowerRank(gid);
            }
            return power;
        }

        private float ComputeArtifact(HeroInfo heroInfo)
        {
            int[] artifactInfo = heroInfo.ArtifactInfo;
            if (artifactInfo == null)
            {
                return 0;
            }

            float power = 0;
            for (int j = 0; j < artifactInfo.Length; j += 2)
            {
                int gid = artifactInfo[j];
                int level = artifactInfo[j + 1];
                ArtifactConfig artConfig = ConfigsManager.Instance.GetArtifactConfig(gid);
                // Power grows with the square root of artifact quality and linearly with level +
                // 1. Quality 4, artQualityF 1.5, artLvF 2 and level 2 give 1.5 * 2 * 2 * 3 = 18.
                power += (float)(conf.artQualityF * Math.Sqrt(artConfig.quality)
                    * conf.artLvF
                    * (level + 1));

                HeroArtifactConfig heroArtConfig = null;
                // Artifacts tied to this hero also add the combine power of their composite id.
                if (heroInfo.config.heroArtifactMap.TryGetValue(gid, out heroArtConfig))
                {
                    power += conf.GetCombinePowerRank(heroArtConfig.compositeId);
                }
            }
            return power;
        }

        public float ComputeGlyph(int[][] glyphInfo)
        {
            int power = 0;
            Dictionary<int, int> setMap = new Dictionary<int, int>();
            // Each glyph array is its gid followed by (affix type, affix value) pairs. Pieces are
            // counted per set type so that each set's bonus is applied once, after the loop.
            foreach (int[] glyph in glyphInfo)
            {
                int gid = glyph[0];

                int setType = ConfigsManager.Instance.GetGlyphSetType(gid);
                int count;
                if (setMap.TryGetValue(setType, out count))
                {
                    setMap[setType] = count + 1;
                }
                else
                {
                    setMap[setType] = 1;
                }

                power += conf.GetGlyphBasePower(gid);
                for (int i = 1; i < glyph.Length; i += 2)
                {
                    power += conf.GetGlyphAffixPower(glyph[i], glyph[i + 1]);
                }
            }
            foreach (KeyValuePair<int, int> pair in setMap)
            {
                power += conf.GetGlyphSetPower(pair.Key, pair.Value);
            }
            return power;
        }

        private int ComputeSingleHero(int type, int level, int upgrade, int star, int master)
        {
            // Power = 星级功力系数 * 等级 + 武将一阶功力
            int power = conf.GetHeroBasePowerRank(type, upgrade);
            int growScale = conf.GetHeroPowerRankGrow(type, star);
            int masterPower = conf.GetMasterPowerRank(master);

            // Base power for the upgrade tier, plus level times the star growth, plus master
            // power. Base 500, growth 20, level 10 and master 30 give 730.
            return power + level * growScale + masterPower;
        }

        private int ComputeMonster(int type, int level)
        {
            // Monsters use the hero tables at upgrade, star and master 0.
            return ComputeSingleHero(type, level, 0, 0, 0);
        }

        public float ComputeHeroAndFellowWithoutTech(HeroInfo heroInfo, int fellowLevel)
        {
            float power = ComputeHero(heroInfo);
            // Adds one soldier power per lead-soldier slot of the hero's upgrade tier, all at
            // fellowLevel. No tech bonus is included.
            HeroLeadSoldierConfigs.Item[] items = HeroLeadSoldierConfigs.Instance.GetItems(heroInfo.Type, heroInfo.config.upgrade);
            if (items != null)
            {
                foreach (var item in items)
                {
                    power += conf.GetSoldierPowerRank(item.soldierType, fellowLevel);
                }
            }
            return power;
        }

        public float ComputeHero(HeroInfo heroInfo)
        {
            float power = 0;
            power += ComputeSingleHero(heroInfo.Type, heroInfo.Level, heroInfo.config.upgrade, heroInfo.star, heroInfo.masterLevel);

            // 装备
            power += ComputeEquip(heroInfo.EquipsInfo);

            // 技能
            power += ComputeSpell(heroInfo);

            // 宝石
            power += ComputeGem(heroInfo.GemsInfo);

            // 神器
            power += ComputeArtifact(heroInfo);

            // 符石
            power += ComputeGlyph(heroInfo.GlyphInfo);

            return power;
        }

        public float Compute(ArmyInfo armyInfo)
        {
            float power = 0;

            int techPowerRank = 0;
            // ExtraData[0], when present, seeds the tech bonus.
            if (armyInfo.ExtraData != null && armyInfo.ExtraData.Length > 0)
            {
                techPowerRank += armyInfo.ExtraData[0];
            }

            if (armyInfo.TechSegments != null && armyInfo.TechSegments.Length > 0)
            {
                TechInfo techInfo = armyInfo.TechSegments[0].techInfo;
                if (techInfo != null)
                {
                    foreach (TechItem item in techInfo.GetItems())
                    {
                        // Only items whose abilityType is at least 27000000 count. Each is looked
                        // up in the rune table, with that type as gid and its value truncated to
                        // an int as quality.
                        if (item.abilityType >= 27000000)
                        {
                            int gid = item.abilityType;
                            int quality = (int)(item.value);
                            techPowerRank += conf.GetRunePowerRank(gid, quality);
                        }
                    }
                }
            }

            foreach (WarriorInfo warrior in armyInfo.AllWarriors)
            {
                // The same tech bonus is added to each hero separately, so three heroes with a
                // bonus of 100 gain 300 in total.
                power += Compute(warrior, techPowerRank);
            }
            return power;
        }

        private float Compute(WarriorInfo warriorInfo, int techPowerRank)
        {
            // Soldiers are checked before the category lookup and never receive the tech bonus.
            // Warriors of other categories count as 0.
            if (warriorInfo.IsSoldier)
            {
                return conf.GetSoldierPowerRank(warriorInfo.Type, warriorInfo.Level);
            }
            WarriorCategory warriorCategory = ConfigsManager.Instance.GetWarriorCategory(warriorInfo.Type);
            if (warriorCategory == WarriorCategory.MONSTER)
            {
                return ComputeMonster(warriorInfo.Type, warriorInfo.Level);
            }
            else if (warriorCategory == WarriorCategory.HERO)
            {
                return ComputeHero((HeroInfo)warriorInfo) + techPowerRank;
            }
            else
            {
                return 0;
            }
        }
    }
}
