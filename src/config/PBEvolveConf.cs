/*
 * Protobuf record keyed by an integer id with four integer lists for gold cost, honor cost, evolve
 * level and skill point count. The record does not check that the lists have equal lengths.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBEvolveConf
    {
        [ProtoMember(1)] public List<int> costGold { get; set; } = new List<int>();
        [ProtoMember(2)] public List<int> costHonor { get; set; } = new List<int>();
        [ProtoMember(3)] public List<int> evolveLevel { get; set; } = new List<int>();
        [ProtoMember(4)] public int id { get; set; }
        [ProtoMember(5)] public List<int> skillPointCount { get; set; } = new List<int>();
    }
}
