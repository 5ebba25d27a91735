/*
 * One row of a ranking: alliance name, player name, icon, level id, rank id and passTime, tags
 * 1-6. passTime is an int here, while PBViewAllianceInstanceRank carries it as a long.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewAbyssInstanceRank
    {
        [ProtoMember(1)] public string allianceName { get; set; }
        [ProtoMember(2)] public int icon { get; set; }
        [ProtoMember(3)] public int levelId { get; set; }
        [ProtoMember(4)] public string name { get; set; }
        [ProtoMember(5)] public int passTime { get; set; }
        [ProtoMember(6)] public int rankId { get; set; }
    }

    public sealed class PBViewAbyssInstanceRankSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAbyssInstanceRank> { }
}
