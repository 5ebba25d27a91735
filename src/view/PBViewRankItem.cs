/*
 * Declares an empty contract and its sealed serializer type; it holds no data.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewRankItem
    {
    }

    public sealed class PBViewRankItemSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewRankItem> { }
}
