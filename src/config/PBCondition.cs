/*
 * Protobuf-net record for one comparison: an int comparator and two operand sides. Each side
 * offers an ability, a double, an int and a PBVarEnum slot, with tags 2 to 5 for the left side and
 * 6 to 9 for the right.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBCondition
    {
        /// <summary>
        /// comparator is a plain int, and the contract names no values for it.
        /// </summary>
        [ProtoMember(1)] public int comparator { get; set; }
        [ProtoMember(2)] public PBAbilityType leftAbility { get; set; }
        [ProtoMember(3)] public double leftDouble { get; set; }
        [ProtoMember(4)] public int leftInt { get; set; }
        /// <summary>
        /// The enum fields default to FixValue, the 0 member, so an unset side reads as FixValue
        /// and is not written.
        /// </summary>
        [ProtoMember(5)] public PBCondition.PBVarEnum leftVarEnum { get; set; }
        [ProtoMember(6)] public PBAbilityType rightAbility { get; set; }
        [ProtoMember(7)] public double rightDouble { get; set; }
        [ProtoMember(8)] public int rightInt { get; set; }
        [ProtoMember(9)] public PBCondition.PBVarEnum rightVarEnum { get; set; }

        /// <summary>
        /// The names ConfigsLoader.LoadParamGetter compares, case sensitive.
        /// </summary>
        public enum PBVarEnum
        {
            /// <summary>
            /// Numbers are explicit, 0 through 16, so wire values survive a reordering of the
            /// members.
            /// </summary>
            FixValue = 0,
            TargetAttrPercent = 1,
            TargetAttr = 2,
            SourceAttr = 3,
            TargetSpeFlag = 4,
            Random = 5,
            AttackResult = 6,
            AttackType = 7,
            CanRush = 8,
            SourceAttrPercent = 9,
            TargetRank = 10,
            SourceRank = 11,
            SourceSpeFlag = 12,
            Distance = 13,
            IsEnemy = 14,
            TargetSex = 15,
            SourceSex = 16
        }
    }
}
