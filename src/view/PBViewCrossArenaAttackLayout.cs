/*
 * Empty protobuf-net contract: serializing writes nothing, and fields that are read get dropped.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewCrossArenaAttackLayout
    {
    }

    public sealed class PBViewCrossArenaAttackLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossArenaAttackLayout> { }
}
