/*
 * Pairs a long user id with an int dps value, tags 1 and 2.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewAllianceInstanceMemberRank
    {
        [ProtoMember(1)] public int dps { get; set; }
        [ProtoMember(2)] public long userId { get; set; }
    }

    public sealed class PBViewAllianceInstanceMemberRankSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAllianceInstanceMemberRank> { }
}
