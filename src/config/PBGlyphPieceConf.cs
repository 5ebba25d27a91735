/*
 * Protobuf record of a glyph piece: its gid, the glyphId it belongs to, text ids, quantity and
 * recycle stone.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGlyphPieceConf
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public int glyphId { get; set; }
        [ProtoMember(3)] public string information { get; set; }
        [ProtoMember(4)] public string nameId { get; set; }
        [ProtoMember(5)] public int quantity { get; set; }
        [ProtoMember(6)] public int recycleStone { get; set; }
    }
}
