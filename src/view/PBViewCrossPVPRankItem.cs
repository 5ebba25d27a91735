/*
 * Describes one ranking entry as a protobuf-net contract of five scalar fields (icon, level, name,
 * rank, userId), with a sealed serializer type closed over it.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewCrossPVPRankItem
    {
        [ProtoMember(1)] public int icon { get; set; }
        [ProtoMember(2)] public int level { get; set; }
        [ProtoMember(3)] public string name { get; set; }
        [ProtoMember(4)] public int rank { get; set; }
        [ProtoMember(5)] public long userId { get; set; }
    }

    public sealed class PBViewCrossPVPRankItemSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossPVPRankItem> { }
}
