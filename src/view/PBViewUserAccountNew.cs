/*
 * Empty protobuf message contract with no fields, and its named serializer subclass.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserAccountNew
    {
    }

    public sealed class PBViewUserAccountNewSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserAccountNew> { }
}
