/*
 * Carries a fragment count with its gid; unlike the equip and gem fragment records, it has no id
 * field.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewGlyphFragment
    {
        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
    }

    public sealed class PBViewGlyphFragmentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewGlyphFragment> { }
}
