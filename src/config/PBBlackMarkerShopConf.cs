/*
 * Protobuf-net config record for one shop entry: an item gid and count as ints, plus a
 * PBConfReward list that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBBlackMarkerShopConf
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public int itemCount { get; set; }
        [ProtoMember(3)] public int itemGid { get; set; }
        [ProtoMember(4)] public List<PBConfReward> rewards { get; set; } = new List<PBConfReward>();
    }
}
