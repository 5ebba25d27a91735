/*
 * Holds power-rank lookup tables and scaling factors, filled through the Add and Set methods and
 * read by the Get methods during power computation. Each getter returns 0 rather than failing when
 * the id is unknown or the level, quality or index lies past the stored array. Most adders
 * overwrite an existing entry, while the glyph adders use Dictionary.Add and throw on a duplicate
 * id. Arrays passed in are stored by reference, not copied. GlyphAffixPowerConf scales an affix
 * value linearly up to a capped power.
 */
using System;
using System.Collections.Generic;

namespace LBE.Ralrorex
{
    public class PowerRankConf
    {
        /// <summary>
        /// Factors read during computation: skillF is indexed by a hero's skill slot, and
        /// artQualityF with artLvF scale artifact power.
        /// </summary>
        public float equipQualityF;
        public float equipLvF;
        public float starGradeF;
        public float[] skillF;
        public float gemF;
        public float artQualityF;
        public float artLvF;
        public float[] compositeF;

        /// <summary>
        /// Per-id tables; in the int[] maps the array index is the level, upgrade, star or quality
        /// being looked up.
        /// </summary>
        private Dictionary<int, int[]> soldierPowerMap = new Dictionary<int, int[]>();
        private Dictionary<int, int[]> heroUpgradePowerMap = new Dictionary<int, int[]>();
        private Dictionary<int, int[]> heroStarPowerMap = new Dictionary<int, int[]>();
        /// <summary>
        /// Indexed by master level. It starts empty, so every lookup returns 0 until
        /// SetHeroMasterPower is called.
        /// </summary>
        private int[] heroMasterPower = new int[0];
        private Dictionary<int, int> combinePowerMap = new Dictionary<int, int>();
        private Dictionary<int, int> gemPowerMap = new Dictionary<int, int>();
        private Dictionary<int, int[]> runePowerMap = new Dictionary<int, int[]>();
        private Dictionary<int, int[]> equipPowerMap = new Dictionary<int, int[]>();
        private Dictionary<int, int> glyphBasePowerMap = new Dictionary<int, int>();
        /// <summary>
        /// For each set type, a sorted map from piece count to the set bonus reached at that count.
        /// </summary>
        private Dictionary<int, SortedDictionary<int, int>> glyphSetPowerMap = new Dictionary<int, SortedDictionary<int, int>>();
        private Dictionary<int, GlyphAffixPowerConf> glyphAffixPowerMap = new Dictionary<int, GlyphAffixPowerConf>();
        private Dictionary<int, int[]> buildingPowerMap = new Dictionary<int, int[]>();

