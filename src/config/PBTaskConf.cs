/*
 * Describes one task for protobuf: its id, type, text and icon keys, a link value, a reward list
 * and a list of PBTaskConditionConf entries. Both lists start empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBTaskConf
    {
        [ProtoMember(1)] public List<PBTaskConditionConf> conditionList { get; set; } = new List<PBTaskConditionConf>();
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public string icon { get; set; }
        [ProtoMember(4)] public string nameId { get; set; }
        [ProtoMember(5)] public List<PBConfReward> rewards { get; set; } = new List<PBConfReward>();
        [ProtoMember(6)] public string targetDescId { get; set; }
        [ProtoMember(7)] public int taskLink { get; set; }
        [ProtoMember(8)] public int type { get; set; }
    }
}
