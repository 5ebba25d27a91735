/*
 * Settings for one vipLevel read from protobuf: per-item counts, two feature flags, a gift bag
 * price, a reward list and a displayInfo string. Ints and bools read 0 or false when the data
 * omits them. So an unlisted perk and an explicit zero look the same.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBVipConf
    {
        [ProtoMember(1)] public int airshipBattleCount { get; set; }
        [ProtoMember(2)] public bool canSweepRepeatedly { get; set; }
        [ProtoMember(3)] public int copperBoxCount { get; set; }
        [ProtoMember(4)] public int diamondCount { get; set; }
        [ProtoMember(5)] public string displayInfo { get; set; }
        [ProtoMember(6)] public int drumstickCount { get; set; }
        [ProtoMember(7)] public int elitInstanceCount { get; set; }
        [ProtoMember(8)] public int giftBagPrice { get; set; }
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        [ProtoMember(9)] public List<PBConfReward> giftRewards { get; set; } = new List<PBConfReward>();
        [ProtoMember(10)] public int goldBoxCount { get; set; }
        [ProtoMember(11)] public int goldenTouchCount { get; set; }
        [ProtoMember(12)] public bool isOpenMysterySummon { get; set; }
        [ProtoMember(13)] public int masteryItemCount { get; set; }
        [ProtoMember(14)] public int rumCount { get; set; }
        [ProtoMember(15)] public int vipLevel { get; set; }
        [ProtoMember(16)] public int xpCheeseCount { get; set; }
    }
}
