using System.Collections.Generic;

namespace LBE.Configs
{
    /// <summary>
    /// Holds the tables ConfigsLoader builds from the game's config and looks them up by id. The
    /// tables are replaced as a whole by Initiate.
    /// </summary>
    public class ConfigsManager
    {
        private const float scale = 0.0001f;

        private static readonly ConfigsManager instance = new ConfigsManager();

        public static ConfigsManager Instance
        {
            get { return instance; }
        }

        private Dictionary<int, WarriorConfig[]> warriors = new Dictionary<int, WarriorConfig[]>();
        private Dictionary<int, SpellConfig[]> spells = new Dictionary<int, SpellConfig[]>();
        private Dictionary<int, EquipConfig> equips = new Dictionary<int, EquipConfig>();
        private Dictionary<int, AttachmentConfig[]> gems = new Dictionary<int, AttachmentConfig[]>();
        private Dictionary<int, ArtifactConfig> artifacts = new Dictionary<int, ArtifactConfig>();
        private Dictionary<int, float[]> techs = new Dictionary<int, float[]>();
        private KeyValuePair<float, float>[] shootMapping = new KeyValuePair<float, float>[0];
        private KeyValuePair<float, float>[] dodgeMapping = new KeyValuePair<float, float>[0];
        private KeyValuePair<float, float>[] criticalMapping = new KeyValuePair<float, float>[0];
        private KeyValuePair<float, float>[] tenacityMapping = new KeyValuePair<float, float>[0];
        private Dictionary<int, SortedDictionary<int, int[]>> monsterSpells = new Dictionary<int, SortedDictionary<int, int[]>>();
        private Dictionary<int, RuneConfig[]> runes = new Dictionary<int, RuneConfig[]>();
        private Dictionary<int, Ability[][]> masters = new Dictionary<int, Ability[][]>();
        private Dictionary<int, AttachmentConfig> glyphs = new Dictionary<int, AttachmentConfig>();
        private Dictionary<int, int> glyphSets = new Dictionary<int, int>();
        private Dictionary<int, AbilityType> glyphAffixTypes = new Dictionary<int, AbilityType>();
        private Dictionary<int, SortedDictionary<int, AttachmentConfig>> glyphSetConfigs = new Dictionary<int, SortedDictionary<int, AttachmentConfig>>();

        private ConfigsManager()
        {
        }

        /// <summary>
        /// The version of the config the tables came from; a playback is stamped with it.
        /// </summary>
        public int VersionId { get; private set; }

        public static float ValueToScale(float value)
        {
            return value * scale;
        }

        public void Initiate(int versionId, Dictionary<int, WarriorConfig[]> warriors, Dictionary<int, SpellConfig[]> spells,
            Dictionary<int, EquipConfig> equips, Dictionary<int, AttachmentConfig[]> gems, Dictionary<int, ArtifactConfig> artifacts,
            Dictionary<int, float[]> techs, KeyValuePair<float, float>[] shootMapping, KeyValuePair<float, float>[] dodgeMapping,
            KeyValuePair<float, float>[] criticalMapping, KeyValuePair<float, float>[] tenacityMapping,
            Dictionary<int, SortedDictionary<int, int[]>> monsterSpells, Dictionary<int, RuneConfig[]> runes, Dictionary<int, Ability[][]> masters,
            Dictionary<int, AttachmentConfig> glyphs, Dictionary<int, int> glyphSets, Dictionary<int, AbilityType> glyphAffixTypes,
            Dictionary<int, SortedDictionary<int, AttachmentConfig>> glyphSetConfigs)
        {
            VersionId = versionId;
            this.warriors = warriors;
            this.spells = spells;
            this.equips = equips;
            this.gems = gems;
            this.artifacts = artifacts;
            this.techs = techs;
            this.shootMapping = shootMapping;
            this.dodgeMapping = dodgeMapping;
            this.criticalMapping = criticalMapping;
            this.tenacityMapping = tenacityMapping;
            this.monsterSpells = monsterSpells;
            this.runes = runes;
            this.masters = masters;
            this.glyphs = glyphs;
            this.glyphSets = glyphSets;
            this.glyphAffixTypes = glyphAffixTypes;
            this.glyphSetConfigs = glyphSetConfigs;
        }

        /// <summary>
        /// The config of a type at an upgrade (soldiers: at a level). An index past the last one
        /// gives the last; an unknown type gives null.
        /// </summary>
        public WarriorConfig GetWarriorConfig(int type, int index)
        {
            WarriorConfig[] configs;
            if (!warriors.TryGetValue(type, out configs) || configs.Length == 0)
            {
                return null;
            }
            return configs[System.Math.Max(0, System.Math.Min(index, configs.Length - 1))];
        }

