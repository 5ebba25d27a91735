/*
 * Protobuf contract with no members, so it serializes to an empty message.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewZone
    {
    }

    public sealed class PBViewZoneSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewZone> { }
}
