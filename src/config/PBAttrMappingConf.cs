/*
 * Protobuf-net config record of five float lists that start empty. The type does not make them
 * equal in length, so any lookup that pairs an entry in value with the same index in another list
 * must check bounds.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBAttrMappingConf
    {
        [ProtoMember(1)] public List<float> critical { get; set; } = new List<float>();
        [ProtoMember(2)] public List<float> dodge { get; set; } = new List<float>();
        [ProtoMember(3)] public List<float> shoot { get; set; } = new List<float>();
        [ProtoMember(4)] public List<float> tenacity { get; set; } = new List<float>();
        [ProtoMember(5)] public List<float> value { get; set; } = new List<float>();
    }
}
