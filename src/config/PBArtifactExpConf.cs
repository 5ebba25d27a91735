/*
 * Protobuf-net config record holding nine int lists, all starting empty: needUserLevel, four
 * per-quality count lists and four per-quality gold lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBArtifactExpConf
    {
        /// <summary>
        /// Nothing in the type ties the list lengths together, so code that indexes one list by a
        /// position found in another must check each length itself.
        /// </summary>
        [ProtoMember(1)] public List<int> needUserLevel { get; set; } = new List<int>();
        [ProtoMember(2)] public List<int> quality1Count { get; set; } = new List<int>();
        [ProtoMember(3)] public List<int> quality2Count { get; set; } = new List<int>();
        [ProtoMember(4)] public List<int> quality3Count { get; set; } = new List<int>();
        [ProtoMember(5)] public List<int> quality4Count { get; set; } = new List<int>();
        [ProtoMember(6)] public List<int> qualityGold1 { get; set; } = new List<int>();
        [ProtoMember(7)] public List<int> qualityGold2 { get; set; } = new List<int>();
        [ProtoMember(8)] public List<int> qualityGold3 { get; set; } = new List<int>();
        [ProtoMember(9)] public List<int> qualityGold4 { get; set; } = new List<int>();
    }
}
