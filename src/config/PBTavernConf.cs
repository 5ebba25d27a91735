/*
 * Per-level tavern settings: a daily count limit and two single costs, cost and tenCost, which
 * stay null when the message omits them.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBTavernConf
    {
        [ProtoMember(1)] public PBConfReward cost { get; set; }
        [ProtoMember(2)] public int level { get; set; }
        [ProtoMember(3)] public int maxDailyCount { get; set; }
        [ProtoMember(4)] public PBConfReward tenCost { get; set; }
    }
}
