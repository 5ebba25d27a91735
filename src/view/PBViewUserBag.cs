/*
 * Empty protobuf message contract with no fields, and its named serializer subclass.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserBag
    {
    }

    public sealed class PBViewUserBagSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserBag> { }
}
