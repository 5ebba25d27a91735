/*
 * Empty protobuf message contract with no fields, and its named serializer subclass.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserBagItem
    {
    }

    public sealed class PBViewUserBagItemSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserBagItem> { }
}
