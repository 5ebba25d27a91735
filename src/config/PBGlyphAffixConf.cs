/*
 * Protobuf record of one glyph affix: a PBAbilityType, its maximum value, gid, name id, and
 * maximum power rank and recycle stone.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGlyphAffixConf
    {
        [ProtoMember(1)] public int attrMax { get; set; }
        /// <summary>
        /// Typed as PBAbilityType instead of int, so it carries that type's values directly.
        /// </summary>
        [ProtoMember(2)] public PBAbilityType attrType { get; set; }
        [ProtoMember(3)] public int gid { get; set; }
        [ProtoMember(4)] public string nameId { get; set; }
        [ProtoMember(5)] public int powerRankMax { get; set; }
        [ProtoMember(6)] public int recycleStoneMax { get; set; }
    }
}
