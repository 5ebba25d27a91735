/*
 * Pairs a list of daily rewards with a single weekly reward; the list starts empty, while
 * weeklyReward stays null until one is read or assigned.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace userconfigs
{
    [ProtoContract]
    public class PBMysterySummonConf
    {
        [ProtoMember(1)] public List<view.PBViewReward> dailyReward { get; set; } = new List<view.PBViewReward>();
        [ProtoMember(2)] public view.PBViewReward weeklyReward { get; set; }
    }

    public sealed class PBMysterySummonConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysterySummonConf> { }
}
