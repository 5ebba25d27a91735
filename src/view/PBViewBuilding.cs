/*
 * Describes one building: float center coordinates, a burning flag, long key and timeLeft, level,
 * type and status numbers, and a slave number with a release value and a user summary. It also
 * holds a list of production entries. slaveSimple stays null when not sent, and productions starts
 * empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewBuilding
    {
        [ProtoMember(1)] public float centerX { get; set; }
        [ProtoMember(2)] public float centerY { get; set; }
        [ProtoMember(3)] public bool isBurning { get; set; }
        [ProtoMember(4)] public long key { get; set; }
        [ProtoMember(5)] public int level { get; set; }
        [ProtoMember(6)] public List<PBViewBuilding.PBViewBuildingProduction> productions { get; set; } = new List<PBViewBuilding.PBViewBuildingProduction>();
        [ProtoMember(7)] public int slave { get; set; }
        [ProtoMember(8)] public int slaveRelease { get; set; }
        [ProtoMember(9)] public PBViewUserSimple slaveSimple { get; set; }
        [ProtoMember(10)] public int status { get; set; }
        [ProtoMember(11)] public long timeLeft { get; set; }
        [ProtoMember(12)] public int type { get; set; }

        /// <summary>
        /// OUTPUT_GOLD is 0, so a production type number that was never sent equals this value's
        /// number.
        /// </summary>
        public enum PBProduceType
        {
            OUTPUT_GOLD = 0
        }

        /// <summary>
        /// Each entry holds three ints, production, productionCount and productionType, tags 1-3;
        /// any that are absent read 0.
        /// </summary>
        [ProtoContract]
        public class PBViewBuildingProduction
        {
            [ProtoMember(1)] public int production { get; set; }
            [ProtoMember(2)] public int productionCount { get; set; }
            [ProtoMember(3)] public int productionType { get; set; }
        }
    }

    public sealed class PBViewBuildingSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewBuilding> { }
    public sealed class PBViewBuildingPBProduceTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewBuilding.PBProduceType> { }
    public sealed class PBViewBuildingPBViewBuildingProductionSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewBuilding.PBViewBuildingProduction> { }
}
