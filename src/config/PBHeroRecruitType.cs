/*
 * Enum of hero recruit types with a single member.
 */
namespace config
{
    public enum PBHeroRecruitType
    {
        /// <summary>
        /// Equals 0, the value an absent int field of this type would read as.
        /// </summary>
        NORMAL = 0
    }
}
