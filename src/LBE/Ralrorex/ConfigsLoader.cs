/*
 * Converts one Conf.PBConf into the runtime tables used by battle and power-rank code, then hands
 * them to ConfigsManager, PowerRankManager, AttributeHelper and HeroLeadSoldierConfigs. Load
 * drives the whole process. It first runs the UnCompress overloads, which fill omitted fields on
 * the PB objects in place: generated name keys, zero-padded lists and values inherited from the
 * previous skill level. Only after that does it run the Load* builders, which read those filled
 * fields and return dictionaries keyed by gid. Some builders depend on earlier results; for
 * example, skills need the conditions map. Integer values in _X10000 fields, or of a scale ability
 * type, are multiplied by scale.
 */
using LBE.Configs;
using JsonFx.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using UnityEngine;
using SyveRix;
using Conf = config;

namespace LBE.Ralrorex
{
    /// <summary>
    /// Has no instance fields, so nothing carries over between calls; every table is rebuilt from
    /// the conf passed to Load.
    /// </summary>
    public class ConfigsLoader
    {
        /// <summary>
        /// Multiplier for integer config values stored at ten-thousand-fold precision:
        /// ValueToScale(2500) returns 0.25 and ValueToScale(1500) returns 0.15.
        /// </summary>
        public const float scale = 0.0001f;

        public ConfigsLoader()
        {
        }

        public static float ValueToScale(float value)
        {
            return value * scale;
        }

        public void Load(Conf.PBConf conf)
        {
            // This must come first. The builders below read fields that UnCompress fills in, such
            // as generated nameIds and moveSpeed lists unpacked from moveSpeed_X10. Without it,
            // those lists can be empty, and indexing them by upgrade in AddNewWarriorMainConfig
            // would throw.
            UnCompress(conf);
            List<KeyValuePair<float, float>> shootMapping = new List<KeyValuePair<float, float>>();
            List<KeyValuePair<float, float>> dodgeMapping = new List<KeyValuePair<float, float>>();
            List<KeyValuePair<float, float>> criticalMapping = new List<KeyValuePair<float, float>>();
            List<KeyValuePair<float, float>> tenacityMapping = new List<KeyValuePair<float, float>>();
            Conf.PBAttrMappingConf attrMapping = conf.attrMapping;
            // The loop length comes from critical, so value, shoot, dodge and tenacity each need
            // at least as many entries. Row i pairs each stat's threshold with the same scaled
            // value: value 5000 and shoot 120 give the shoot pair (120, 0.5).
            for (int i = 0; i < attrMapping.critical.Count; i++)
            {
                float value = ValueToScale(attrMapping.value[i]);
                shootMapping.Add(new KeyValuePair<float, float>(attrMapping.shoot[i], value));
                dodgeMapping.Add(new KeyValuePair<float, float>(attrMapping.dodge[i], value));
                criticalMapping.Add(new KeyValuePair<float, float>(attrMapping.critical[i], value));
                tenacityMapping.Add(new KeyValuePair<float, float>(attrMapping.tenacity[i], value));
            }
            // Conditions are built before skills because effect and branch configs look conditions
            // up by id, and a missing id throws.
            Dictionary<int, Conditions> conditionsMap = LoadConditionsMap(conf);
            Dictionary<int, List<HeroArtifactConfig>> heroArtifacts = LoadHeroArtifactData(conf);
            Dictionary<int, SpellConfig[]> spells = LoadSkillConfig(conf, conditionsMap);
            Dictionary<int, WarriorConfig[]> warriors = new Dictionary<int, WarriorConfig[]>();
            // Fills warriors in place. If newWarriorConf is null it stays empty and no warrior
            // configs exist.
            LoadNewWarriorConfig(conf, warriors);
            Dictionary<int, ArtifactConfig> artifacts = LoadArtifactConfig(conf, spells);
            Dictionary<int, RuneConfig[]> properties = LoadRuneConfig(conf);
            Dictionary<int, Ability[][]> abilities = LoadMasterConfig(conf);
            Dictionary<int, AttachmentConfig> templateConfigs = LoadGlyphBaseConfigs(conf);
            Dictionary<int, int> glyphSets = LoadGlyphSetMapping(conf);
            Dictionary<int, AbilityType> affixTypes = LoadGlyphAffixMapping(conf);
            Dictionary<int, SortedDictionary<int, AttachmentConfig>> setConfigs = LoadGlyphSetConfigs(conf);
            // Monster spells, equips, gems and techs are built inline here. The four mapping lists
            // are turned into arrays so ConfigsManager receives fixed-length tables.
            ConfigsManager.Instance.Initiate(conf.version, warriors, spells, LoadEquipConfig(conf), LoadGemConfig(conf), artifacts, LoadTechConfig(conf), shootMapping.ToArray(), dodgeMapping.ToArray(), criticalMapping.ToArray(), tenacityMapping.ToArray(), LoadMonsterSpells(conf), properties, abilities, templateConfigs, glyphSets, affixTypes, setConfigs);
            // Skips the warrior tables when newWarriorConf is absent, as the warrior loaders do.
            PowerRankManager.Instance.Conf = LoadPowerRankConf(conf);
            AttributeHelper.Instance.SetArtifactConf(artifacts);
            AttributeHelper.Instance.SetUserLevelLimit(conf);
            // Runs last and fills the HeroLeadSoldierConfigs singleton directly instead of
            // returning a table.
            InitHeroLeadSoldierConfig(conf);
        }

        /// <summary>
        /// Warriors are only visited when newWarriorConf is present, whereas heroRuneConf and
        /// skillConf are iterated unconditionally and must not be null.
        /// </summary>
        private void UnCompress(Conf.PBConf conf)
        {
            if (conf.newWarriorConf != null)
            {
                foreach (Conf.PBWarriorItemConf warrior in conf.newWarriorConf.warriors)
                {
                    UnCompress(warrior);
                }
            }
            foreach (Conf.PBHeroRuneConf rune in conf.heroRuneConf)
            {
                UnCompress(rune);
            }
            foreach (Conf.PBSkillConf skill in conf.skillConf)
            {
                // skillEffectCompressed is a single config-wide flag that decides whether effect
                // fields may be inherited from the previous level of the same skill.
                UnCompress(skill, conf.skillEffectCompressed);
            }
        }

        private void UnCompress(Conf.PBSkillConf skillConf, bool skillEffectCompressed)
        {
            // An explicit nameId wins. Otherwise nameIdInt is used, and failing that gid: gid 1001
            // with neither set gives "skill_1001".
            if (!skillConf.nameIdSpecified)
            {
                if (skillConf.nameIdIntSpecified)
                {
                    skillConf.nameId = "skill_" + skillConf.nameIdInt;
                }
                else
                {
                    skillConf.nameId = "skill_" + skillConf.gid;
                }
            }
            if (!skillConf.iconSpecified)
            {
                // iconInt 12 gives "icon_skill12", with no zero padding, unlike the rune keys
                // below.
                skillConf.icon = "icon_skill" + skillConf.iconInt;
            }
            // Each axis list is padded with one 0 per attack animation only when it is completely
            // empty, so all three can be indexed by attack index. A partly filled list is left as
            // it is.
            if (skillConf.attackDoTimes.Count > 0)
            {
                if (skillConf.weaponStartPositionXs.Count == 0)
                {
                    for (int i = 0; i < skillConf.attackDoTimes.Count; i++)
                    {
                        skillConf.weaponStartPositionXs.Add(0f);
                    }
                }
                if (skillConf.weaponStartPositionYs.Count == 0)
                {
                    for (int j = 0; j < skillConf.attackDoTimes.Count; j++)
                    {
                        skillConf.weaponStartPositionYs.Add(0f);
                    }
                }
                if (skillConf.weaponStartPositionZs.Count == 0)
                {
                    for (int k = 0; k < skillConf.attackDoTimes.Count; k++)
                    {
                        skillConf.weaponStartPositionZs.Add(0f);
                    }
                }
            }
            Conf.PBSkillLevelConf preLevelConf = null;
            // Levels are processed in list order, and each one sees its already-filled
            // predecessor, so inherited values cascade: a value set only on level 0 reaches level
            // 3 through levels 1 and 2.
            foreach (Conf.PBSkillLevelConf levelConf in skillConf.levelConfs)
            {
                UnCompress(levelConf, preLevelConf, skillEffectCompressed);
                preLevelConf = levelConf;
            }
        }

        /// <summary>
        /// Fills one level. Each field0..2 falls back to its Int twin. From the second level on, an
        /// unset cooldown or rate is copied from the previous level, and effects are unpacked
        /// against the previous level's effect at the same index.
        /// </summary>
        private void UnCompress(Conf.PBSkillLevelConf levelConf, Conf.PBSkillLevelConf preLevelConf, bool skillEffectCompressed)
        {
            // The Int fallback applies only when the plain field is absent and the Int form is
            // present. With neither set, the field keeps its default.
            if (!levelConf.field0Specified && levelConf.field0IntSpecified)
            {
                levelConf.field0 = levelConf.field0Int;
            }
            if (!levelConf.field1Specified && levelConf.field1IntSpecified)
            {
                levelConf.field1 = levelConf.field1Int;
            }
            if (!levelConf.field2Specified && levelConf.field2IntSpecified)
            {
                levelConf.field2 = levelConf.field2Int;
            }
            // The first level has no predecessor, so its unset initialCD and rates stay at their
            // defaults.
            if (preLevelConf != null)
            {
                if (!levelConf.initialCDSpecified)
                {
                    levelConf.initialCD = preLevelConf.initialCD;
                }
                if (!levelConf.attackRate_X10000Specified)
                {
                    levelConf.attackRate_X10000 = preLevelConf.attackRate_X10000;
                }
                if (!levelConf.apRate_X10000Specified)
                {
                    levelConf.apRate_X10000 = preLevelConf.apRate_X10000;
                }
                // Effects are paired by position. An effect beyond the previous level's effect
                // count is used exactly as given, and so is every effect when
                // skillEffectCompressed is false.
                for (int i = 0; i < levelConf.effects.Count; i++)
                {
                    Conf.PBSkillEffectConf preEffectConf = (i < preLevelConf.effects.Count) ? preLevelConf.effects[i] : null;
                    if (preEffectConf != null && skillEffectCompressed)
                    {
                        UnCompress(levelConf.effects[i], preEffectConf);
                    }
                }
            }
        }

