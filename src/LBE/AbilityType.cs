namespace LBE
{
    /// <summary>
    /// The attributes a warrior fights with, and the kinds of timed effects that change them.
    /// Configs name them by these names. Ratios (see Ability.IsScaleAbilityType) are real
    /// fractions; configs store them times 10000.
    /// </summary>
    public enum AbilityType
    {
        /// <summary>No attribute.</summary>
        Invalid = 0,
        /// <summary>Maximum hp.</summary>
        HP,
        /// <summary>Physical attack.</summary>
        ATTACK,
        /// <summary>Magic attack.</summary>
        AP,
        PHYSICAL_ARMOR,
        MAGIC_ARMOR,
        /// <summary>Hit, dodge, critical and tenacity points; ConfigsManager maps them to rates.</summary>
        SHOOT,
        DODGE,
        CRITICAL,
        /// <summary>Ratio added to the damage of a critical hit.</summary>
        VIOLENCE,
        TENACITY,
        /// <summary>Armor of the target that a physical or magic hit ignores, in points.</summary>
        REAL_PHYSICAL,
        REAL_MAGIC,
        /// <summary>Ratio of the target's magic armor that a magic hit ignores.</summary>
        APPENETRATE,
        /// <summary>Damage taken is lowered by these points (any, physical, magic).</summary>
        DAMAGE_FREE,
        PHYSICALHURTABSORPTION,
        MAGICHURTABSORPTION,
        /// <summary>Ratios added to the heals given and to the heals taken.</summary>
        HEAL,
        HEALED,
        /// <summary>Ratio of the damage dealt that heals the attacker.</summary>
        VAMP,
        HP_PER_SECOND,
        /// <summary>Hp healed for each kill.</summary>
        KILL_TO_HEAL,
        ENERGY_INITIAL,
        ENERGY_RESTORE_PER_SEC,
        ENERGY_RESTORE_PER_KILL,
        /// <summary>Energy a hit takes from its target.</summary>
        ENERGY_REDUCE,
        /// <summary>Ratio by which attacks run faster.</summary>
        ACTIONSPEED,
        /// <summary>A city bonus: lowers the cost of automatic fights. Battles ignore it.</summary>
        REDUCE_AUTO_WAR_COST,
        /// <summary>Ratios by which physical attack, magic attack and maximum hp grow.</summary>
        phyAtkPer,
        magAtkPer,
        hpMaxPer,
        /// <summary>Timed effects: each eDamageHp kind takes its value in hp every second, and the
        /// kinds stack with each other.</summary>
        eDamageHp,
        eDamageHp2,
        eDamageHp3,
        eDamageHp4,
        eDamageHp5,
        /// <summary>Takes its value as a ratio of the current hp every second.</summary>
        eDamageHpByBlood,
        /// <summary>Each lowers both armors by its value.</summary>
        eDamageDef,
        eDamageDef2,
        eDamageDef3,
        /// <summary>Raise or lower both attacks by the value.</summary>
        eAddAtk,
        eReduceAtk,
        /// <summary>Raises critical points by the value.</summary>
        eAddCriRate,
        /// <summary>Reported when a frozen warrior moves again.</summary>
        eResumeFromFrozen,
        /// <summary>The names runes give their attributes by (their configs' PBAbilityType).</summary>
        ABILITY_ATT_MAGIC = AP,
        ABILITY_ATT_PHY = ATTACK,
        ABILITY_DEF_MAGIC = MAGIC_ARMOR,
        ABILITY_DEF_PHY = PHYSICAL_ARMOR,
        ABILITY_HP = HP,
        Ap = AP,
        Attack = ATTACK,
        Defense = PHYSICAL_ARMOR,
        HpValue = HP,
        MagicArmor = MAGIC_ARMOR,
        /// <summary>The final hp, attack, armor, magic resist and speed, numbered as PBAbilityType numbers them.</summary>
        FINAL_ABILITY_ARMOR = 52,
        FINAL_ABILITY_ATTACK,
        FINAL_ABILITY_HP,
        FINAL_ABILITY_MAGIC_RESIST,
        FINAL_ABILITY_SPEED,
    }

    public class Ability
    {
        public AbilityType type;
        public float value;

        public Ability(AbilityType type, float value)
        {
            this.type = type;
            this.value = value;
        }

        /// <summary>
        /// Whether the attribute is a ratio, which configs store times 10000.
        /// </summary>
        public static bool IsScaleAbilityType(AbilityType type)
        {
            switch (type)
            {
                case AbilityType.VIOLENCE:
                case AbilityType.APPENETRATE:
                case AbilityType.HEAL:
                case AbilityType.HEALED:
                case AbilityType.VAMP:
                case AbilityType.ACTIONSPEED:
                case AbilityType.phyAtkPer:
                case AbilityType.magAtkPer:
                case AbilityType.hpMaxPer:
                case AbilityType.eDamageHpByBlood:
                    return true;
                default:
                    return false;
            }
        }
    }
}
