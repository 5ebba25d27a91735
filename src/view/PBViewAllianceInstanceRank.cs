/*
 * One alliance ranking row: icon, name and passTime; passTime is a long, unlike the int passTime
 * in PBViewAbyssInstanceRank.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewAllianceInstanceRank
    {
        [ProtoMember(1)] public int allianceIcon { get; set; }
        [ProtoMember(2)] public string allianceName { get; set; }
        [ProtoMember(3)] public long passTime { get; set; }
    }

    public sealed class PBViewAllianceInstanceRankSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAllianceInstanceRank> { }
}
