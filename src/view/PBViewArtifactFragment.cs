using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewArtifactFragment
    {
        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public int id { get; set; }
    }

    public sealed class PBViewArtifactFragmentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewArtifactFragment> { }
}
