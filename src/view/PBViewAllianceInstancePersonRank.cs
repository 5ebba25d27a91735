/*
 * One personal ranking row: alliance name, nickname, icon, level and dps, which is an int here as
 * in PBViewAllianceInstanceMemberRank.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewAllianceInstancePersonRank
    {
        [ProtoMember(1)] public string allianceName { get; set; }
        [ProtoMember(2)] public int dps { get; set; }
        [ProtoMember(3)] public int icon { get; set; }
        [ProtoMember(4)] public int level { get; set; }
        [ProtoMember(5)] public string nickname { get; set; }
    }

    public sealed class PBViewAllianceInstancePersonRankSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAllianceInstancePersonRank> { }
}
