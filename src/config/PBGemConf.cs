/*
 * Protobuf record of one gem on fields 1 to 15: a string ability with a float value, gold cost,
 * equip level, text ids, power rank, quality and type. It also carries two integer guide lists and
 * a material list of PBConfReward entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGemConf
    {
        [ProtoMember(1)] public string ability { get; set; }
        [ProtoMember(2)] public float abilityValue { get; set; }
        [ProtoMember(3)] public int costGold { get; set; }
        [ProtoMember(4)] public string description { get; set; }
        [ProtoMember(5)] public int equipLevel { get; set; }
        /// <summary>
        /// Two integer lists that stay empty when absent, spelled as they stand; field numbers 6
        /// and 7, not names, identify them on the wire.
        /// </summary>
        [ProtoMember(6)] public List<int> flopGuideDifficuty { get; set; } = new List<int>();
        [ProtoMember(7)] public List<int> flopGuideInstance { get; set; } = new List<int>();
        [ProtoMember(8)] public int getType { get; set; }
        [ProtoMember(9)] public int gid { get; set; }
        [ProtoMember(10)] public string icon { get; set; }
        /// <summary>
        /// Reuses PBConfReward as the material entry type.
        /// </summary>
        [ProtoMember(11)] public List<PBConfReward> material { get; set; } = new List<PBConfReward>();
        [ProtoMember(12)] public string nameId { get; set; }
        [ProtoMember(13)] public int powerRank { get; set; }
        [ProtoMember(14)] public int quality { get; set; }
        [ProtoMember(15)] public int type { get; set; }
    }
}
