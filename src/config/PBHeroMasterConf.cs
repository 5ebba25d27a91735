/*
 * Protobuf record of hero mastery: integer lists for exp, hero level and power rank, plus a list
 * of nested type entries. Each nested entry pairs an integer type with a list of ability types and
 * a list of values. No list length is checked against another.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBHeroMasterConf
    {
        [ProtoMember(1)] public List<int> exp { get; set; } = new List<int>();
        [ProtoMember(2)] public List<int> heroLevel { get; set; } = new List<int>();
        [ProtoMember(3)] public List<int> powerRank { get; set; } = new List<int>();
        /// <summary>
        /// Nested message list; an absent list reads as empty, not null.
        /// </summary>
        [ProtoMember(4)] public List<PBHeroMasterConf.PBTypeConf> typeConf { get; set; } = new List<PBHeroMasterConf.PBTypeConf>();

        [ProtoContract]
        public class PBTypeConf
        {
            /// <summary>
            /// ability and value are separate lists inside each entry, with no length check between
            /// them.
            /// </summary>
            [ProtoMember(1)] public List<PBAbilityType> ability { get; set; } = new List<PBAbilityType>();
            [ProtoMember(2)] public int type { get; set; }
            [ProtoMember(3)] public List<int> value { get; set; } = new List<int>();
        }
    }
}