        /// <summary>
        /// Copies each unset field from the matching previous-level effect, but only when that
        /// effect has it set. A value absent on both stays at its default, and a value set here is
        /// never overwritten.
        /// </summary>
        private void UnCompress(Conf.PBSkillEffectConf effectConf, Conf.PBSkillEffectConf preEffectConf)
        {
            if (!effectConf.modifierEnumSpecified && preEffectConf.modifierEnumSpecified)
            {
                effectConf.modifierEnum = preEffectConf.modifierEnum;
            }
            if (!effectConf.conditionIDSpecified && preEffectConf.conditionIDSpecified)
            {
                effectConf.conditionID = preEffectConf.conditionID;
            }
            if (!effectConf.targetSelectorEnumSpecified && preEffectConf.targetSelectorEnumSpecified)
            {
                effectConf.targetSelectorEnum = preEffectConf.targetSelectorEnum;
            }
            if (!effectConf.registerTargetEnumSpecified && preEffectConf.registerTargetEnumSpecified)
            {
                effectConf.registerTargetEnum = preEffectConf.registerTargetEnum;
            }
            if (!effectConf.registerMomentEnumSpecified && preEffectConf.registerMomentEnumSpecified)
            {
                effectConf.registerMomentEnum = preEffectConf.registerMomentEnum;
            }
            if (!effectConf.extra0IntSpecified && preEffectConf.extra0IntSpecified)
            {
                effectConf.extra0Int = preEffectConf.extra0Int;
            }
            if (!effectConf.extra0FloatSpecified && preEffectConf.extra0FloatSpecified)
            {
                effectConf.extra0Float = preEffectConf.extra0Float;
            }
            if (!effectConf.extra1IntSpecified && preEffectConf.extra1IntSpecified)
            {
                effectConf.extra1Int = preEffectConf.extra1Int;
            }
            if (!effectConf.extra1FloatSpecified && preEffectConf.extra1FloatSpecified)
            {
                effectConf.extra1Float = preEffectConf.extra1Float;
            }
            if (!effectConf.extra2IntSpecified && preEffectConf.extra2IntSpecified)
            {
                effectConf.extra2Int = preEffectConf.extra2Int;
            }
            if (!effectConf.extra2FloatSpecified && preEffectConf.extra2FloatSpecified)
            {
                effectConf.extra2Float = preEffectConf.extra2Float;
            }
            // Ability-typed extras are inherited separately from the int and float forms;
            // CreateEffectConfig later checks the ability form first.
            if (!effectConf.extra0AbilitySpecified && preEffectConf.extra0AbilitySpecified)
            {
                effectConf.extra0Ability = preEffectConf.extra0Ability;
            }
            if (!effectConf.extra1AbilitySpecified && preEffectConf.extra1AbilitySpecified)
            {
                effectConf.extra1Ability = preEffectConf.extra1Ability;
            }
        }

        private void UnCompress(Conf.PBHeroRuneConf runeConf)
        {
            if (runeConf.iconSpecified == false)
            {
                // D3 and D5 pad with leading zeros but do not truncate longer numbers. iconId 7
                // gives "composite_icon_007", nameIdInt 42 gives "compositeB_00042" and descIdInt
                // 5 gives "compositeB_02005".
                runeConf.icon = "composite_icon_" + string.Format("{0:D3}", runeConf.iconId);
            }
            if (runeConf.nameIdSpecified == false)
            {
                runeConf.nameId = "compositeB_" + string.Format("{0:D5}", runeConf.nameIdInt);
            }
            if (runeConf.descIdSpecified == false)
            {
                runeConf.descId = "compositeB_02" + string.Format("{0:D3}", runeConf.descIdInt);
            }
        }

        private void UnCompress(Conf.PBWarriorItemConf itemConf)
        {
            if (itemConf.nameIdSpecified == false)
            {
                // Only the last four digits of gid are used. For gid 1234567, 4567 + 10000 = 14567
                // gives "hero_014567"; the description key uses + 20000, giving "hero_024567", and
                // is generated for heroes only.
                itemConf.nameId = "hero_0" + (itemConf.gid % 10000 + 10000).ToString();
            }
            if (itemConf.descIdSpecified == false && itemConf.category == Conf.PBWarriorCategory.HERO)
            {
                itemConf.descId = "hero_0" + (itemConf.gid % 10000 + 20000).ToString();
            }
            // Speeds arrive in tenths, so moveSpeed_X10 of 35 becomes 3.5. The list is then padded
            // with its last value up to upgradeCount: [30, 35] with upgradeCount 4 gives [3.0,
            // 3.5, 3.5, 3.5]. AddNewWarriorMainConfig later indexes this list by upgrade.
            if (itemConf.moveSpeed.Count == 0 && itemConf.moveSpeed_X10.Count > 0)
            {
                foreach (int each in itemConf.moveSpeed_X10)
                {
                    itemConf.moveSpeed.Add(each * 0.1f);
                }
                float moveSpeed = itemConf.moveSpeed.Count > 0 ? itemConf.moveSpeed[itemConf.moveSpeed.Count - 1] : 0.0f;
                for (int i = itemConf.moveSpeed.Count; i < itemConf.upgradeCount; i++)
                {
                    itemConf.moveSpeed.Add(moveSpeed);
                }
            }
            // Same unpacking and padding as moveSpeed, applied to moveActRate.
            if (itemConf.moveActRate.Count == 0 && itemConf.moveActRate_X10.Count > 0)
            {
                foreach (int each in itemConf.moveActRate_X10)
                {
                    itemConf.moveActRate.Add(each * 0.1f);
                }
                float moveActRate = itemConf.moveActRate.Count > 0 ? itemConf.moveActRate[itemConf.moveActRate.Count - 1] : 0.0f;
                for (int i = itemConf.moveActRate.Count; i < itemConf.upgradeCount; i++)
                {
                    itemConf.moveActRate.Add(moveActRate);
                }
            }
            // Runs only when no string ids were given. Each int becomes a string key: id 12 gives
            // 0 + 600000 + 12 = 600012 and the key "hero_600012".
            if (itemConf.intensifyIdInt.Count > 0 && itemConf.intensifyId.Count == 0)
            {
                foreach (int id in itemConf.intensifyIdInt)
                {
                    itemConf.intensifyId.Add("hero_" + (0 + 600000 + id));
                }
            }
        }

        /// <summary>
        /// Reads data as [count, soldierId] pairs and builds one Item per pair, so data needs an
        /// even length; an odd trailing value makes data[i + 1] throw. Ids below 1000000 are offset
        /// by 22000000: [5, 301, 2, 22000450] gives (22000301, 5) and (22000450, 2).
        /// </summary>
        private HeroLeadSoldierConfigs.Item[] CreateLeadItem(int[] data)
        {
            HeroLeadSoldierConfigs.Item[] items = new HeroLeadSoldierConfigs.Item[data.Length / 2];
            for (int i = 0; i < data.Length; i += 2)
            {
                int index = i / 2;
                int soldierId = data[i + 1];
                int count = data[i];
                if (soldierId < 1000000)
                {
                    soldierId += 22000000;
                }
                items[index] = new HeroLeadSoldierConfigs.Item(soldierId, count);
            }
            return items;
        }

        /// <summary>
        /// Decodes each warrior's petInfo into one Item array per upgrade. Warriors with an empty
        /// petInfo get no entry in HeroLeadSoldierConfigs.
        /// </summary>
        private void InitHeroLeadSoldierConfig(Conf.PBConf conf)
        {
            if (conf.newWarriorConf == null)
            {
                return;
            }

            HeroLeadSoldierConfigs configs = HeroLeadSoldierConfigs.Instance;
            foreach (Conf.PBWarriorItemConf warrior in conf.newWarriorConf.warriors)
            {
                if(warrior.petInfo.Count == 0) 
                {
                    continue;
                }

                HeroLeadSoldierConfigs.Item[][] itemsGroup = new HeroLeadSoldierConfigs.Item[warrior.upgradeCount][];
                // The group is registered before it is filled. Upgrades that have no petInfo
                // record keep a null slot.
                configs.Add(warrior.gid, itemsGroup);

                int currentUpgrade = 0;
                List<int> petInfo = warrior.petInfo;
                int index = 0;
                int[] data = new int[0];
                // petInfo is a run of records, each either a length n followed by n values, or a
                // single -1 meaning repeat the previous record's data. [2, 5, 301, -1, 4, 3, 301,
                // 1, 502] gives upgrades 0 and 1 from [5, 301] and upgrade 2 from [3, 301, 1,
                // 502]. More records than upgradeCount overrun itemsGroup and throw.
                while(index < petInfo.Count)
                {
                    int arrayLength = petInfo[index++];
                    if (arrayLength == -1)
                    {
                        // Reuses data from the previous record, which persists across loop passes.
                        // A -1 as the very first record yields an empty Item array, because data
                        // starts as an empty array.
                        itemsGroup[currentUpgrade++] = CreateLeadItem(data);
                        continue;
                    }

                    data = new int[arrayLength];
                    for (int i = 0; i < data.Length; i++)
                    {
                        data[i] = petInfo[index++];
                    }
                    itemsGroup[currentUpgrade++] = CreateLeadItem(data);
                }
            }
        }

