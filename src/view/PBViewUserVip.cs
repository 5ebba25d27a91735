/*
 * Protobuf message with a VIP level, a charge count and a buyRewardLevel list of ints that starts
 * empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserVip
    {
        [ProtoMember(1)] public List<int> buyRewardLevel { get; set; } = new List<int>();
        [ProtoMember(2)] public int chargeCount { get; set; }
        [ProtoMember(3)] public int vipLevel { get; set; }
    }

    public sealed class PBViewUserVipSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserVip> { }
}
