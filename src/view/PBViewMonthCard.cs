/*
 * Declares an empty contract and its serializer; it carries no data.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewMonthCard
    {
    }

    public sealed class PBViewMonthCardSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewMonthCard> { }
}
