/*
 * Protobuf-net config record for one alliance shop entry: an item id and count, a score price and
 * a daily quantity, all ints that default to 0.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBAllianceShopConf
    {
        [ProtoMember(1)] public int dailyQuantity { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public int itemCount { get; set; }
        [ProtoMember(4)] public int itemGid { get; set; }
        [ProtoMember(5)] public int scoreCount { get; set; }
    }
}
