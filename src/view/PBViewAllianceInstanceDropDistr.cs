/*
 * Records one distribution: the distributer, the receiving user name, a gid and distTime as a
 * long; the strings stay null when not sent.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewAllianceInstanceDropDistr
    {
        [ProtoMember(1)] public string distributer { get; set; }
        [ProtoMember(2)] public long distTime { get; set; }
        [ProtoMember(3)] public int gid { get; set; }
        [ProtoMember(4)] public string userName { get; set; }
    }

    public sealed class PBViewAllianceInstanceDropDistrSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAllianceInstanceDropDistr> { }
}