        public float GetSoldierPowerRank(int gid, int level)
        {
            try
            {
                // Any failure is caught and yields 0: a missing gid, a level out of range or
                // negative, or a null array.
                return soldierPowerMap[gid][level];
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int GetBuildingPowerRank(int gid, int level)
        {
            int[] info;
            if (buildingPowerMap.TryGetValue(gid, out info))
            {
                // Levels at or past the array length give 0.
                return level < info.Length ? info[level] : 0;
            }
            else
            {
                return 0;
            }
        }

        public int GetEquipPowerRank(int gid, int level)
        {
            try
            {
                int[] power = equipPowerMap[gid];
                // Power is linear in level: with base 100 and increase 5, level 3 gives 100 + 3 *
                // 5 = 115.
                return power[0] + level * power[1];
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int GetGemPowerRank(int gid)
        {
            int power = 0;
            // TryGetValue leaves power at 0 for an unknown gid.
            gemPowerMap.TryGetValue(gid, out power);
            return power;
        }

        public int GetCombinePowerRank(int combineId)
        {
            int power = 0;
            combinePowerMap.TryGetValue(combineId, out power);
            return power;
        }

        public int GetRunePowerRank(int gid, int quality)
        {
            int[] powers;
            if (runePowerMap.TryGetValue(gid, out powers))
            {
                return quality < powers.Length ? powers[quality] : 0;
            }
            else
            {
                return 0;
            }
        }

        public int GetMasterPowerRank(int master)
        {
            return master < heroMasterPower.Length ? heroMasterPower[master] : 0;
        }

        public int GetHeroBasePowerRank(int type, int upgrade)
        {
            int[] powers;
            if (heroUpgradePowerMap.TryGetValue(type, out powers))
            {
                return upgrade < powers.Length ? powers[upgrade] : 0;
            }
            else
            {
                return 0;
            }
        }

        public int GetHeroPowerRankGrow(int type, int star)
        {
            int[] powers;
            if (heroStarPowerMap.TryGetValue(type, out powers))
            {
                return star < powers.Length ? powers[star] : 0;
            }
            else
            {
                return 0;
            }
        }

        public int GetGlyphBasePower(int type)
        {
            int power;
            return glyphBasePowerMap.TryGetValue(type, out power) ? power : 0;
        }

        public int GetGlyphSetPower(int setType, int count)
        {
            // Set type 0 never earns a bonus.
            if (setType == 0)
            {
                return 0;
            }
            SortedDictionary<int, int> map;
            if (glyphSetPowerMap.TryGetValue(setType, out map))
            {
                int power = 0;
                // Walks the counts in ascending order and keeps the bonus of the largest count not
                // above the given count. With entries 2→10 and 4→30, count 3 gives 10, count 4
                // gives 30 and count 1 gives 0.
                foreach (var pair in map)
                {
                    if (pair.Key < count)
                    {
                        power = pair.Value;
                    }
                    else
                    {
                        if (pair.Key == count)
                        {
                            power = pair.Value;
                        }
                        break;
                    }
                }
                return power;
            }
            else
            {
                return 0;
            }
        }

        public int GetGlyphAffixPower(int type, int value)
        {
            GlyphAffixPowerConf conf;
            if (glyphAffixPowerMap.TryGetValue(type, out conf))
            {
                // Unknown affix types give 0.
                return conf.GetPower(value);
            }
            return 0;
        }

        public void AddGemPower(int gid, int power)
        {
            gemPowerMap[gid] = power;
        }

        public void AddEquipPower(int gid, int powerBase, int powerIncrease)
        {
            // Stored as [base, increase per level] for GetEquipPowerRank.
            equipPowerMap[gid] = new int[2] { powerBase, powerIncrease };
        }

        public void AddBuildingConf(int gid, int[] levelValues)
        {
            buildingPowerMap[gid] = levelValues;
        }

        public void AddSoldierConf(int gid, int[] levelValues)
        {
            soldierPowerMap[gid] = levelValues;
        }

        public void AddCombinePower(int combineId, int powerRank)
        {
            combinePowerMap[combineId] = powerRank;
        }

        public void AddRunePower(int gid, int[] powers)
        {
            runePowerMap[gid] = powers;
        }

        public void AddHeroUpgradeConf(int gid, int[] powerBases)
        {
            heroUpgradePowerMap[gid] = powerBases;
        }

        public void AddHeroStarConf(int gid, int[] powerGrows)
        {
            heroStarPowerMap[gid] = powerGrows;
        }

        public void SetHeroMasterPower(int[] powers)
        {
            heroMasterPower = powers;
        }

        public void AddGlyphBasePower(int gid, int power)
        {
            // Dictionary.Add throws if gid is already present, unlike the overwriting adders
            // above.
            glyphBasePowerMap.Add(gid, power);
        }

        public void AddGlyphAffixPower(int gid, int valueMax, int powerMax)
        {
            glyphAffixPowerMap.Add(gid, new GlyphAffixPowerConf(gid, valueMax, powerMax));
        }

        public void AddGlyphSetPower(int gid, int count, int power)
        {
            SortedDictionary<int, int> map;
            // The per-set map is created on first use. Adding the same count twice for one set
            // throws.
            if (!glyphSetPowerMap.TryGetValue(gid, out map))
            {
                map = new SortedDictionary<int, int>();
                glyphSetPowerMap.Add(gid, map);
            }
            map.Add(count, power);
        }
    }

    /// <summary>
    /// 附加属性功力加成配置
    /// </summary>
    public class GlyphAffixPowerConf
    {
        /// <summary>
        /// 附加属性ID
        /// </summary>
        private int gid;
        /// <summary>
        /// 可显示的最大值
        /// </summary>
        private int valueMax;
        /// <summary>
        /// 最大值对应功力
        /// </summary>
        private int powerMax;

        /// <summary>
        /// 构造函数
        /// </summary>
        public GlyphAffixPowerConf(int gid, int valueMax, int powerMax)
        {
            this.gid = gid;
            this.valueMax = valueMax;
            this.powerMax = powerMax;
        }

        /// <summary>
        /// 附加属性ID
        /// </summary>
        public int Gid
        {
            get { return gid; }
        }

        /// <summary>
        /// 获取当前值对应功力
        /// </summary>
        public int GetPower(int value)
        {
            // Power scales linearly and is clamped to [0, powerMax]. With valueMax 200 and
            // powerMax 50, value 30 gives 30 * 50 / 200 = 7 after integer division. A valueMax of
            // 0 never reaches the division, because every value is then caught by one of the first
            // two branches.
            if (value >= valueMax)
            {
                return powerMax;
            }
            else if (value < 0)
            {
                return 0;
            }
            else
            {
                return value * powerMax / valueMax;
            }
        }
    }
}
