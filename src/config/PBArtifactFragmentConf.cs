/*
 * Protobuf-net config record for one artifact fragment. It holds an int synthesisArtifactGid
 * alongside its own gid, plus the same two guide int lists that PBArtifactConf has.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBArtifactFragmentConf
    {
        [ProtoMember(1)] public int cutId { get; set; }
        [ProtoMember(2)] public string desc { get; set; }
        [ProtoMember(3)] public List<int> flopGuideDifficuty { get; set; } = new List<int>();
        [ProtoMember(4)] public List<int> flopGuideInstance { get; set; } = new List<int>();
        /// <summary>
        /// getType and type are plain ints. PBArtifactFragmentType declares only a 0 member, and
        /// the contract does not restrict either field to it.
        /// </summary>
        [ProtoMember(5)] public int getType { get; set; }
        [ProtoMember(6)] public int gid { get; set; }
        [ProtoMember(7)] public string icon { get; set; }
        [ProtoMember(8)] public string nameId { get; set; }
        [ProtoMember(9)] public int synthesisArtifactGid { get; set; }
        [ProtoMember(10)] public int type { get; set; }
    }
}