        /// <summary>
        /// A linear search that returns a copy of the first list whose id matches. A null result
        /// tells callers to skip, so an unknown id leaves that warrior without that power table.
        /// </summary>
        private int[] GetPowerRankArray(List<Conf.PBPowerRankListConf> configs, int id)
        {
            foreach (Conf.PBPowerRankListConf conf in configs)
            {
                if (conf.id == id)
                {
                    return conf.powerRank.ToArray();
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every power-rank factor and per-item power table. The lists it reads (glyphs,
        /// gems and others) must be present, since nothing here checks them for null; warriors are
        /// skipped when newWarriorConf is null.
        /// </summary>
        private PowerRankConf LoadPowerRankConf(Conf.PBConf conf)
        {
            PowerRankConf powerRankConf = new PowerRankConf();

            // Scalar factors are copied as they are, and list factors are copied into new arrays.
            powerRankConf.equipQualityF = conf.powerRankConf.equipQualityF;
            powerRankConf.equipLvF = conf.powerRankConf.equipLvF;
            powerRankConf.starGradeF = conf.powerRankConf.starGradeF;
            powerRankConf.skillF = conf.powerRankConf.skillF.ToArray();
            powerRankConf.gemF = conf.powerRankConf.gemF;
            powerRankConf.artQualityF = conf.powerRankConf.artQualityF;
            powerRankConf.artLvF = conf.powerRankConf.artLvF;
            powerRankConf.compositeF = conf.powerRankConf.compositeF.ToArray();

            if (conf.newWarriorConf != null)
            foreach (Conf.PBWarriorItemConf warrior in conf.newWarriorConf.warriors)
            {
                // Maps the PB category onto WarriorCategory by enum name, ignoring case; a PB name
                // with no matching member makes Enum.Parse throw. Categories not listed in the
                // switch contribute no power tables.
                WarriorCategory category = (WarriorCategory)(int)Enum.Parse(typeof(WarriorCategory), warrior.category.ToString(), true);
                switch(category)
                {
                    // Soldiers have only a base table. Heroes and monsters also get a star-growth
                    // table from powerRankGrowConfs, looked up by powerRankGrowId.
                    case WarriorCategory.SOLDIER:
                        {
                            int[] rankArray = GetPowerRankArray(conf.newWarriorConf.basePowerRankConfs, warrior.basePowerRankId);
                            if (rankArray != null)
                            {
                                powerRankConf.AddSoldierConf(warrior.gid, rankArray);
                            }
                        }
                        break;
                    case WarriorCategory.HERO:
                    case WarriorCategory.MONSTER:
                        {
                            int[] rankArray = GetPowerRankArray(conf.newWarriorConf.basePowerRankConfs, warrior.basePowerRankId);
                            if (rankArray != null)
                            {
                                powerRankConf.AddHeroUpgradeConf(warrior.gid, rankArray);
                            }
                            rankArray = GetPowerRankArray(conf.newWarriorConf.powerRankGrowConfs, warrior.powerRankGrowId);
                            if (rankArray != null)
                            {
                                powerRankConf.AddHeroStarConf(warrior.gid, rankArray);
                            }
                        }
                        break;
                }
            }

            // A leading 0 makes the array indexable by master level: powerRank [10, 25] becomes
            // [0, 10, 25]. heroMasterConf must be present here.
            int[] rankArray2 = new int[conf.heroMasterConf.powerRank.Count + 1];
            rankArray2[0] = 0;
            for(int i = 0; i < conf.heroMasterConf.powerRank.Count; i++)
            {
                rankArray2[i + 1] = conf.heroMasterConf.powerRank[i];
            }
            powerRankConf.SetHeroMasterPower(rankArray2);

            // Hero teams and hero artifacts both go through AddCombinePower, each keyed by its own
            // gid.
            foreach (Conf.PBHeroTeamConf hero in conf.heroTeamConf)
            {
                powerRankConf.AddCombinePower(hero.gid, hero.powerRank);
            }
            foreach (Conf.PBHeroArtifactConf item in conf.heroArtifactConf)
            {
                powerRankConf.AddCombinePower(item.gid, item.powerRank);
            }
            foreach (Conf.PBEquipConf equip in conf.equipConf)
            {
                powerRankConf.AddEquipPower(equip.gid, equip.powerRankBase, equip.powerRankIncrease);
            }
            foreach (Conf.PBGemConf gem in conf.gemConf)
            {
                powerRankConf.AddGemPower(gem.gid, gem.powerRank);
            }
            foreach (Conf.PBHeroRuneConf rune in conf.heroRuneConf)
            {
                // Holds one power value per rune quality, in qualityConf order, which is the same
                // index LoadRuneConfig uses for RuneConfig quality.
                int[] ranks = new int[rune.qualityConf.Count];
                for (int i = 0; i < rune.qualityConf.Count; i++)
                {
                    ranks[i] = (rune.qualityConf[i]).powerRank;
                }
                powerRankConf.AddRunePower(rune.gid, ranks);
            }
            foreach (Conf.PBBuildingConf building in conf.buildingConf)
            {
                // Buildings without battle decorations are skipped. Each decoration is stored at
                // its own level, so levels must run from 0 to Count - 1: a level of 3 among three
                // decorations throws, and a repeated level leaves some slot at 0.
                if (building.decoBattleConfs.Count > 0)
                {
                    int[] ranks = new int[building.decoBattleConfs.Count];
                    foreach (Conf.PBBuildingDecoBattleConf deco in building.decoBattleConfs)
                    {
                        ranks[deco.level] = deco.powerRank;
                    }
                    powerRankConf.AddBuildingConf(building.gId, ranks);
                }
            }

            foreach (Conf.PBGlyphConf glyph in conf.glyphConfs)
            {
                powerRankConf.AddGlyphBasePower(glyph.gid, glyph.powerRank);
            }
            foreach (Conf.PBGlyphAffixConf glyphAffix in conf.glyphAffixConfs)
            {
                powerRankConf.AddGlyphAffixPower(glyphAffix.gid, glyphAffix.attrMax, glyphAffix.powerRankMax);
            }
            foreach (Conf.PBGlyphSetConf glyphSet in conf.glyphSetConfs)
            {
                // counts and powerRanks are parallel lists, so powerRanks needs at least as many
                // entries as counts. Each threshold count is registered with its own power value.
                for (int i = 0; i < glyphSet.counts.Count; i++)
                {
                    powerRankConf.AddGlyphSetPower(glyphSet.gid, glyphSet.counts[i], glyphSet.powerRanks[i]);
                }
            }
            return powerRankConf;
        }

        /// <summary>
        /// Picks a getter by the enum name of one side of a condition. Only the argument that
        /// getter needs is used: valueDouble for FixValue and CanRush, valueStr parsed as an
        /// AbilityType for the attribute getters, and valueInt for the flag, result, type and
        /// distance getters. An unrecognised name returns null, which LoadOneCondition passes on
        /// unchanged.
        /// </summary>
        private ParamGetter LoadParamGetter(string varName, string valueStr, double valueDouble, int valueInt)
        {
            if (varName.Equals("FixValue"))
            {
                return new FixValueGetter(valueDouble);
            }
            else if (varName.Equals("TargetAttrPercent"))
            {
                // This Enum.Parse overload is case-sensitive, so valueStr must be an exact
                // AbilityType member name; otherwise it throws.
                return new TargetAttrPercentGetter((AbilityType)(int)Enum.Parse(typeof(AbilityType), valueStr));
            }
            else if (varName.Equals("TargetAttr"))
            {
                return new TargetAttrGetter((AbilityType)(int)Enum.Parse(typeof(AbilityType), valueStr));
            }
            else if (varName.Equals("SourceAttr"))
            {
                return new SourceAttrGetter((AbilityType)(int)Enum.Parse(typeof(AbilityType), valueStr));
            }
            else if (varName.Equals("TargetSpeFlag"))
            {
                return new TargetSpeFlagGetter(valueInt);
            }
            else if (varName.Equals("Random"))
            {
                return new RandomGetter();
            }
            else if (varName.Equals("AttackResult"))
            {
                return new AttackResultGetter(valueInt);
            }
            else if (varName.Equals("AttackType"))
            {
                return new AttackTypeGetter(valueInt);
            }
            else if (varName.Equals("CanRush"))
            {
                return new CanRushGetter((float)valueDouble);
            }
            else if (varName.Equals("SourceAttrPercent"))
            {
                return new SourceAttrPercentGetter((AbilityType)(int)Enum.Parse(typeof(AbilityType), valueStr));
            }
            else if (varName.Equals("TargetRank"))
            {
                // TargetRank and SourceRank share TargetRankGetter and are told apart only by the
                // 0 or 1 argument.
                return new TargetRankGetter(0);
            }
            else if (varName.Equals("SourceRank"))
            {
                return new TargetRankGetter(1);
            }
            else if (varName.Equals("SourceSpeFlag"))
            {
                return new SourceSpeFlagGetter(valueInt);
            }
            else if (varName.Equals("Distance"))
            {
                return new DistanceGetter(valueInt);
            }
            else if (varName.Equals("IsEnemy"))
            {
                return new IsEnemyGetter();
            }
            else if (varName.Equals("TargetSex"))
            {
                return new TargetSexGetter();
            }
            else if (varName.Equals("SourceSex"))
            {
                return new SourceSexGetter();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one comparison from two getters. When a scale-type target attribute is compared
        /// with a fixed value, on either side, the fixed value is rescaled so both sides use the
        /// same units. Only a TargetAttrGetter side triggers this.
        /// </summary>
        private Condition LoadOneCondition(Conf.PBCondition conf)
        {
            // The PB comparator is matched to Condition.Comparator by exact, case-sensitive name.
            Condition.Comparator comparator = (Condition.Comparator)(int)Enum.Parse(typeof(Condition.Comparator), conf.comparator.ToString());
            ParamGetter leftGetter = LoadParamGetter(conf.leftVarEnum.ToString(), conf.leftAbility.ToString(), conf.leftDouble, conf.leftInt);
            ParamGetter rightGetter = LoadParamGetter(conf.rightVarEnum.ToString(), conf.rightAbility.ToString(), conf.rightDouble, conf.rightInt);
            if (leftGetter is TargetAttrGetter && (leftGetter as TargetAttrGetter).IsScale() && rightGetter is FixValueGetter)
            {
                (rightGetter as FixValueGetter).ModifyToScale();
            }
            if (rightGetter is TargetAttrGetter && (rightGetter as TargetAttrGetter).IsScale() && leftGetter is FixValueGetter)
            {
                (leftGetter as FixValueGetter).ModifyToScale();
            }
            Condition condition = new Condition(leftGetter, rightGetter, comparator);
            return condition;
        }

        /// <summary>
        /// Every condition group is built up front and keyed by gid, and a repeated gid makes Add
        /// throw. Effects and branch spells later resolve their conditionID values through this
        /// map.
        /// </summary>
        private Dictionary<int, Conditions> LoadConditionsMap(Conf.PBConf conf)
        {
            Dictionary<int, Conditions> map = new Dictionary<int, Conditions>();
            foreach (Conf.PBConditionsConf conditionsConf in conf.conditionsConf)
            {
                Conditions conditions = new Conditions();
                conditions.id = conditionsConf.gid;
                conditions.conditions = new Condition[conditionsConf.condition.Count];
                for (int i = 0; i < conditionsConf.condition.Count; i++)
                {
                    conditions.conditions[i] = LoadOneCondition(conditionsConf.condition[i]);
                }
                map.Add(conditions.id, conditions);
            }
            return map;
        }

        /// <summary>
        /// Flattens the set into [skillId, apRate, rushTime, ...] in the set's order, which is
        /// rushTime from highest to lowest.
        /// </summary>
        private int[] getSkillData(SortedDictionary<int[], bool> set)
        {
            int[] data = new int[set.Count * 3];
            int index = 0;
            foreach (int[] val in set.Keys)
            {
                data[index++] = (val[1]);
                data[index++] = (val[2]);
                data[index++] = (val[0]);
            }

            return data;
        }

        /// <summary>
        /// Groups each monster's skillinfo quadruples [skillId, apRate, rushTime, rushLevel] by
        /// rush level. Entries are expected ordered by rushLevel, since the set built so far is
        /// saved under the old level whenever the level changes. The set is never cleared, so each
        /// level's array also contains every skill from earlier levels.
        /// </summary>
        private Dictionary<int, SortedDictionary<int, int[]>> LoadMonsterSpells(Conf.PBConf conf)
        {
            Dictionary<int, SortedDictionary<int, int[]>> dic = new Dictionary<int, SortedDictionary<int, int[]>>();
            foreach (Conf.PBHeroSkillConf skillConf in conf.monsterSkillConf)
            {
                SortedDictionary<int, int[]> skills = new SortedDictionary<int, int[]>();
                dic[skillConf.gid] = skills;
                SortedDictionary<int[], bool> set = new SortedDictionary<int[], bool>(new SkillComparer());
                // Starting at -1 means the first quadruple always triggers a save, which stores an
                // empty array under key -1.
                int currentRushLevel = -1;
                // The loop steps by 4 and reads i + 3, so the skillinfo length must be a multiple
                // of 4.
                for (int i = 0; i < skillConf.skillinfo.Count; i += 4)
                {
                    int skillId = skillConf.skillinfo[i];
                    int apRate = skillConf.skillinfo[i + 1];
                    int rushTime = skillConf.skillinfo[i + 2];
                    int rushLevel = skillConf.skillinfo[i + 3];
                    // [7, 50, 300, 0, 8, 60, 100, 1] gives key -1 an empty array, key 0 [7, 50,
                    // 300], and key 1 [7, 50, 300, 8, 60, 100]. A rush level that reappears later
                    // replaces its earlier entry.
                    if(rushLevel != currentRushLevel)
                    {
                        skills[currentRushLevel] = getSkillData(set);
                        currentRushLevel = rushLevel;
                    }
                    int[] infos = new int[3];
                    infos[0] = (rushTime);
                    infos[1] = (skillId);
                    infos[2] = (apRate);
                    // Keys are compared by rushTime alone, so two skills with the same rushTime
                    // for one monster make Add throw ArgumentException.
                    set.Add(infos, true);
                }
                // Stores the last rush level, which the loop itself never saves.
                skills[currentRushLevel] = getSkillData(set);
            }
            return dic;
        }

        /// <summary>
        /// Orders int[] keys by element 0 in descending order and ignores the other elements, so
        /// two arrays equal at index 0 count as the same key.
        /// </summary>
        class SkillComparer : IComparer<int[]>
        {
            public SkillComparer()
            {
            }

            public int Compare(int[] a, int[] b)
            {
                if (a[0] > b[0])
                {
                    return -1;
                }
                else if (a[0] < b[0])
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Groups hero artifact rows by heroId, keeping source order within each hero. The row's
        /// gid becomes compositeId, the value that CreateHeroArtifactMap and InitHeroComposite
        /// match against.
        /// </summary>
        private Dictionary<int, List<HeroArtifactConfig>> LoadHeroArtifactData(Conf.PBConf conf)
        {
            Dictionary<int, List<HeroArtifactConfig>> dic = new Dictionary<int, List<HeroArtifactConfig>>();
            foreach (Conf.PBHeroArtifactConf artifact in conf.heroArtifactConf)
            {
                List<HeroArtifactConfig> heroArtifacts;
                if (!dic.TryGetValue(artifact.heroId, out heroArtifacts))
                {
                    heroArtifacts = new List<HeroArtifactConfig>();
                    dic.Add(artifact.heroId, heroArtifacts);
                }
                
                HeroArtifactConfig heroArtifactConfig = new HeroArtifactConfig();
                heroArtifactConfig.heroSkillId = artifact.heroSkillId;
                heroArtifactConfig.itemId = artifact.itemId;
                heroArtifactConfig.itemSkillId = artifact.itemSkillId;
                heroArtifactConfig.compositeId = artifact.gid;
                heroArtifactConfig.itemExtraPassiveSkillId = artifact.itemExtraPassiveSkillId;
                heroArtifacts.Add(heroArtifactConfig);
            }

            return dic;
        }

        /// <summary>
        /// Stores one float per level in levelConf order, so level n reads values[n]. A repeated
        /// gid replaces the earlier entry because the indexer is used.
        /// </summary>
        private Dictionary<int, float[]> LoadTechConfig(Conf.PBConf conf)
        {
            Dictionary<int, float[]> configs = new Dictionary<int, float[]>();
            foreach (Conf.PBTechConf techConf in conf.techConf)
            {
                float[] values = new float[techConf.levelConf.Count];
                configs[techConf.gid] = values;
                int idx = 0;
                foreach (Conf.PBTechLevelConf levelConf in techConf.levelConf)
                {
                    values[idx++] = levelConf.techVal;
                }
            }

            return configs;
        }

        /// <summary>
        /// Each gem yields an attachment holding a single ability, and the ability name must be an
        /// exact AbilityType member. Scale types go through ValueToScale, so abilityValue 1500
        /// becomes 0.15; other types stay raw.
        /// </summary>
        private Dictionary<int, AttachmentConfig[]> LoadGemConfig(Conf.PBConf conf)
        {
            Dictionary<int, AttachmentConfig[]> configs = new Dictionary<int, AttachmentConfig[]>();
            foreach (Conf.PBGemConf gemConf in conf.gemConf)
            {
                AttachmentConfig[] attachments = new AttachmentConfig[1];
                configs[gemConf.gid] = attachments;
                AttachmentConfig config = new AttachmentConfig();
                attachments[0] = config;
                AbilityType abilityType = (AbilityType)(int)Enum.Parse(typeof(AbilityType), gemConf.ability);
                float value = gemConf.abilityValue;
                if(Ability.IsScaleAbilityType(abilityType)) 
                {
                    value = ValueToScale(value);
                }
                Ability ability = new Ability(abilityType, value);
                config.Initiate(gemConf.gid, new Ability[] { ability });
            }

            return configs;
        }

        /// <summary>
        /// Copies the current totals into a new array, so later changes to the dictionary do not
        /// alter arrays already stored for lower levels.
        /// </summary>
        private Ability[] ToAbilityArray(Dictionary<AbilityType, float> abilities)
        {
            Ability[] data = new Ability[abilities.Count];
            int index = 0;
            foreach (KeyValuePair<AbilityType, float> pair in abilities)
            {
                data[index++] = new Ability(pair.Key, pair.Value);
            }
            return data;
        }

        /// <summary>
        /// Builds cumulative category attributes per master level: level i + 1 holds the running
        /// totals of entries 0..i, summed per AbilityType. ability [ATTACK, HP, ATTACK] with value
        /// [5, 100, 3] gives level 1 {ATTACK 5}, level 2 {ATTACK 5, HP 100} and level 3 {ATTACK 8,
        /// HP 100}. Values are not rescaled here, and an absent heroMasterConf yields an empty
        /// table.
        /// </summary>
        private Dictionary<int, Ability[][]> LoadMasterConfig(Conf.PBConf conf)
        {
            Dictionary<int, Ability[][]> configs = new Dictionary<int, Ability[][]>();
            if (conf.heroMasterConf != null)
            {
                foreach (Conf.PBHeroMasterConf.PBTypeConf typeConf in conf.heroMasterConf.typeConf)
                {
                    Ability[][] abilities = new Ability[typeConf.ability.Count + 1][];
                    configs[typeConf.type] = abilities;
                    abilities[0] = null; //第0级不需品类属性
                    Dictionary<AbilityType, float> abilitiesDic = new Dictionary<AbilityType, float>();
                    for(int i = 0; i < typeConf.ability.Count; i++) 
                    {
                        float oldValue = 0.0f;
                        AbilityType abilityType = (AbilityType)(int)Enum.Parse(typeof(AbilityType), typeConf.ability[i].ToString());
                        if(abilitiesDic.TryGetValue(abilityType, out oldValue)) 
                        {
                            abilitiesDic[abilityType] = oldValue + typeConf.value[i];
                        }
                        else 
                        {
                            abilitiesDic[abilityType] = typeConf.value[i];
                        }
                        abilities[i + 1] = ToAbilityArray(abilitiesDic);
                    }
                }
            }
            return configs;
        }

        /// <summary>
        /// Creates one RuneConfig per quality index. Each quality's values list runs parallel to
        /// the rune's ability list, so it needs at least as many entries.
        /// </summary>
        private Dictionary<int, RuneConfig[]> LoadRuneConfig(Conf.PBConf conf)
        {
            Dictionary<int, RuneConfig[]> dic = new Dictionary<int, RuneConfig[]>();
            foreach (Conf.PBHeroRuneConf runeConf in conf.heroRuneConf)
            {
                RuneConfig[] runeConfigs = new RuneConfig[runeConf.qualityConf.Count];
                dic[runeConf.gid] = runeConfigs;
                for (int quality = 0; quality < runeConf.qualityConf.Count; quality++)
                {
                    Conf.PBHeroRuneConf.PBRuneQualityConf qConf = runeConf.qualityConf[quality];
                    Ability[] abilities = new Ability[runeConf.ability.Count];
                    for (int i = 0; i < abilities.Length; i++)
                    {
                        AbilityType abilityType = (AbilityType)(int)Enum.Parse(typeof(AbilityType), runeConf.ability[i].ToString());
                        abilities[i] = new Ability(abilityType, qConf.values[i]);
                    }
                    runeConfigs[quality] = new RuneConfig(runeConf.gid, quality, abilities);
                }
            }
            return dic;
        }

        /// <summary>
        /// A repeated gid keeps the last config, because the indexer overwrites earlier entries.
        /// </summary>
        private Dictionary<int, ArtifactConfig> LoadArtifactConfig(Conf.PBConf conf, Dictionary<int, SpellConfig[]> spellConfigs)
        {
            Dictionary<int, ArtifactConfig> configs = new Dictionary<int, ArtifactConfig>();
            foreach (Conf.PBArtifactConf artifact in conf.artifacts)
            {
                ArtifactConfig config = new ArtifactConfig();
                config.Initiate(artifact.gid, artifact.quality, artifact.passiveSkillId, artifact.maxLevel);
                configs[artifact.gid] = config;
            }
            return configs;
        }

        /// <summary>
        /// Writes slot index of the three parallel arrays. For scale types, both base and growth
        /// are converted: initValue 200 and attrGrowth 50 become 0.02 and 0.005.
        /// </summary>
        private void AddEquipConfigAbility(EquipConfig equipConfig, int index, Conf.PBEquipAttributeConf attrConf)
        {
            AbilityType abilityType = (AbilityType)(int)Enum.Parse(typeof(AbilityType), attrConf.attrType);
            equipConfig.abilityTypes[index] = abilityType;
            if (Ability.IsScaleAbilityType(abilityType))
            {
                equipConfig.baseValue[index] = ValueToScale(attrConf.initValue);
                equipConfig.growValue[index] = ValueToScale(attrConf.attrGrowth);
            }
            else
            {
                equipConfig.baseValue[index] = attrConf.initValue;
                equipConfig.growValue[index] = attrConf.attrGrowth;
            }
        }

        /// <summary>
        /// Normal attributes fill slots 0..attrList.Count - 1 and power-up attributes follow them,
        /// so with 3 normal and 2 power-up attributes the power-up ones occupy slots 3 and 4.
        /// </summary>
        private Dictionary<int, EquipConfig> LoadEquipConfig(Conf.PBConf conf)
        {
            Dictionary<int, EquipConfig> configs = new Dictionary<int, EquipConfig>();
            foreach (Conf.PBEquipConf equipConf in conf.equipConf)
            {
                EquipConfig equipConfig = new EquipConfig(equipConf.gid);
                configs[equipConf.gid] = equipConfig;
                equipConfig.quality = equipConf.quality;
                int abilityCount = equipConf.attrList.Count + equipConf.powerupAttrList.Count;
                equipConfig.abilityTypes = new AbilityType[abilityCount];
                equipConfig.baseValue = new float[abilityCount];
                equipConfig.growValue = new float[abilityCount];
                for (int i = 0; i < equipConf.attrList.Count; i++)
                {
                    Conf.PBEquipAttributeConf attrConf = equipConf.attrList[i];
                    AddEquipConfigAbility(equipConfig, i, attrConf);
                }
                for (int i = 0; i < equipConf.powerupAttrList.Count; i++)
                {
                    Conf.PBEquipAttributeConf attrConf = equipConf.powerupAttrList[i];
                    AddEquipConfigAbility(equipConfig, i + equipConf.attrList.Count, attrConf);
                }
            }
            return configs;
        }

        /// <summary>
        /// Copies level-independent skill data onto one level's SpellConfig. LoadSkillConfig calls
        /// it once per level, so each level gets its own banFlags and attackTimes arrays. Optional
        /// enums are written only when present and otherwise keep SpellConfig's defaults, while
        /// triggerTypeEnum is always parsed.
        /// </summary>
        private void AddSpellBaseData(SpellConfig spellConfig, Conf.PBSkillConf pbConf)
        {
            if (pbConf.attackTypeEnumSpecified)
            {
                // Enum values cross between the PB and game enums by name, ignoring case, so both
                // enums must share member names even if their numbers differ.
                spellConfig.attackType = (AttackType)(int)Enum.Parse(typeof(AttackType), pbConf.attackTypeEnum.ToString(), true);
            }
            spellConfig.coolDownTime = pbConf.cooldown;
            spellConfig.triggerPossibility = pbConf.triggerPossibility;
            spellConfig.triggerType = (SpellConfig.TriggerType)(int)Enum.Parse(typeof(SpellConfig.TriggerType), pbConf.triggerTypeEnum.ToString(), true);
            spellConfig.kind = pbConf.spellType;
            spellConfig.energyCost = pbConf.energeCost;
            spellConfig.hurtDuration = pbConf.hurtDuration;
            if (pbConf.spellExecuteTypeEnumSpecified)
            {
                spellConfig.executeType = (SpellConfig.SpellExecuteType)(int)Enum.Parse(typeof(SpellConfig.SpellExecuteType), pbConf.spellExecuteTypeEnum.ToString(), true);
            }
            if (pbConf.targetPositionEnumSpecified)
            {
                spellConfig.targetPosition = (SpellConfig.TargetPosition)(int)Enum.Parse(typeof(SpellConfig.TargetPosition), pbConf.targetPositionEnum.ToString(), true);
            }
            if (pbConf.targetGroupEnumSpecified)
            {
                spellConfig.targetGroup = (TargetGroup)(int)Enum.Parse(typeof(TargetGroup), pbConf.targetGroupEnum.ToString(), true);
            }
            if (pbConf.targetPriorityEnumSpecified)
            {
                spellConfig.targetPriority = (SpellConfig.TargetPriority)(int)Enum.Parse(typeof(SpellConfig.TargetPriority), pbConf.targetPriorityEnum.ToString(), true);
            }
            if (pbConf.targetPriority2EnumSpecified)
            {
                spellConfig.targetPriority2 = (SpellConfig.TargetPriority2)(int)Enum.Parse(typeof(SpellConfig.TargetPriority2), pbConf.targetPriority2Enum.ToString(), true);
            }

            spellConfig.banFlags = pbConf.banFlags.ToArray();
            spellConfig.WeaponSpeed = pbConf.weaponSpeed;
            // attackTotalTimes and animationWeights are read at every attackDoTimes index and need
            // at least that many entries. Each timing's id is its position in the list.
            if (pbConf.attackDoTimes.Count > 0)
            {
                spellConfig.attackTimes = new SpellConfig.AttackTime[pbConf.attackDoTimes.Count];
                for (int i = 0; i < spellConfig.attackTimes.Length; i++)
                {
                    SpellConfig.AttackTime attackTime = new SpellConfig.AttackTime();
                    attackTime.doTime = pbConf.attackDoTimes[i];
                    attackTime.totalTime = pbConf.attackTotalTimes[i];
                    attackTime.possibility = pbConf.animationWeights[i];
                    attackTime.id = i;
                    spellConfig.attackTimes[i] = attackTime;
                }
            }
            else
            {
                // Without attack timings, a single instant attack with weight 1 is used, so
                // attackTimes is never empty.
                spellConfig.attackTimes = new SpellConfig.AttackTime[1];
                spellConfig.attackTimes[0] = new SpellConfig.AttackTime();
                spellConfig.attackTimes[0].doTime = 0f;
                spellConfig.attackTimes[0].totalTime = 0f;
                spellConfig.attackTimes[0].id = 0;
                spellConfig.attackTimes[0].possibility = 1f;
            }
            spellConfig.interruptPower = pbConf.interruptPower;
            spellConfig.steelArmorPower = pbConf.steelArmorPower;
            spellConfig.delayTime = pbConf.attackDelay;
            spellConfig.SetExtra(pbConf.extras.ToArray());
            spellConfig.bounceCount = pbConf.bounceCount;
            // Bounce details are read only when the skill bounces; otherwise they keep
            // SpellConfig's defaults.
            if (spellConfig.bounceCount > 0)
            {
                spellConfig.bouncePower = pbConf.bouncePower;
                spellConfig.bounceType = (SpellConfig.BounceType)(int)Enum.Parse(typeof(SpellConfig.BounceType), pbConf.bounceTypeEnum.ToString(), true);
                spellConfig.BounceRadius = pbConf.bounceRadius;
            }
            spellConfig.AffectHeight = pbConf.affectHeight;
            spellConfig.AffectWidth = pbConf.affectWidth;
            spellConfig.SplashRadius = pbConf.splashRadius;
            spellConfig.weaponsCount = pbConf.weaponsCount;
            if (pbConf.weaponRepeatTypeEnumSpecified)
            {
                spellConfig.weaponRepeatType = (SpellConfig.WeaponRepeatType)(int)Enum.Parse(typeof(SpellConfig.WeaponRepeatType), pbConf.weaponRepeatTypeEnum.ToString(), true);
            }
            spellConfig.weaponRepeatDelayTime = pbConf.weaponRepeatDelayTime;
            // Presence alone sets these two flags; the PB field's value itself is not read.
            if (pbConf.isBadSpecified)
            {
                spellConfig.isBad = true;
            }
            if (pbConf.canBeDispeledSpecified)
            {
                spellConfig.canBeDispeled = true;
            }
        }

        /// <summary>
        /// Applies per-level numbers on top of the base data. The four auto-spell fields are copied
        /// together, and only when autoSpellType is present.
        /// </summary>
        private void AddSpellLevelData(SpellConfig spellConfig, Conf.PBSkillLevelConf pbLevelConf)
        {
            spellConfig.initialCD = pbLevelConf.initialCD;
            spellConfig.extraShoot = ConfigsManager.ValueToScale(pbLevelConf.extraShoot_X10000);
            spellConfig.attackRate = ConfigsManager.ValueToScale(pbLevelConf.attackRate_X10000);
            spellConfig.apRate = ConfigsManager.ValueToScale(pbLevelConf.apRate_X10000);
            spellConfig.extraDamage = pbLevelConf.extraDamageInt;
            if (pbLevelConf.autoSpellTypeSpecified)
            {
                spellConfig.autoSpellType = pbLevelConf.autoSpellType;
                spellConfig.autoSpellLevel = pbLevelConf.autoSpellLevel;
                spellConfig.autoSpellDuration = pbLevelConf.autoSpellDuration;
                spellConfig.autoSpellDelay = pbLevelConf.autoSpellDelay;
            }
        }

        /// <summary>
        /// Converts one PB effect into an EffectConfig, resolving its enums by name and its
        /// condition group through conditionsMap.
        /// </summary>
        private EffectConfig CreateEffectConfig(Conf.PBSkillEffectConf effectConf, Dictionary<int, Conditions> conditionsMap)
        {
            EffectConfig.Modifier modifier = (EffectConfig.Modifier)(int)Enum.Parse(typeof(EffectConfig.Modifier), effectConf.modifierEnum.ToString(), true);
            double extra0;
            // An ability extra is stored as the numeric value of the game's AbilityType. Otherwise
            // a non-zero int wins over the float: extra0Int 3 gives 3.0, while extra0Int 0 with
            // extra0Float 1.5 gives 1.5, so an int value of 0 always falls through to the float.
            if (effectConf.extra0AbilitySpecified)
            {
                AbilityType ability = (AbilityType)(int)Enum.Parse(typeof(AbilityType), effectConf.extra0Ability.ToString(), true);
                extra0 = (int)ability;
            }
            else
            {
                extra0 = effectConf.extra0Int != 0 ? effectConf.extra0Int : effectConf.extra0Float;
            }
            double extra1;
            if (effectConf.extra1AbilitySpecified)
            {
                AbilityType ability = (AbilityType)(int)Enum.Parse(typeof(AbilityType), effectConf.extra1Ability.ToString(), true);
                extra1 = (int)ability;
            }
            else
            {
                extra1 = effectConf.extra1Int != 0 ? effectConf.extra1Int : effectConf.extra1Float;
            }
            // extra2 has no ability form and uses only the int-or-float rule.
            double extra2 = effectConf.extra2Int != 0 ? effectConf.extra2Int : effectConf.extra2Float;
            EffectConfig config = new EffectConfig(modifier, extra0, extra1, extra2);
            config.targetSelector = (EffectConfig.TargetSelector)(int)Enum.Parse(typeof(EffectConfig.TargetSelector), effectConf.targetSelectorEnum.ToString(), true);
            // registerMoment is parsed only together with registerTarget, so a moment given
            // without a target is ignored.
            if (effectConf.registerTargetEnumSpecified)
            {
                config.registerTarget = (EffectConfig.RegisterTarget)(int)Enum.Parse(typeof(EffectConfig.RegisterTarget), effectConf.registerTargetEnum.ToString(), true);
                config.registerMoment = (EffectConfig.RegisterMoment)(int)Enum.Parse(typeof(EffectConfig.RegisterMoment), effectConf.registerMomentEnum.ToString(), true);
            }
            // An id of 0 or below means no condition. A positive id missing from conditionsMap
            // throws KeyNotFoundException.
            if (effectConf.conditionID > 0)
            {
                config.conditions = conditionsMap[effectConf.conditionID];
            }
            // flags stays unset when the list is empty.
            if (effectConf.flags.Count > 0)
            {
                config.flags = effectConf.flags.ToArray();
            }
            return config;
        }

        /// <summary>
        /// branchInfo holds [conditionID, spellType] pairs, so [4, 2, 9, 3] gives two branches:
        /// condition 4 leads to spell type 2 and condition 9 to spell type 3. Empty input returns
        /// null rather than an empty array, and every conditionID must exist in conditionsMap.
        /// </summary>
        private SpellConfig.BranchSpellConfig[] LoadSkillBranchSpells(List<int> branchInfo, Dictionary<int, Conditions> conditionsMap)
        {
            if (branchInfo.Count == 0)
            {
                return null;
            }
            SpellConfig.BranchSpellConfig[] spells = new SpellConfig.BranchSpellConfig[branchInfo.Count / 2];
            for (int i = 0; i < branchInfo.Count; i += 2)
            {
                int index = i / 2;
                int conditionID = branchInfo[i];
                int spellType = branchInfo[i + 1];
                spells[index] = new SpellConfig.BranchSpellConfig();
                spells[index].conditions = conditionsMap[conditionID];
                spells[index].spellType = spellType;
            }
            return spells;
        }

        /// <summary>
        /// Builds one SpellConfig per level for each skill, indexed by level. A single branch array
        /// is shared by all levels of a skill.
        /// </summary>
        private Dictionary<int, SpellConfig[]> LoadSkillConfig(Conf.PBConf conf, Dictionary<int, Conditions> conditionsMap)
        {
            Dictionary<int, SpellConfig[]> configs = new Dictionary<int, SpellConfig[]>();
            foreach (Conf.PBSkillConf pbConf in conf.skillConf)
            {
                SpellConfig[] levels = new SpellConfig[pbConf.levelConfs.Count];
                configs[pbConf.gid] = levels;
                List<Conf.PBSkillEffectConf> preEffects = null;
                SpellConfig.BranchSpellConfig[] branchSpells = LoadSkillBranchSpells(pbConf.branchInfo, conditionsMap);
                for (int i = 0; i < levels.Length; i++)
                {
                    SpellConfig spellConfig = new SpellConfig(pbConf.gid, i);
                    spellConfig.branchs = branchSpells;
                    levels[i] = spellConfig;
                    AddSpellBaseData(spellConfig, pbConf);
                    Conf.PBSkillLevelConf pbLevelConf = pbConf.levelConfs[i];
                    AddSpellLevelData(spellConfig, pbLevelConf);
                    // A level without effects reuses the effects of the most recent level that had
                    // them, rebuilt as new EffectConfig objects. If no earlier level had any, it
                    // gets an empty array, so Effects is never null.
                    if (pbLevelConf.effects.Count > 0)
                    {
                        List<EffectConfig> effects = new List<EffectConfig>();
                        preEffects = pbLevelConf.effects;
                        foreach (Conf.PBSkillEffectConf effectConf in preEffects)
                        {
                            effects.Add(CreateEffectConfig(effectConf, conditionsMap));
                        }
                        spellConfig.Effects = effects.ToArray();
                    }
                    else if (preEffects != null)
                    {
                        List<EffectConfig> effects = new List<EffectConfig>();
                        foreach (Conf.PBSkillEffectConf effectConf in preEffects)
                        {
                            effects.Add(CreateEffectConfig(effectConf, conditionsMap));
                        }
                        spellConfig.Effects = effects.ToArray();
                    }
                    else
                    {
                        spellConfig.Effects = new EffectConfig[0];
                    }
                }
            }
            return configs;
        }

        /// <summary>
        /// Indexes skill confs by gid, and a duplicate gid makes Add throw. Callers use TryGetValue
        /// for monsters and the indexer for heroes.
        /// </summary>
        private Dictionary<int, Conf.PBHeroSkillConf> LoadHeroSkillConfMap(List<Conf.PBHeroSkillConf> skillList)
        {
            Dictionary<int, Conf.PBHeroSkillConf> map = new Dictionary<int, Conf.PBHeroSkillConf>();
            foreach (Conf.PBHeroSkillConf skillConf in skillList)
            {
                map.Add(skillConf.gid, skillConf);
            }
            return map;
        }

        /// <summary>
        /// Copies size and speed from a PBWarriorConf and appends only the stats the PB marks as
        /// present, so an absent stat adds no Ability instead of a zero one.
        /// </summary>
        private void AddWarriorBaseConfig(Conf.PBWarriorConf pbConf, WarriorConfig warriorConfig, List<Ability> abilities)
        {
            warriorConfig.type = pbConf.gid;
            warriorConfig.gridHeight = pbConf.height;
            warriorConfig.gridWidth = pbConf.width;
            warriorConfig.moveSpeed = pbConf.moveSpeed;
            if (pbConf.baseShootSpecified)
            {
                abilities.Add(new Ability(AbilityType.SHOOT, pbConf.baseShoot));
            }
            if (pbConf.baseDodgeSpecified)
            {
                abilities.Add(new Ability(AbilityType.DODGE, pbConf.baseDodge));
            }
            if (pbConf.baseCriticalSpecified)
            {
                abilities.Add(new Ability(AbilityType.CRITICAL, pbConf.baseCritical));
            }
            if (pbConf.baseViolenceSpecified)
            {
                abilities.Add(new Ability(AbilityType.VIOLENCE, pbConf.baseViolence));
            }
            if (pbConf.baseTenacitySpecified)
            {
                abilities.Add(new Ability(AbilityType.TENACITY, pbConf.baseTenacity));
            }
            if (pbConf.baseHpPerSecondSpecified)
            {
                abilities.Add(new Ability(AbilityType.HP_PER_SECOND, pbConf.baseHpPerSecond));
            }
        }

        /// <summary>
        /// Appends the five core stats unconditionally and sets spellsInfo to [skill0, skill0Lv,
        /// skills...].
        /// </summary>
        private void AddWarriorLevelConfig(Conf.PBWarriorLevelConf levelConf, WarriorConfig warriorConfig, List<Ability> abilities)
        {
            abilities.Add(new Ability(AbilityType.HP, levelConf.hp));
            abilities.Add(new Ability(AbilityType.ATTACK, levelConf.attack));
            abilities.Add(new Ability(AbilityType.AP, levelConf.ap));
            abilities.Add(new Ability(AbilityType.PHYSICAL_ARMOR, levelConf.physicalArmor));
            abilities.Add(new Ability(AbilityType.MAGIC_ARMOR, levelConf.magicArmor));
            warriorConfig.spellsInfo = new int[2 + levelConf.skills.Count];
            warriorConfig.spellsInfo[0] = levelConf.skill0;
            warriorConfig.spellsInfo[1] = levelConf.skill0Lv;
            for (int i = 0; i < levelConf.skills.Count; i++)
            {
                warriorConfig.spellsInfo[i + 2] = levelConf.skills[i];
            }
        }

        /// <summary>
        /// Copies each stat's base and growth values into the factor0 and factor1 pairs and appends
        /// the optional heal and energy abilities that are present. maxEnergy is always copied.
        /// </summary>
        private void AddHeroConfig(Conf.PBWarriorConf pbConf, WarriorConfig warriorConfig, List<Ability> abilities)
        {
            warriorConfig.upgrade = pbConf.hero.upgrade;
            warriorConfig.hpFactor0 = pbConf.hero.baseHp;
            warriorConfig.hpFactor1 = pbConf.hero.hpGrow;
            warriorConfig.attackFactor0 = pbConf.hero.baseAttack;
            warriorConfig.attackFactor1 = pbConf.hero.attackGrow;
            warriorConfig.apFactor0 = pbConf.hero.baseAp;
            warriorConfig.apFactor1 = pbConf.hero.apGrow;
            warriorConfig.physicalArmorFactor0 = pbConf.hero.basePhysicalArmor;
            warriorConfig.physicalArmorFactor1 = pbConf.hero.physicalArmorGrow;
            warriorConfig.magicArmorFactor0 = pbConf.hero.baseMagicArmor;
            warriorConfig.magicArmorFactor1 = pbConf.hero.magicArmorGrow;
            if (pbConf.hero.killToHealSpecified)
            {
                abilities.Add(new Ability(AbilityType.KILL_TO_HEAL, pbConf.hero.killToHeal));
            }
            if (pbConf.hero.energyInitialSpecified)
            {
                abilities.Add(new Ability(AbilityType.ENERGY_INITIAL, pbConf.hero.energyInitial));
            }
            warriorConfig.maxEnergy = pbConf.hero.maxEnergy;
            if (pbConf.hero.energyRestorePerSecSpecified)
            {
                abilities.Add(new Ability(AbilityType.ENERGY_RESTORE_PER_SEC, pbConf.hero.energyRestorePerSec));
            }
            if (pbConf.hero.energyRestorePerKillSpecified)
            {
                abilities.Add(new Ability(AbilityType.ENERGY_RESTORE_PER_KILL, pbConf.hero.energyRestorePerKill));
            }
            if (pbConf.hero.energyReduceSpecified)
            {
                abilities.Add(new Ability(AbilityType.ENERGY_REDUCE, pbConf.hero.energyReduce));
            }
        }

        /// <summary>
        /// Abilities accumulate in a fixed order: base stats, then level stats, then hero stats. A
        /// level outside warriorLevel skips the level stats and leaves spellsInfo unset.
        /// </summary>
        private WarriorConfig CreateWarriorConfig(Conf.PBWarriorConf pbConf, WarriorCategory category, int level)
        {
            WarriorConfig warriorConfig = new WarriorConfig();
            warriorConfig.category = category;
            List<Ability> abilities = new List<Ability>();
            AddWarriorBaseConfig(pbConf, warriorConfig, abilities);
            if (level >= 0 && level < pbConf.warriorLevel.Count)
            {
                AddWarriorLevelConfig(pbConf.warriorLevel[level], warriorConfig, abilities);
            }
            if (pbConf.hero != null)
            {
                AddHeroConfig(pbConf, warriorConfig, abilities);
            }
            warriorConfig.abilities = abilities.ToArray();

            warriorConfig.hurtRate = pbConf.hurtRate;
            return warriorConfig;
        }

        /// <summary>
        /// spellsInfo becomes [skill0, skill0Lv, passives...]. allSpellIds collects every second
        /// spellsInfo entry, then the first value of each skillinfo group; groups are 3 ints for
        /// heroes and 4 for others, matching the quadruples LoadMonsterSpells reads.
        /// </summary>
        private void AddDefaultSpell(WarriorConfig warriorConfig, Conf.PBHeroSkillConf skillConf, bool isHero)
        {
            warriorConfig.spellsInfo = new int[2 + skillConf.passiveSkill.Count];
            warriorConfig.spellsInfo[0] = skillConf.skill0;
            warriorConfig.spellsInfo[1] = skillConf.skill0Lv;
            for (int i = 0; i < skillConf.passiveSkill.Count; i++)
            {
                warriorConfig.spellsInfo[i + 2] = skillConf.passiveSkill[i];
            }

            int skillSize = isHero ? 3 : 4;
            // With passives [p, pLv] and six hero skillinfo ints, spellsInfo has 4 entries and
            // allSpellIds gets (4 + 1) / 2 + 6 / 3 = 4 slots: skill0, p, and the two skill ids at
            // skillinfo positions 0 and 3.
            warriorConfig.allSpellIds = new int[(warriorConfig.spellsInfo.Length + 1) / 2 + skillConf.skillinfo.Count / skillSize];
            int index = 0;
            // Stepping by 2 treats the passive list as pairs too. An odd passive count still fits
            // because the length is rounded up.
            for(int i = 0; i < warriorConfig.spellsInfo.Length; i += 2)
            {
                warriorConfig.allSpellIds[index++] = warriorConfig.spellsInfo[i];
            }

            // The skillinfo length must be a multiple of skillSize for every id to fit in the
            // array sized above.
            for(int i = 0; i < skillConf.skillinfo.Count; i += skillSize)
            {
                warriorConfig.allSpellIds[index++] = skillConf.skillinfo[i];
            }
        }

        /// <summary>
        /// Maps itemId to the first artifact config matching each positive composite id. Ids of 0
        /// or below are skipped, null or empty inputs give an empty map, and two composites sharing
        /// an itemId keep the later one.
        /// </summary>
        Dictionary<int, HeroArtifactConfig> CreateHeroArtifactMap(List<HeroArtifactConfig> configs, List<int> compositeIds)
        {
            Dictionary<int, HeroArtifactConfig> artifactMap = new Dictionary<int, HeroArtifactConfig>();
            if (configs == null || configs.Count == 0 || compositeIds.Count == 0)
            {
                return artifactMap;
            }

            foreach (int compositeId in compositeIds)
            {
                if (compositeId <= 0)
                {
                    continue;
                }
                foreach (HeroArtifactConfig config in configs)
                {
                    if (config.compositeId == compositeId)
                    {
                        artifactMap[config.itemId] = config;
                        break;
                    }
                }
            }

            return artifactMap;
        }

        /// <summary>
        /// Clears and refills the hero's composite lookups. compositeIndexMap gives each non-zero
        /// composite id its position in compositeIds, heroArtifactMap keys matching artifacts by
        /// itemId, and teamIds collects ids with no artifact config. Ids [0, 11, 12] with an
        /// artifact only for 11 map 11 to 1 and 12 to 2, and give teamIds [12].
        /// </summary>
        private void InitHeroComposite(WarriorConfig warriorConfig, List<HeroArtifactConfig> configs, List<int> compositeIds)
        {
            warriorConfig.compositeIndexMap.Clear();
            warriorConfig.heroArtifactMap.Clear();
            // The maps are cleared before this check, so null configs leave both maps empty and
            // teamIds empty.
            if (configs == null)
            {
                warriorConfig.teamIds = new int[0];
                return;
            }

            List<int> unloadedTeams = new List<int>();
            for (int index = 0; index < compositeIds.Count; index++)
            {
                int compositeId = compositeIds[index];
                if (compositeId != 0)
                {
                    warriorConfig.compositeIndexMap[compositeId] = index;
                    bool loaded = false;
                    foreach (HeroArtifactConfig config in configs)
                    {
                        if (config.compositeId == compositeId)
                        {
                            warriorConfig.heroArtifactMap[config.itemId] = config;
                            loaded = true;
                            break;
                        }
                    }
                    if (!loaded)
                    {
                        unloadedTeams.Add(compositeId);
                    }
                }
            }
            warriorConfig.teamIds = unloadedTeams.ToArray();
        }

        /// <summary>
        /// Turns tenths into floats: [10, 25] gives [1.0, 2.5].
        /// </summary>
        private float[] CreateHeroStarAttrArray(List<int> attrList)
        {
            float[] data = new float[attrList.Count];
            for (int i = 0; i < attrList.Count; i++)
            {
                data[i] = attrList[i] * 0.1f;
            }
            return data;
        }
        /// <summary>
        /// An index past the end clamps to the last entry, so [1.5, 2.0] at index 5 gives 2.0. An
        /// empty list gives 0.
        /// </summary>
        private float GetFloatListValue(List<float> list, int index)
        {
            if (list.Count == 0)
            {
                return 0.0f;
            }

            return index < list.Count ? list[index] : list[list.Count - 1];
        }

        /// <summary>
        /// Uses the same clamping as GetFloatListValue, for int lists.
        /// </summary>
        private int GetIntListValue(List<int> list, int index)
        {
            if (list.Count == 0)
            {
                return 0;
            }

            return index < list.Count ? list[index] : list[list.Count - 1];
        }

        /// <summary>
        /// Fills one upgrade's config. baseHp, baseAttack, baseAp, both armours and moveSpeed are
        /// indexed by upgrade directly and need an entry for every upgrade. The other per-upgrade
        /// lists go through the clamping helpers and may be shorter.
        /// </summary>
        private void AddNewWarriorMainConfig(WarriorConfig warriorConfig, Conf.PBWarriorItemConf conf, int upgrade)
        {
            warriorConfig.type = conf.gid;
            warriorConfig.category = (WarriorCategory)(int)Enum.Parse(typeof(WarriorCategory), conf.category.ToString(), true);
            warriorConfig.gridHeight = conf.height;
            warriorConfig.gridWidth = conf.width;
            // The engine needs the range to know when a warrior stops walking and strikes.
            warriorConfig.attackRange = conf.attackRange;
            warriorConfig.upgrade = upgrade;
            warriorConfig.hpFactor0 = conf.baseHp[upgrade];
            warriorConfig.attackFactor0 = conf.baseAttack[upgrade];
            warriorConfig.apFactor0 = conf.baseAp[upgrade];
            warriorConfig.physicalArmorFactor0 = conf.basePhysicalArmor[upgrade];
            warriorConfig.magicArmorFactor0 = conf.baseMagicArmor[upgrade];
            // An empty hurtRate list leaves the WarriorConfig default in place.
            if (conf.hurtRate.Count > 0)
            {
                warriorConfig.hurtRate = GetFloatListValue(conf.hurtRate, upgrade);
            }
            warriorConfig.moveSpeed = conf.moveSpeed[upgrade];
            List<Ability> abilities = new List<Ability>();
            // Each optional stat adds its Ability only when its list is non-empty, so an empty
            // list means the warrior has no such ability entry rather than one worth 0.
            if (conf.baseShoot.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.SHOOT, GetIntListValue(conf.baseShoot, upgrade)));
            }
            if (conf.baseDodge.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.DODGE, GetIntListValue(conf.baseDodge, upgrade)));
            }
            if (conf.baseCritical.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.CRITICAL, GetIntListValue(conf.baseCritical, upgrade)));
            }
            // Violence and vamp come from _X10000 fields and go through
            // ConfigsManager.ValueToScale, while the other stats here are stored raw.
            if (conf.baseViolence_X10000.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.VIOLENCE, ConfigsManager.ValueToScale(GetIntListValue(conf.baseViolence_X10000, upgrade))));
            }
            if (conf.baseTenacity.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.TENACITY, GetIntListValue(conf.baseTenacity, upgrade)));
            }
            if (conf.realPhysical.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.REAL_PHYSICAL, GetIntListValue(conf.realPhysical, upgrade)));
            }
            if (conf.realMagic.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.REAL_MAGIC, GetIntListValue(conf.realMagic, upgrade)));
            }
            if (conf.damageFree.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.DAMAGE_FREE, GetIntListValue(conf.damageFree, upgrade)));
            }
            if (conf.baseHpPerSecond.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.HP_PER_SECOND, GetIntListValue(conf.baseHpPerSecond, upgrade)));
            }
            if (conf.killToHeal.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.KILL_TO_HEAL, GetIntListValue(conf.killToHeal, upgrade)));
            }
            if (conf.energyInitial.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.ENERGY_INITIAL, GetIntListValue(conf.energyInitial, upgrade)));
            }
            // maxEnergy is always set, and is 0 when the list is empty.
            warriorConfig.maxEnergy = GetIntListValue(conf.maxEnergy, upgrade);
            if (conf.energyRestorePerSec.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.ENERGY_RESTORE_PER_SEC, GetIntListValue(conf.energyRestorePerSec, upgrade)));
            }
            if (conf.energyRestorePerKill.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.ENERGY_RESTORE_PER_KILL, GetIntListValue(conf.energyRestorePerKill, upgrade)));
            }
            if (conf.energyReduce.Count > 0)
            {
                abilities.Add(new Ability(AbilityType.ENERGY_REDUCE, GetIntListValue(conf.energyReduce, upgrade)));
            }

            if(conf.baseVamp_X10000.Count > 0) 
            {
                abilities.Add(new Ability(AbilityType.VAMP, ConfigsManager.ValueToScale(GetIntListValue(conf.baseVamp_X10000, upgrade))));
            }

            warriorConfig.abilities = abilities.ToArray();
        }

        /// <summary>
        /// Builds per-upgrade WarriorConfig arrays keyed by gid, choosing the layout by PB
        /// category. Hero skills come from heroSkillConf, and soldier and monster skills from
        /// monsterSkillConf. Categories outside the three cases get no entry.
        /// </summary>
        private void LoadNewWarriorConfig(Conf.PBConf conf, Dictionary<int, WarriorConfig[]> configs)
        {
            if (conf.newWarriorConf == null)
            {
                return;
            }
            Dictionary<int, Conf.PBHeroSkillConf> heroSkillMap = LoadHeroSkillConfMap(conf.heroSkillConf);
            Dictionary<int, Conf.PBHeroSkillConf> monsterSkillMap = LoadHeroSkillConfMap(conf.monsterSkillConf);

            foreach (Conf.PBWarriorItemConf item in conf.newWarriorConf.warriors)
            {
                switch (item.category)
                {
                    case Conf.PBWarriorCategory.SOLDIER:
                        {
                            // Soldiers have no star data. They take skills from monsterSkillConf
                            // when one exists; otherwise spellsInfo and allSpellIds stay unset.
                            WarriorConfig[] warriorConfigs = new WarriorConfig[item.upgradeCount];
                            configs[item.gid] = warriorConfigs;
                            for (int i = 0; i < item.upgradeCount; i++)
                            {
                                WarriorConfig warriorConfig = new WarriorConfig();
                                warriorConfigs[i] = warriorConfig;
                                warriorConfig.starConfSupport = false;
                                AddNewWarriorMainConfig(warriorConfig, item, i);
                                warriorConfig.upgrade = 0;
                                Conf.PBHeroSkillConf skillConf;
                                monsterSkillMap.TryGetValue(item.gid, out skillConf);
                                if (skillConf != null)
                                {
                                    AddDefaultSpell(warriorConfig, skillConf, false);
                                }
                            }
                            break;
                        }
                    // Bosses get a single bare config holding only category, type and upgrade,
                    // with no stats, abilities or spells, whatever upgradeCount says.
                    case Conf.PBWarriorCategory.BOSS:
                        {
                            WarriorConfig[] warriorConfigs = new WarriorConfig[1];
                            configs[item.gid] = warriorConfigs;
                            WarriorConfig warriorConfig = new WarriorConfig();
                            warriorConfigs[0] = warriorConfig;
                            warriorConfig.upgrade = 0;
                            warriorConfig.category = (WarriorCategory)(int)Enum.Parse(typeof(WarriorCategory), item.category.ToString(), true);
                            warriorConfig.type = item.gid;
                            warriorConfig.starConfSupport = false;
                        }
                        break;
                    case Conf.PBWarriorCategory.HERO:
                    case Conf.PBWarriorCategory.MONSTER:
                        {
                            WarriorConfig[] warriorConfigs = new WarriorConfig[item.upgradeCount];
                            configs[item.gid] = warriorConfigs;
                            // The growth arrays are built once and shared by every upgrade's
                            // config. maxStar is the last index of hpGrow, so hpGrow_X10 [10, 12,
                            // 15] gives [1.0, 1.2, 1.5] and maxStar 2.
                            float[] hpGrow = CreateHeroStarAttrArray(item.hpGrow_X10);
                            float[] attackGrow = CreateHeroStarAttrArray(item.attackGrow_X10);
                            float[] apGrow = CreateHeroStarAttrArray(item.apGrow_X10);
                            float[] physicalArmorGrow = CreateHeroStarAttrArray(item.physicalArmorGrow_X10);
                            float[] magicArmorGrow = CreateHeroStarAttrArray(item.magicArmorGrow_X10);
                            for (int i = 0; i < item.upgradeCount; i++)
                            {
                                WarriorConfig warriorConfig = new WarriorConfig();
                                warriorConfigs[i] = warriorConfig;
                                warriorConfig.starConfSupport = true;
                                warriorConfig.maxStar = hpGrow.Length > 0 ? hpGrow.Length - 1 : 0;
                                warriorConfig.hpGrow = hpGrow;
                                warriorConfig.attackGrow = attackGrow;
                                warriorConfig.apGrow = apGrow;
                                warriorConfig.physicalArmorGrow = physicalArmorGrow;
                                warriorConfig.magicArmorGrow = magicArmorGrow;
                                warriorConfig.masterType = item.masteryType;
                                AddNewWarriorMainConfig(warriorConfig, item, i);
                                if (item.category == Conf.PBWarriorCategory.HERO)
                                {
                                    // Every hero must have a heroSkillConf entry; otherwise the
                                    // indexer throws KeyNotFoundException.
                                    Conf.PBHeroSkillConf heroSkillConf = heroSkillMap[item.gid];
                                    AddDefaultSpell(warriorConfig, heroSkillConf, true);

                                    warriorConfig.skillIndexMap.Clear();
                                    // indexSkill holds skill0 in slot 0 and the first id of each
                                    // skillinfo triple after it. skillIndexMap maps each id to its
                                    // zero-based triple position, so skillinfo [a, x, y, b, x, y]
                                    // gives indexSkill [skill0, a, b] and maps a to 0 and b to 1,
                                    // one less than their indexSkill slots.
                                    int slots = heroSkillConf.skillinfo.Count / 3 + 1;
                                    warriorConfig.indexSkill = new int[slots];
                                    warriorConfig.indexSkill[0] = heroSkillConf.skill0;
                                    for (int j = 0; j < heroSkillConf.skillinfo.Count; j += 3)
                                    {
                                        warriorConfig.skillIndexMap[heroSkillConf.skillinfo[j]] = j / 3;
                                        warriorConfig.indexSkill[j / 3 + 1] = heroSkillConf.skillinfo[j];
                                    }
                                }
                                else 
                                {
                                    // For monsters a skill entry is optional; without one, the
                                    // spell fields stay unset.
                                    Conf.PBHeroSkillConf heroSkillConf;
                                    monsterSkillMap.TryGetValue(item.gid, out heroSkillConf);
                                    if(heroSkillConf != null) 
                                    {
                                        AddDefaultSpell(warriorConfig, heroSkillConf, false);
                                    }
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Creates one attachment per glyph holding all its base attributes. attrBases runs
        /// parallel to attrTypes, scale types are converted, and a duplicate gid makes Add throw.
        /// </summary>
        private Dictionary<int, AttachmentConfig> LoadGlyphBaseConfigs(Conf.PBConf conf)
        {
            Dictionary<int, AttachmentConfig> templateConfigs = new Dictionary<int, AttachmentConfig>();
            foreach(Conf.PBGlyphConf templateConf in conf.glyphConfs) 
            {
                AttachmentConfig templateConfig = new AttachmentConfig();
                Ability[] abilities = new Ability[templateConf.attrTypes.Count];
                for(int i = 0; i < templateConf.attrTypes.Count; i++) 
                {
                    AbilityType abilityType = (AbilityType)(int)Enum.Parse(typeof(AbilityType), templateConf.attrTypes[i].ToString());
                    float value = templateConf.attrBases[i];
                    if (Ability.IsScaleAbilityType(abilityType))
                    {
                        value = ValueToScale(value);
                    }
                    abilities[i] = new Ability(abilityType, value);
                }
                templateConfig.Initiate(templateConf.gid, abilities);
                templateConfigs.Add(templateConf.gid, templateConfig);
            }
            return templateConfigs;
        }

        /// <summary>
        /// Maps each glyph gid to its set id; a duplicate gid throws.
        /// </summary>
        private Dictionary<int, int> LoadGlyphSetMapping(Conf.PBConf conf)
        {
            Dictionary<int, int> glyphSets = new Dictionary<int, int>();
            foreach(Conf.PBGlyphConf templateConf in conf.glyphConfs) 
            {
                glyphSets.Add(templateConf.gid, templateConf.setId);
            }
            return glyphSets;
        }

        /// <summary>
        /// Maps each affix gid to its AbilityType by exact, case-sensitive name; a duplicate gid
        /// throws.
        /// </summary>
        private Dictionary<int, AbilityType> LoadGlyphAffixMapping(Conf.PBConf conf)
        {
            Dictionary<int, AbilityType> affixTypes = new Dictionary<int, AbilityType>();
            foreach(Conf.PBGlyphAffixConf affixConf in conf.glyphAffixConfs) 
            {
                AbilityType abilityType = (AbilityType)(int)Enum.Parse(typeof(AbilityType), affixConf.attrType.ToString());
                affixTypes.Add(affixConf.gid, abilityType);
            }
            return affixTypes;
        }

        /// <summary>
        /// For each set with thresholds, maps a piece count to an attachment with cumulative
        /// abilities, where entry i carries abilities 0..i. counts [2, 4] with types [ATTACK, HP]
        /// give 2 mapped to {ATTACK} and 4 mapped to {ATTACK, HP}. A repeated count throws, and
        /// sets with no counts are left out.
        /// </summary>
        private Dictionary<int, SortedDictionary<int, AttachmentConfig>> LoadGlyphSetConfigs(Conf.PBConf conf)
        {
            Dictionary<int, SortedDictionary<int, AttachmentConfig>> setConfigs = new Dictionary<int, SortedDictionary<int, AttachmentConfig>>();
            foreach(Conf.PBGlyphSetConf setConf in conf.glyphSetConfs) 
            {
                if (setConf.counts.Count > 0)
                {
                    List<Ability> setAbilities = new List<Ability>();
                    SortedDictionary<int, AttachmentConfig> sortSetConfigs = new SortedDictionary<int, AttachmentConfig>();
                    for (int i = 0; i < setConf.counts.Count; i++)
                    {
                        AbilityType abilityType = (AbilityType)(int)Enum.Parse(typeof(AbilityType), setConf.attrTypes[i].ToString());
                        float value = setConf.attrValues[i];
                        if (Ability.IsScaleAbilityType(abilityType))
                        {
                            value = ValueToScale(value);
                        }
                        setAbilities.Add(new Ability(abilityType, value));
                        AttachmentConfig glyphSetConfig = new AttachmentConfig();
                        // ToArray copies the list at this point, so each threshold's attachment
                        // keeps only the abilities up to and including its own.
                        glyphSetConfig.Initiate(setConf.gid, setAbilities.ToArray());
                        sortSetConfigs.Add(setConf.counts[i], glyphSetConfig);
                    }
                    setConfigs.Add(setConf.gid, sortSetConfigs);
                }
            }

            return setConfigs;
        }
    }
}
