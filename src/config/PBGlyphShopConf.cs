/*
 * Protobuf record of one shop entry on fields 1 to 4: a gid, item gid and count, and
 * costItemCount.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGlyphShopConf
    {
        [ProtoMember(1)] public int costItemCount { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public int itemCount { get; set; }
        [ProtoMember(4)] public int itemGid { get; set; }
    }
}
