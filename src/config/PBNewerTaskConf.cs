/*
 * Defines one task entry: a gid, a link value, a target string, a nested PBTaskConditionConf and a
 * reward list. conditionList holds one message, not a list, and is null when absent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBNewerTaskConf
    {
        [ProtoMember(1)] public PBTaskConditionConf conditionList { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public List<PBConfReward> rewards { get; set; } = new List<PBConfReward>();
        [ProtoMember(4)] public string target { get; set; }
        [ProtoMember(5)] public int taskLink { get; set; }
    }
}
