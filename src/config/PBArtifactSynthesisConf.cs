/*
 * Protobuf-net pair of gid and count ints, used as the entries of PBArtifactConf.synConf.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBArtifactSynthesisConf
    {
        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
    }
}
