/*
 * Empty protobuf message contract with no fields, and its named serializer subclass.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewTopRank
    {
    }

    public sealed class PBViewTopRankSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewTopRank> { }
}
