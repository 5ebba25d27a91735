/*
 * Holds six float values and two float lists as protobuf-net fields. Absent scalars read as 0f,
 * and absent lists remain empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBPowerRankConf
    {
        [ProtoMember(1)] public float artLvF { get; set; }
        [ProtoMember(2)] public float artQualityF { get; set; }
        /// <summary>
        /// Nothing in the message fixes the length of compositeF or skillF; readers get however
        /// many entries were serialized.
        /// </summary>
        [ProtoMember(3)] public List<float> compositeF { get; set; } = new List<float>();
        [ProtoMember(4)] public float equipLvF { get; set; }
        [ProtoMember(5)] public float equipQualityF { get; set; }
        [ProtoMember(6)] public float gemF { get; set; }
        [ProtoMember(7)] public List<float> skillF { get; set; } = new List<float>();
        [ProtoMember(8)] public float starGradeF { get; set; }
    }
}
