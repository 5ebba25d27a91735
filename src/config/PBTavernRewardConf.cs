/*
 * Pairs a tavern level with its reward list, which starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBTavernRewardConf
    {
        [ProtoMember(1)] public int level { get; set; }
        [ProtoMember(2)] public List<PBConfReward> rewards { get; set; } = new List<PBConfReward>();
    }
}
