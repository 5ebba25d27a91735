namespace config
{
    public enum PBAbilityType
    {
        ABILITY_ATT_MAGIC = 0,
        ABILITY_ATT_PHY = 1,
        ABILITY_DEF_MAGIC = 2,
        ABILITY_DEF_PHY = 3,
        ABILITY_HP = 4,
        Ap = 5,
        Attack = 6,
        Defense = 7,
        FINAL_ABILITY_ARMOR = 8,
        FINAL_ABILITY_ATTACK = 9,
        FINAL_ABILITY_HP = 10,
        FINAL_ABILITY_MAGIC_RESIST = 11,
        FINAL_ABILITY_SPEED = 12,
        GROW_AP = 13,
        GROW_ATTACK = 14,
        GROW_HP = 15,
        HpValue = 16,
        MAGIC_ARMOR = 17,
        MagicArmor = 18,
        PHYSICAL_ARMOR = 19,
        REDUCE_AUTO_WAR_COST = 20
    }
}
