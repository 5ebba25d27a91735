/*
 * Protobuf-net config record for one production option. It holds a building level, productionId
 * and productionLevel, a PBConfReward cost list and an int useTime.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBBuildingProductionConf
    {
        [ProtoMember(1)] public int buildingLevel { get; set; }
        [ProtoMember(2)] public List<PBConfReward> cost { get; set; } = new List<PBConfReward>();
        [ProtoMember(3)] public int productionId { get; set; }
        [ProtoMember(4)] public int productionLevel { get; set; }
        /// <summary>
        /// useTime is an int here but a long in PBBuildingUpgradeConf.
        /// </summary>
        [ProtoMember(5)] public int useTime { get; set; }
    }
}
