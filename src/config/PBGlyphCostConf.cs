/*
 * Protobuf record of glyph costs for one quality: an integer item list, a lock count and a mojo
 * amount.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGlyphCostConf
    {
        [ProtoMember(1)] public List<int> itemInfo { get; set; } = new List<int>();
        [ProtoMember(2)] public int lockCount { get; set; }
        [ProtoMember(3)] public int mojo { get; set; }
        [ProtoMember(4)] public int quality { get; set; }
    }
}
