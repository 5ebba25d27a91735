/*
 * Protobuf record of one golden mine level: hourly production, storage and a minimum harvest
 * scale.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGoldenMineConf
    {
        [ProtoMember(1)] public int level { get; set; }
        /// <summary>
        /// The only long in these config records, so it holds values beyond int range.
        /// </summary>
        [ProtoMember(2)] public long minHarvestScale { get; set; }
        [ProtoMember(3)] public int productionPerHour { get; set; }
        [ProtoMember(4)] public int storage { get; set; }
    }
}
