using System.Collections.Generic;
using LBE.Configs;

namespace LBE.Data
{
    /// <summary>
    /// A warrior as an army lists it before the battle: its type, level and place on its side's
    /// grid. leftGrid is the column of its left edge on its own side (columns count from the
    /// centre line outward), topGrid the row of its top edge; both may be fractions for escort
    /// soldiers. Soldiers take the config of their level, heroes and monsters the config of their
    /// upgrade, walls (the BOSS category) the only one they have.
    /// </summary>
    public class WarriorInfo
    {
        public const int INFO_TYPE_SOLDIER = 0;
        public const int INFO_TYPE_HERO = 1;
        public const int INFO_TYPE_WALL = 2;

        // Header row: info type, type, level, upgrade, star, master level, left and top grid times
        // 100, hp, energy, then the source id as two halves.
        private const int HEADER_SIZE = 12;

        public WarriorConfig config;
        public int level;
        public float leftGrid;
        public float topGrid;
        /// <summary>
        /// The id of the hero (or of the hero an escort follows) this warrior was made from.
        /// </summary>
        public long source;
        /// <summary>
        /// Hp and energy carried over from an earlier fight, or -1 to start full (hp) and at the
        /// initial energy. A wall takes its hp from here.
        /// </summary>
        public int serverHp = -1;
        public int serverEnergy = -1;

        protected WarriorInfo(WarriorConfig config, int level, float leftGrid, float topGrid)
        {
            this.config = config;
            this.level = level;
            this.leftGrid = leftGrid;
            this.topGrid = topGrid;
        }

        public WarriorConfig Config
        {
            get { return config; }
        }

        public int Type
        {
            get { return config.type; }
        }

        public int Level
        {
            get { return level; }
        }

        public int WidthGrid
        {
            get { return config.gridWidth; }
        }

        public int HeightGrid
        {
            get { return config.gridHeight; }
        }

        public bool IsHero
        {
            get { return this is HeroInfo; }
        }

        public bool IsSoldier
        {
            get { return config.category == WarriorCategory.SOLDIER; }
        }

        public bool IsWall
        {
            get { return config.category == WarriorCategory.BOSS; }
        }

        protected virtual int InfoType
        {
            get { return IsWall ? INFO_TYPE_WALL : INFO_TYPE_SOLDIER; }
        }

        /// <summary>
        /// Whether the two grid rectangles on the same side share a cell. On the left side a
        /// warrior covers the columns from leftGrid toward the centre, on the right side from
        /// leftGrid outward.
        /// </summary>
        public bool Intersect(WarriorInfo other, bool isLeft)
        {
            float myLeft = isLeft ? leftGrid - WidthGrid + 1 : leftGrid;
            float otherLeft = isLeft ? other.leftGrid - other.WidthGrid + 1 : other.leftGrid;
            return myLeft < otherLeft + other.WidthGrid && otherLeft < myLeft + WidthGrid
                && topGrid < other.topGrid + other.HeightGrid && other.topGrid < topGrid + HeightGrid;
        }

        /// <summary>
        /// The spells this warrior fights with: its normal attack and passive skills from the
        /// config, then (for heroes) the learned skills, buffs and artifact skills. Unknown spell
        /// ids are left out.
        /// </summary>
        public SpellConfig[] GetSpells()
        {
            List<SpellConfig> spells = new List<SpellConfig>();
            int[] info = config.spellsInfo;
            if (info != null && info.Length >= 2)
            {
                AddSpell(spells, info[0], info[1]);
                for (int i = 2; i < info.Length; i++)
                {
                    AddSpell(spells, info[i], 0);
                }
            }
            AddExtraSpells(spells);
            return spells.ToArray();
        }

        /// <summary>
        /// A monster's rush skills, each a spell of its own with the rush entry's apRate, cast once
        /// at its rushTime: seconds counted, as every skill's initial cooldown, from when the
        /// warriors begin.
        /// </summary>
        protected virtual void AddExtraSpells(List<SpellConfig> spells)
        {
            int[] rush = ConfigsManager.Instance.GetMonsterSpells(Type, level);
            for (int i = 0; rush != null && i + 2 < rush.Length; i += 3)
            {
                SpellConfig spell = ConfigsManager.Instance.GetSpellConfig(rush[i], 0);
                if (spell != null)
                {
                    spell = spell.Clone();
                    spell.apRate = ConfigsManager.ValueToScale(rush[i + 1]);
                    spell.initialCD = rush[i + 2];
                    spell.coolDownTime = float.MaxValue;
                    spells.Add(spell);
                }
            }
        }

        protected static void AddSpell(List<SpellConfig> spells, int type, int level)
        {
            SpellConfig spell = ConfigsManager.Instance.GetSpellConfig(type, level);
            if (spell != null)
            {
                spells.Add(spell);
            }
        }

        /// <summary>
        /// Turns a left grid on the right side into the left grid of the mirrored place on the left
        /// side, whose columns run the other way: a warrior two wide at column 3 covers 3 and 4, so
        /// its mirror starts at 4.
        /// </summary>
        public static float FromRightToLeft(float left, int width)
        {
            return left + width - 1;
        }

        public static WarriorInfo Create(int type, int level, int upgrade, int star, int masterLevel)
        {
            return Create(type, level, upgrade, star, masterLevel, 0, 0);
        }

        public static WarriorInfo Create(int type, int level, int upgrade, int star, int masterLevel, float leftGrid, float topGrid)
        {
            WarriorCategory category = ConfigsManager.Instance.GetWarriorCategory(type);
            if (category == WarriorCategory.HERO || category == WarriorCategory.MONSTER)
            {
                return new HeroInfo(type, level, upgrade, star, masterLevel, leftGrid, topGrid);
            }
            // Soldier configs are kept one per level, walls have a single one.
            int index = category == WarriorCategory.SOLDIER ? level : 0;
            return new WarriorInfo(ConfigsManager.Instance.GetWarriorConfig(type, index), level, leftGrid, topGrid);
        }

        public static WarriorInfo Create(int[][] data, ref int offset)
        {
            return Create(data, ref offset, Playback.VERSION);
        }

        /// <summary>
        /// Reads one warrior from the army rows at offset and moves offset past it. The layout has
        /// not changed since the first version, so every version is read the same way.
        /// </summary>
        public static WarriorInfo Create(int[][] data, ref int offset, int version)
        {
            int[] header = data[offset++];
            WarriorInfo info = Create(header[1], header[2], header[3], header[4], header[5], header[6] / 100f, header[7] / 100f);
            info.serverHp = header[8];
            info.serverEnergy = header[9];
            info.source = ((long)header[10] << 32) | (uint)header[11];
            info.ReadRows(data, ref offset);
            return info;
        }

        protected virtual void ReadRows(int[][] data, ref int offset)
        {
        }

        /// <summary>
        /// Appends this warrior's rows in the layout Create reads.
        /// </summary>
        public void Write(List<int[]> data)
        {
            HeroInfo hero = this as HeroInfo;
            data.Add(new int[HEADER_SIZE] { InfoType, Type, level, config.upgrade, hero != null ? hero.star : 0, hero != null ? hero.masterLevel : 0,
                (int)System.Math.Round(leftGrid * 100), (int)System.Math.Round(topGrid * 100), serverHp, serverEnergy, (int)(source >> 32), (int)source });
            WriteRows(data);
        }

        protected virtual void WriteRows(List<int[]> data)
        {
        }
    }
}
