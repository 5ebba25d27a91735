/*
 * Enum with one member, so any unset field of this type reads GROUP_ENEMY.
 */
namespace config
{
    public enum PBTargetGroup
    {
        GROUP_ENEMY = 0
    }
}
