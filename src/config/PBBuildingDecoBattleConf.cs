/*
 * Protobuf-net config record for one level entry, holding ability name strings, float values and a
 * powerRank.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBBuildingDecoBattleConf
    {
        /// <summary>
        /// abilities and abilityValues are separate lists, and the contract does not keep their
        /// lengths equal.
        /// </summary>
        [ProtoMember(1)] public List<string> abilities { get; set; } = new List<string>();
        [ProtoMember(2)] public List<float> abilityValues { get; set; } = new List<float>();
        [ProtoMember(3)] public int level { get; set; }
        [ProtoMember(4)] public int powerRank { get; set; }
    }
}