        public WarriorConfig GetHeroConfig(int type, int upgrade)
        {
            return GetWarriorConfig(type, upgrade);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a type the config does not hold.
        /// </summary>
        public WarriorCategory GetWarriorCategory(int type)
        {
            return warriors[type][0].category;
        }

        /// <summary>
        /// The spell at a level; a level past the last gives the last, an unknown spell null.
        /// </summary>
        public SpellConfig GetSpellConfig(int type, int level)
        {
            SpellConfig[] levels;
            if (!spells.TryGetValue(type, out levels) || levels.Length == 0)
            {
                return null;
            }
            return levels[System.Math.Max(0, System.Math.Min(level, levels.Length - 1))];
        }

        /// <summary>
        /// A monster's rush skills at a level: [skill, apRate (x10000), rushTime, ...] of the
        /// highest rush level up to it (each rush level holds the skills of the levels below it
        /// too), ordered from the latest rushTime to the earliest; null for a type with none.
        /// </summary>
        public int[] GetMonsterSpells(int type, int level)
        {
            SortedDictionary<int, int[]> levels;
            if (!monsterSpells.TryGetValue(type, out levels))
            {
                return null;
            }
            int[] found = null;
            foreach (KeyValuePair<int, int[]> entry in levels)
            {
                if (entry.Key > level)
                {
                    break;
                }
                found = entry.Value;
            }
            return found;
        }

        public ArtifactConfig GetArtifactConfig(int gid)
        {
            ArtifactConfig config;
            artifacts.TryGetValue(gid, out config);
            return config;
        }

        public EquipConfig GetEquipConfig(int gid)
        {
            EquipConfig config;
            equips.TryGetValue(gid, out config);
            return config;
        }

        public AttachmentConfig GetGemConfig(int gid)
        {
            AttachmentConfig[] configs;
            return gems.TryGetValue(gid, out configs) && configs.Length > 0 ? configs[0] : null;
        }

        /// <summary>
        /// The rune at a quality, or null for an unknown rune or quality.
        /// </summary>
        public RuneConfig GetRuneConfig(int gid, int quality)
        {
            RuneConfig[] configs;
            if (!runes.TryGetValue(gid, out configs) || quality < 0 || quality >= configs.Length)
            {
                return null;
            }
            return configs[quality];
        }

        /// <summary>
        /// The attributes a mastery type grants at a level, summed over all lower levels; null at
        /// level 0 or for an unknown type.
        /// </summary>
        public Ability[] GetMasterAbilities(int masterType, int masterLevel)
        {
            Ability[][] levels;
            if (!masters.TryGetValue(masterType, out levels) || masterLevel <= 0)
            {
                return null;
            }
            return levels[System.Math.Min(masterLevel, levels.Length - 1)];
        }

        public AttachmentConfig GetGlyphConfig(int gid)
        {
            AttachmentConfig config;
            glyphs.TryGetValue(gid, out config);
            return config;
        }

        /// <summary>
        /// The set a glyph belongs to; 0 for a glyph the config does not hold.
        /// </summary>
        public int GetGlyphSetType(int gid)
        {
            int setType;
            glyphSets.TryGetValue(gid, out setType);
            return setType;
        }

        public bool TryGetGlyphAffixType(int affixGid, out AbilityType type)
        {
            return glyphAffixTypes.TryGetValue(affixGid, out type);
        }

        /// <summary>
        /// The bonus of a set worn with count pieces: that of the highest piece count reached
        /// (it already holds the bonuses below it), or null when none is reached.
        /// </summary>
        public AttachmentConfig GetGlyphSetConfig(int setType, int count)
        {
            SortedDictionary<int, AttachmentConfig> configs;
            AttachmentConfig reached = null;
            if (glyphSetConfigs.TryGetValue(setType, out configs))
            {
                foreach (KeyValuePair<int, AttachmentConfig> pair in configs)
                {
                    if (pair.Key <= count)
                    {
                        reached = pair.Value;
                    }
                }
            }
            return reached;
        }

        public float GetShootRate(float shoot)
        {
            return Map(shootMapping, shoot);
        }

        public float GetDodgeRate(float dodge)
        {
            return Map(dodgeMapping, dodge);
        }

        public float GetCriticalRate(float critical)
        {
            return Map(criticalMapping, critical);
        }

        public float GetTenacityRate(float tenacity)
        {
            return Map(tenacityMapping, tenacity);
        }

        /// <summary>
        /// Reads a rate off breakpoints sorted by points, straight between two breakpoints and
        /// flat beyond the first and the last: with (0,0) and (100,0.2), 50 points give 0.1.
        /// </summary>
        private static float Map(KeyValuePair<float, float>[] mapping, float value)
        {
            if (mapping.Length == 0)
            {
                return 0;
            }
            if (value <= mapping[0].Key)
            {
                return mapping[0].Value;
            }
            for (int i = 1; i < mapping.Length; i++)
            {
                if (value <= mapping[i].Key)
                {
                    KeyValuePair<float, float> low = mapping[i - 1];
                    KeyValuePair<float, float> high = mapping[i];
                    return low.Value + (high.Value - low.Value) * (value - low.Key) / (high.Key - low.Key);
                }
            }
            return mapping[mapping.Length - 1].Value;
        }
    }
}
