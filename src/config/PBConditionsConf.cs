/*
 * Protobuf-net config record that groups a gid with a list of PBCondition entries starting empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBConditionsConf
    {
        [ProtoMember(1)] public List<PBCondition> condition { get; set; } = new List<PBCondition>();
        [ProtoMember(2)] public int gid { get; set; }
    }
}
