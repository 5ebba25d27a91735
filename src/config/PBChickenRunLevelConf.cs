/*
 * Protobuf-net config record for one level, with a list of PBQualityReward entries that each wrap
 * an int list. Both lists start empty, so missing data reads back as empty lists rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBChickenRunLevelConf
    {
        [ProtoMember(1)] public int level { get; set; }
        [ProtoMember(2)] public List<PBChickenRunLevelConf.PBQualityReward> qualityRewards { get; set; } = new List<PBChickenRunLevelConf.PBQualityReward>();

        [ProtoContract]
        public class PBQualityReward
        {
            [ProtoMember(1)] public List<int> rewardInfo { get; set; } = new List<int>();
        }
    }
}
