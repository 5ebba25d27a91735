/*
 * Protobuf message with the server's open day and two remaining times for newcomer tasks, held as
 * longs. Absent fields read as 0.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserOpenServerAttr
    {
        [ProtoMember(1)] public long newerTaskActiveLeftTime { get; set; }
        [ProtoMember(2)] public long newerTaskGotRewardLeftTime { get; set; }
        [ProtoMember(3)] public int openDay { get; set; }
    }

    public sealed class PBViewUserOpenServerAttrSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserOpenServerAttr> { }
}
