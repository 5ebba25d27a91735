/*
 * Extension methods on warrior configs: a boss check, lookups into the evolve and star configs a
 * warrior refers to, and per-ability base and growth values. The evolve and star lookups fetch the
 * referenced config from the config manager. They return 0 when that config is missing or the
 * index is at or past the end of the list. GetBaseAbility indexes the warrior's own base lists by
 * upgrade. GetAbilityGrow reads the growth lists of the upgrade-0 LBE warrior config by star. Both
 * give 0 for abilities outside the five handled.
 */
using config;
using LBE;
using LBE.Configs;

namespace LittleEmpire2.GameLogic
{
    public static class PBWarriorItemConfExtension
    {
        public static bool IsBoss(this PBWarriorItemConf conf)
        {
            bool isBoss = false;
            // A gid that is not a monster is never a boss, whatever its type value.
            if (((GlobalType)conf.gid).IsMonster())
            {
                isBoss = (conf.type == 2);
            }
            return isBoss;
        }

        public static int GetEvolveCostHonor(this PBWarriorItemConf warriorConf, int upgrade)
        {
            PBEvolveConf conf = App.Game.ConfigureMgr.GetWarriorEvolveConf(warriorConf.evolveConfId);
            if (conf == null)
            {
                return 0;
            }

            // upgrade indexes costHonor directly: with 3 entries, upgrades 0 to 2 return a cost
            // and upgrade 3 returns 0.
            return upgrade < conf.costHonor.Count ? conf.costHonor[upgrade] : 0;
        }

        public static int GetEvolveLevel(this PBWarriorItemConf warriorConf, int upgrade)
        {
            PBEvolveConf conf = App.Game.ConfigureMgr.GetWarriorEvolveConf(warriorConf.evolveConfId);
            if (conf == null)
            {
                return 0;
            }

            // Same bounds rule as the honor cost, applied to the evolveLevel list.
            return upgrade < conf.evolveLevel.Count ? conf.evolveLevel[upgrade] : 0;
        }

        public static int GetEvolveSkillPoint(this PBWarriorItemConf warriorConf, int upgrade)
        {
            PBEvolveConf conf = App.Game.ConfigureMgr.GetWarriorEvolveConf(warriorConf.evolveConfId);
            if (conf == null)
            {
                return 0;
            }

            // Same bounds rule, applied to the skillPointCount list.
            return upgrade < conf.skillPointCount.Count ? conf.skillPointCount[upgrade] : 0;
        }


        public static int GetSfTransformCount(this PBWarriorItemConf warriorConf, int star)
        {
            PBHeroSfConf conf = App.Game.ConfigureMgr.GetWarriorSfConf(warriorConf.sfConfId);
            if (conf == null)
            {
                return 0;
            }
            // star is a zero-based index into sfTransformCount; stars at or past its count return
            // 0.
            return star < conf.sfTransformCount.Count ? conf.sfTransformCount[star] : 0;
        }

        public static int GetSfUpCount(this PBWarriorItemConf warriorConf, int star)
        {
            PBHeroSfConf conf = App.Game.ConfigureMgr.GetWarriorSfConf(warriorConf.sfConfId);
            if (conf == null)
            {
                return 0;
            }
            // Same bounds rule, applied to the upSfCount list.
            return star < conf.upSfCount.Count ? conf.upSfCount[star] : 0;
        }

        public static WarriorConfig GetLBEWarriorConf(this PBWarriorItemConf warriorConf, int upgrade)
        {
            // Delegates to the LBE ConfigsManager singleton, keyed by the warrior's gid and the
            // upgrade.
            return LBE.Configs.ConfigsManager.Instance.GetWarriorConfig(warriorConf.gid, upgrade);
        }

        public static int GetBaseAbility(this PBWarriorItemConf warriorConf, LBE.AbilityType ability, int upgrade)
        {
            int val = 0;
            switch (ability)
            {
                case AbilityType.AP:
                    // upgrade must be a valid index into the chosen base list; the switch does no
                    // range check.
                    val = warriorConf.baseAp[upgrade];
                    break;
                case AbilityType.ATTACK:
                    val = warriorConf.baseAttack[upgrade];
                    break;
                case AbilityType.HP:
                    val = warriorConf.baseHp[upgrade];
                    break;
                case AbilityType.MAGIC_ARMOR:
                    val = warriorConf.baseMagicArmor[upgrade];
                    break;
                case AbilityType.PHYSICAL_ARMOR:
                    val = warriorConf.basePhysicalArmor[upgrade];
                    break;
            }
            return val;
        }

        public static int GetAbilityGrow(this PBWarriorItemConf warriorConf, LBE.AbilityType ability, int star)
        {

            // Always uses the upgrade-0 config, so growth depends only on star and not on upgrade.
            WarriorConfig baseConfig = warriorConf.GetLBEWarriorConf(0);
            int val = 0;
            switch (ability)
            {
                case AbilityType.AP:
                    // The cast truncates toward zero, so a growth of 12.7 becomes 12.
                    val = (int)baseConfig.apGrow[star];
                    break;
                case AbilityType.ATTACK:
                    val = (int)baseConfig.attackGrow[star];
                    break;
                case AbilityType.HP:
                    val = (int)baseConfig.hpGrow[star];
                    break;
                case AbilityType.MAGIC_ARMOR:
                    val = (int)baseConfig.magicArmorGrow[star];
                    break;
                case AbilityType.PHYSICAL_ARMOR:
                    val = (int)baseConfig.physicalArmorGrow[star];
                    break;
            }
            return val;
        }
   
        
    }
}
