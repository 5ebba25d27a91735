/*
 * Protobuf record of a glyph set: a gid and four lists of ability types, values, counts and power
 * ranks. The record does not check that the lists have equal lengths.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGlyphSetConf
    {
        [ProtoMember(1)] public List<PBAbilityType> attrTypes { get; set; } = new List<PBAbilityType>();
        [ProtoMember(2)] public List<int> attrValues { get; set; } = new List<int>();
        [ProtoMember(3)] public List<int> counts { get; set; } = new List<int>();
        [ProtoMember(4)] public int gid { get; set; }
        [ProtoMember(5)] public List<int> powerRanks { get; set; } = new List<int>();
    }
}
