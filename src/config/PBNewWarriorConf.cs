/*
 * Bundles six lists of other config messages into one protobuf-net message. Each list starts
 * empty, so an absent section reads as empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBNewWarriorConf
    {
        [ProtoMember(1)] public List<PBPowerRankListConf> basePowerRankConfs { get; set; } = new List<PBPowerRankListConf>();
        [ProtoMember(2)] public List<PBEvolveConf> evolveConfs { get; set; } = new List<PBEvolveConf>();
        [ProtoMember(3)] public List<PBHeroSfConf> heroSfConfs { get; set; } = new List<PBHeroSfConf>();
        [ProtoMember(4)] public List<PBNewWarriorConf.PBPowerGold> powerGoldList { get; set; } = new List<PBNewWarriorConf.PBPowerGold>();
        [ProtoMember(5)] public List<PBPowerRankListConf> powerRankGrowConfs { get; set; } = new List<PBPowerRankListConf>();
        [ProtoMember(6)] public List<PBWarriorItemConf> warriors { get; set; } = new List<PBWarriorItemConf>();

        /// <summary>
        /// Wraps a single int list so that powerGoldList can hold a list of lists, which protobuf
        /// cannot encode directly as nested repeated fields. Each PBPowerGold element carries one
        /// inner list.
        /// </summary>
        [ProtoContract]
        public class PBPowerGold
        {
            [ProtoMember(1)] public List<int> powerGold { get; set; } = new List<int>();
        }
    }
}
