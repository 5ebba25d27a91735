/*
 * Protobuf message with a validity flag and a remaining time held as a long; they read as false
 * and 0 when absent.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserMysteryBox
    {
        [ProtoMember(1)] public bool isValid { get; set; }
        [ProtoMember(2)] public long leftTime { get; set; }
    }

    public sealed class PBViewUserMysteryBoxSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserMysteryBox> { }
}
