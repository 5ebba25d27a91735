/*
 * Pairs an integer id with a list of integers, so a parent message can hold several id-keyed int
 * lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBPowerRankListConf
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public List<int> powerRank { get; set; } = new List<int>();
    }
}
