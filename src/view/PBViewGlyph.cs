/*
 * Describes one glyph by gid, owning heroId, its own id, slot, and two int lists, affixGids and
 * affixValues.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewGlyph
    {
        /// <summary>
        /// The two affix lists are separate repeated fields, and nothing here keeps their lengths
        /// equal.
        /// </summary>
        [ProtoMember(1)] public List<int> affixGids { get; set; } = new List<int>();
        [ProtoMember(2)] public List<int> affixValues { get; set; } = new List<int>();
        [ProtoMember(3)] public int gid { get; set; }
        [ProtoMember(4)] public long heroId { get; set; }
        [ProtoMember(5)] public long id { get; set; }
        [ProtoMember(6)] public int slot { get; set; }
    }

    public sealed class PBViewGlyphSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewGlyph> { }
}
