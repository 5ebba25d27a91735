/// <summary>
/// Four named integer lose-hint priorities, valued 0 to 3.
/// </summary>
public class LoseHintPriority
{
    public const int CanLevelUpHero = 0;
    public const int CanEvolveEquipOrCanStrengthenEquip = 1;
    public const int CanSoldierLevelUp = 2;
    public const int CanSkillLevelUp = 3;//升级技能红点显示
}
