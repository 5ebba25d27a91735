/*
 * Per-user-level settings read from protobuf under tags 1 to 20: limits, counts, rewards and a
 * battle rectangle. Every number is a plain int that reads 0 when absent. levelUpRewards starts as
 * an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBUserLevelConf
    {
        [ProtoMember(1)] public int activeCount { get; set; }
        [ProtoMember(2)] public int battleCount { get; set; }
        /// <summary>
        /// The four battle members give two corners of one rectangle, left-down and right-top, each
        /// as an X and Y pair.
        /// </summary>
        [ProtoMember(3)] public int battleLeftDownX { get; set; }
        [ProtoMember(4)] public int battleLeftDownY { get; set; }
        [ProtoMember(5)] public int battleRightTopX { get; set; }
        [ProtoMember(6)] public int battleRightTopY { get; set; }
        [ProtoMember(7)] public int energy { get; set; }
        [ProtoMember(8)] public int equipLevelLimit { get; set; }
        [ProtoMember(9)] public string functionId { get; set; }
        [ProtoMember(10)] public int gemLevelLimit { get; set; }
        [ProtoMember(11)] public int goldenTouchBase { get; set; }
        [ProtoMember(12)] public int heroUpgradeLimit { get; set; }
        /// <summary>
        /// Starts empty, so it can be iterated without a null check.
        /// </summary>
        [ProtoMember(13)] public List<PBConfReward> levelUpRewards { get; set; } = new List<PBConfReward>();
        [ProtoMember(14)] public int rewardPower { get; set; }
        [ProtoMember(15)] public int rewardStamina { get; set; }
        [ProtoMember(16)] public int runeCount { get; set; }
        [ProtoMember(17)] public int stamina { get; set; }
        [ProtoMember(18)] public int userLevel { get; set; }
        [ProtoMember(19)] public int wallHp { get; set; }
        [ProtoMember(20)] public int xp { get; set; }
    }
}
