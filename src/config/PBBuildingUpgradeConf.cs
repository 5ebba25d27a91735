/*
 * Protobuf-net config record for one building level: its cost list, display assets, sellGold,
 * required user level and useTime.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBBuildingUpgradeConf
    {
        [ProtoMember(1)] public List<PBConfReward> cost { get; set; } = new List<PBConfReward>();
        [ProtoMember(2)] public string effect { get; set; }
        [ProtoMember(3)] public string icon { get; set; }
        [ProtoMember(4)] public int level { get; set; }
        [ProtoMember(5)] public string model { get; set; }
        [ProtoMember(6)] public int produceSoldierCount { get; set; }
        [ProtoMember(7)] public int sellGold { get; set; }
        [ProtoMember(8)] public string texture { get; set; }
        [ProtoMember(9)] public int userLevel { get; set; }
        /// <summary>
        /// A long, unlike the int useTime in PBBuildingProductionConf, so values above int.MaxValue
        /// are kept.
        /// </summary>
        [ProtoMember(10)] public long useTime { get; set; }
    }
}
