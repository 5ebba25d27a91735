using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewGemFragment
    {
        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public int id { get; set; }
    }

    public sealed class PBViewGemFragmentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewGemFragment> { }
}
