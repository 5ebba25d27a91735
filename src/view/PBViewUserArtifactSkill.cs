/*
 * Protobuf message pairing a gid with a level, both plain ints that read 0 when omitted.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserArtifactSkill
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public int level { get; set; }
    }

    public sealed class PBViewUserArtifactSkillSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserArtifactSkill> { }
}
