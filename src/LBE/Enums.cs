namespace LBE
{
    /// <summary>
    /// How a hit is shown: a physical hit, a critical hit, or NORMAL for everything else (magic
    /// hits, heals, texts).
    /// </summary>
    public enum DamageType
    {
        NORMAL = 0,
        PhysicsHurt,
        eCritical,
    }

    /// <summary>
    /// The same names as the config's warrior categories. A BOSS config is a wall: it has no
    /// attributes or spells and takes its hp from the army data.
    /// </summary>
    public enum WarriorCategory
    {
        BOSS = 0,
        HERO = 1,
        MONSTER = 2,
        SOLDIER = 3,
    }

    /// <summary>
    /// The state of a hero outside battle.
    /// </summary>
    public enum HeroState
    {
        Normal = 0,
    }

    /// <summary>
    /// Which armor a spell's hits are checked against.
    /// </summary>
    public enum AttackType
    {
        PHYSICAL = 0,
        MAGIC = 1,
    }

    /// <summary>
    /// Whom a spell is cast on.
    /// </summary>
    public enum TargetGroup
    {
        GROUP_ENEMY = 0,
        GROUP_FRIEND = 1,
    }
}
