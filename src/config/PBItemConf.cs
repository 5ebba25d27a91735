/*
 * Describes one item as a protobuf-net message with fixed field numbers. Scalar fields read as
 * zero, false or null when absent, and sellPrice starts as an empty list of PBConfReward entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBItemConf
    {
        [ProtoMember(1)] public int boxGid { get; set; }
        [ProtoMember(2)] public int boxKey { get; set; }
        /// <summary>
        /// The bool fields read as false when missing from the data, so an explicit false cannot be
        /// told apart from an absent value.
        /// </summary>
        [ProtoMember(3)] public bool canSell { get; set; }
        [ProtoMember(4)] public bool canUse { get; set; }
        [ProtoMember(5)] public string descId { get; set; }
        [ProtoMember(6)] public int exp { get; set; }
        [ProtoMember(7)] public int gid { get; set; }
        [ProtoMember(8)] public int gold { get; set; }
        [ProtoMember(9)] public string icon { get; set; }
        [ProtoMember(10)] public bool manyUse { get; set; }
        [ProtoMember(11)] public int maxUseNum { get; set; }
        [ProtoMember(12)] public int mojo { get; set; }
        [ProtoMember(13)] public string nameId { get; set; }
        [ProtoMember(14)] public int power { get; set; }
        [ProtoMember(15)] public int quality { get; set; }
        /// <summary>
        /// Repeated PBConfReward entries are appended to this list during reading, and an item with
        /// none keeps the empty list.
        /// </summary>
        [ProtoMember(16)] public List<PBConfReward> sellPrice { get; set; } = new List<PBConfReward>();
        [ProtoMember(17)] public int showId { get; set; }
        [ProtoMember(18)] public int sp { get; set; }
        [ProtoMember(19)] public int type { get; set; }
        [ProtoMember(20)] public int useLevel { get; set; }
    }
}
