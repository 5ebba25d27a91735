/*
 * Protobuf-net config record for one instance's base settings. It holds a single PBConfReward for
 * openCost and reward lists for firstReward and fullStarReward.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBAbyssInstanceBaseConf
    {
        [ProtoMember(1)] public int heroChangeCount { get; set; }
        [ProtoMember(2)] public int instanceId { get; set; }
        [ProtoMember(3)] public string nameId { get; set; }
        /// <summary>
        /// openCost is null when its tag is absent, while the two reward lists below start empty
        /// and stay empty.
        /// </summary>
        [ProtoMember(4)] public PBConfReward openCost { get; set; }
        [ProtoMember(5)] public int openLevel { get; set; }
        [ProtoMember(6)] public List<PBConfReward> firstReward { get; set; } = new List<PBConfReward>();
        [ProtoMember(7)] public List<PBConfReward> fullStarReward { get; set; } = new List<PBConfReward>();
    }
}
