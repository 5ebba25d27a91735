/*
 * Four warrior kinds numbered 0 to 3; an unset field reads BOSS.
 */
namespace config
{
    public enum PBWarriorCategory
    {
        BOSS = 0,
        HERO = 1,
        MONSTER = 2,
        SOLDIER = 3
    }
}
