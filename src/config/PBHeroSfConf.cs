/*
 * Protobuf record keyed by integer id with two integer lists, sfTransformCount and upSfCount.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBHeroSfConf
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public List<int> sfTransformCount { get; set; } = new List<int>();
        [ProtoMember(3)] public List<int> upSfCount { get; set; } = new List<int>();
    }
}
