/// <summary>
/// The kind of an adventure level's enemies, as InstanceLevelConfig.SoldierType holds it; a boss
/// level is 1, the value Battle3DState tests for it.
/// </summary>
public enum ESoldierType
{
    BOSS = 1,
}
