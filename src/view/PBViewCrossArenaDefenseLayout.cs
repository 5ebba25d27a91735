/*
 * Empty contract with its own serializer; it holds no fields to read or write.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewCrossArenaDefenseLayout
    {
    }

    public sealed class PBViewCrossArenaDefenseLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossArenaDefenseLayout> { }
}
