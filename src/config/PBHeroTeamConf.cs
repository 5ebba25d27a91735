/*
 * Protobuf record of a hero team: text ids, gid, a list of hero ids and a power rank.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBHeroTeamConf
    {
        [ProtoMember(1)] public string discriptionId { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public List<int> heroId { get; set; } = new List<int>();
        [ProtoMember(4)] public string nameId { get; set; }
        [ProtoMember(5)] public int powerRank { get; set; }
    }
}
