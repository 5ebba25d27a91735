/*
 * Plain enum with no members. Its values can only come from casts, and its default is 0.
 */
namespace config
{
    public enum PBClientFightSkillBuffType
    {
    }
}
