/*
 * Protobuf message with tavern counters and two next-reward times. The times are ints here, unlike
 * leftTime and similar fields elsewhere, which are longs, so these must fit in 32 bits.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserTavern
    {
        [ProtoMember(1)] public int dailyCustomCount { get; set; }
        [ProtoMember(2)] public int dailyElitCount { get; set; }
        [ProtoMember(3)] public int lotteryElitCount { get; set; }
        [ProtoMember(4)] public int nextGetRewardCustomTime { get; set; }
        [ProtoMember(5)] public int nextGetRewardElitTime { get; set; }
    }

    public sealed class PBViewUserTavernSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserTavern> { }
}
