/*
 * Adds what a hero or monster carries to the base warrior, both in its spell list and in its saved
 * rows. The base GetSpells calls AddExtraSpells, which here keeps the monster rush skills from the
 * base, then adds learned skills, then artifact passives and combination skills. ReadRows and
 * WriteRows handle the rows after the header that the base Create and Write handle, and both must
 * keep the same order.
 */
using System.Collections.Generic;
using LBE.Configs;

namespace LBE.Data
{
    /// <summary>
    /// A hero or monster with what it carries: SpellsInfo as (gid, level) pairs, EquipsInfo as
    /// (gid, level) pairs, GemsInfo as (equip gid, gem gid, level) triples, ArtifactInfo as
    /// (gid, level) pairs and GlyphInfo as one row per glyph: its gid, then (affix gid, value)
    /// pairs.
    /// </summary>
    public class HeroInfo : WarriorInfo
    {
        public int star;
        public int masterLevel;
        public int[] SpellsInfo = new int[0];
        public int[] EquipsInfo = new int[0];
        public int[] GemsInfo = new int[0];
        public int[] ArtifactInfo = new int[0];
        public int[][] GlyphInfo = new int[0][];

        public HeroInfo(int type, int level, int upgrade, int star, int masterLevel)
            : this(type, level, upgrade, star, masterLevel, 0, 0)
        {
        }

        /// <summary>
        /// The config is looked up by upgrade, unlike soldiers, whose configs are looked up by
        /// level.
        /// </summary>
        public HeroInfo(int type, int level, int upgrade, int star, int masterLevel, float leftGrid, float topGrid)
            : base(ConfigsManager.Instance.GetWarriorConfig(type, upgrade), level, leftGrid, topGrid)
        {
            this.star = star;
            this.masterLevel = masterLevel;
        }

        protected override int InfoType
        {
            get { return INFO_TYPE_HERO; }
        }

        protected override void AddExtraSpells(List<SpellConfig> spells)
        {
            base.AddExtraSpells(spells);
            // Pairs are (gid, level); a trailing odd entry is ignored, so [101,3,102] adds only
            // spell 101 at level 3.
            for (int i = 0; i + 1 < SpellsInfo.Length; i += 2)
            {
                AddSpell(spells, SpellsInfo[i], SpellsInfo[i + 1]);
            }
            for (int i = 0; i + 1 < ArtifactInfo.Length; i += 2)
            {
                ArtifactConfig artifact = ConfigsManager.Instance.GetArtifactConfig(ArtifactInfo[i]);
                if (artifact != null && artifact.passiveSkillId != 0)
                {
                    // The artifact's level is used as the spell level.
                    AddSpell(spells, artifact.passiveSkillId, ArtifactInfo[i + 1]);
                }
                // An artifact that belongs to this hero's combination also brings the
                // combination's skills.
                HeroArtifactConfig combine;
                // heroArtifactMap is keyed by artifact gid, so only artifacts listed in this
                // hero's config bring the three combination skills, each at the artifact's level.
                if (config.heroArtifactMap.TryGetValue(ArtifactInfo[i], out combine))
                {
                    AddSpell(spells, combine.heroSkillId, ArtifactInfo[i + 1]);
                    AddSpell(spells, combine.itemSkillId, ArtifactInfo[i + 1]);
                    AddSpell(spells, combine.itemExtraPassiveSkillId, ArtifactInfo[i + 1]);
                }
            }
        }

        protected override void ReadRows(int[][] data, ref int offset)
        {
            // The row arrays are assigned by reference, so later changes to data show here.
            SpellsInfo = data[offset++];
            EquipsInfo = data[offset++];
            GemsInfo = data[offset++];
            ArtifactInfo = data[offset++];
            // A count row comes before the glyph rows because glyph rows vary in length; [2] means
            // the next two rows are glyphs.
            int glyphCount = data[offset++][0];
            GlyphInfo = new int[glyphCount][];
            for (int i = 0; i < glyphCount; i++)
            {
                GlyphInfo[i] = data[offset++];
            }
        }

        protected override void WriteRows(List<int[]> data)
        {
            data.Add(SpellsInfo);
            data.Add(EquipsInfo);
            data.Add(GemsInfo);
            data.Add(ArtifactInfo);
            // This writes the count row that ReadRows reads before the glyph rows.
            data.Add(new int[] { GlyphInfo.Length });
            data.AddRange(GlyphInfo);
        }
    }
}
