/*
 * Protobuf message of four plain int fields; with no Specified flags, any field the sender omits
 * reads as 0.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserAbyssLevel
    {
        [ProtoMember(1)] public int instanceId { get; set; }
        [ProtoMember(2)] public int levelId { get; set; }
        [ProtoMember(3)] public int passTime { get; set; }
        [ProtoMember(4)] public int star { get; set; }
    }

    public sealed class PBViewUserAbyssLevelSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserAbyssLevel> { }
}
