using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewSoulFragment
    {
        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
    }

    public sealed class PBViewSoulFragmentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewSoulFragment> { }
}
