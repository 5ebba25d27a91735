/*
 * Describes one store item for protobuf: the item, a price increase, buy costs, a display flag and
 * a goods level. dailyQuantity is the only member that records whether it was sent at all.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBStoreConf
    {
        [ProtoMember(1)] public int addPrice { get; set; }
        [ProtoMember(2)] public List<PBConfReward> buyCosts { get; set; } = new List<PBConfReward>();
        /// <summary>
        /// Reads 0 when absent. dailyQuantitySpecified tells an absent value from an explicit 0,
        /// following the same nullable-backed rule as the other such members.
        /// </summary>
        [ProtoMember(3)] public int dailyQuantity { get { return _dailyQuantity ?? default(int); } set { _dailyQuantity = value; } }
        private int? _dailyQuantity;
        public bool dailyQuantitySpecified { get { return _dailyQuantity != null; } set { if (value == (_dailyQuantity == null)) _dailyQuantity = value ? dailyQuantity : null; } }
        [ProtoMember(4)] public bool display { get; set; }
        [ProtoMember(5)] public int goodsLevel { get; set; }
        [ProtoMember(6)] public int itemGid { get; set; }
    }
}
