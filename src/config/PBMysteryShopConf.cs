/*
 * Stores six integer fields under protobuf field numbers 1 to 6. Each reads as zero when missing,
 * so zero and absent look the same.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBMysteryShopConf
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public int goldCount { get; set; }
        [ProtoMember(3)] public int itemCount { get; set; }
        [ProtoMember(4)] public int itemGid { get; set; }
        [ProtoMember(5)] public int itemLevel { get; set; }
        [ProtoMember(6)] public int mojoCount { get; set; }
    }
}
