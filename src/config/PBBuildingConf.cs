/*
 * Protobuf-net config record for one building type. It combines size, ordering and text keys with
 * per-level lists for counts, production, population, upgrades, walls and other settings.
 * buildingLimitLv is the only field that uses an explicit presence flag.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBBuildingConf
    {
        [ProtoMember(1)] public int buildCamera { get; set; }
        /// <summary>
        /// Backed by a nullable int so that an explicit 0 differs from an absent value. The getter
        /// returns 0 when unset, and assigning any value, 0 included, marks the field present.
        /// </summary>
        [ProtoMember(2)] public int buildingLimitLv { get { return _buildingLimitLv ?? default(int); } set { _buildingLimitLv = value; } }
        private int? _buildingLimitLv;
        /// <summary>
        /// protobuf-net reads this Specified property to decide whether to write tag 2, and sets it
        /// on read. Setting it true while unset stores 0, so buildingLimitLv then reads 0 and tag 2
        /// is written. Setting it false clears the field to null, and setting it to its current
        /// state changes nothing.
        /// </summary>
        public bool buildingLimitLvSpecified { get { return _buildingLimitLv != null; } set { if (value == (_buildingLimitLv == null)) _buildingLimitLv = value ? buildingLimitLv : null; } }
        [ProtoMember(3)] public string buildingToast { get; set; }
        [ProtoMember(4)] public int category { get; set; }
        [ProtoMember(5)] public List<PBBuildingCountConf> countConf { get; set; } = new List<PBBuildingCountConf>();
        /// <summary>
        /// decoBattleConfs and decoDisplayConf share the PBBuildingDecoBattleConf type but sit
        /// under separate tags, 6 and 7.
        /// </summary>
        [ProtoMember(6)] public List<PBBuildingDecoBattleConf> decoBattleConfs { get; set; } = new List<PBBuildingDecoBattleConf>();
        [ProtoMember(7)] public List<PBBuildingDecoBattleConf> decoDisplayConf { get; set; } = new List<PBBuildingDecoBattleConf>();
        [ProtoMember(8)] public string descId { get; set; }
        [ProtoMember(9)] public int disOrder { get; set; }
        [ProtoMember(10)] public int gId { get; set; }
        [ProtoMember(11)] public List<PBGoldenMineConf> goldenMineConf { get; set; } = new List<PBGoldenMineConf>();
        [ProtoMember(12)] public int height { get; set; }
        /// <summary>
        /// menuLevelLimit and menuLevelToast are separate lists, and the contract does not keep
        /// their lengths equal.
        /// </summary>
        [ProtoMember(13)] public List<int> menuLevelLimit { get; set; } = new List<int>();
        [ProtoMember(14)] public List<string> menuLevelToast { get; set; } = new List<string>();
        [ProtoMember(15)] public string nameId { get; set; }
        [ProtoMember(16)] public List<PBBuildingPopulationConf> poplationConf { get; set; } = new List<PBBuildingPopulationConf>();
        [ProtoMember(17)] public List<PBBuildingProductionConf> productionConf { get; set; } = new List<PBBuildingProductionConf>();
        [ProtoMember(18)] public string summaryId { get; set; }
        [ProtoMember(19)] public List<PBBuildingUpgradeConf> upgradeConf { get; set; } = new List<PBBuildingUpgradeConf>();
        [ProtoMember(20)] public List<PBCastleWallConf> wallConf { get; set; } = new List<PBCastleWallConf>();
        [ProtoMember(21)] public int width { get; set; }
    }
}
