/*
 * Protobuf message pairing a rune gid with its quality. Both are ints that read as 0 when absent.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserRune
    {
        [ProtoMember(1)] public int quality { get; set; }
        [ProtoMember(2)] public int runeGid { get; set; }
    }

    public sealed class PBViewUserRuneSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserRune> { }
}
