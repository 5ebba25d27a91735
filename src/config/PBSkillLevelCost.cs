/*
 * Holds an id and three integer lists as protobuf fields. The lists are independent, so pairing
 * their entries by index only works when they have matching lengths.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBSkillLevelCost
    {
        [ProtoMember(1)] public List<int> costGold { get; set; } = new List<int>();
        [ProtoMember(2)] public List<int> costItemCount { get; set; } = new List<int>();
        [ProtoMember(3)] public List<int> heroLevel { get; set; } = new List<int>();
        [ProtoMember(4)] public int id { get; set; }
    }
}
