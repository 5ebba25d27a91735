/*
 * Ties a gid, a level id and a time point to a list of PBScenarioLineConf messages, which keeps
 * the order in which the lines were serialized.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBScenarioConf
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public int levelId { get; set; }
        [ProtoMember(3)] public List<PBScenarioLineConf> lines { get; set; } = new List<PBScenarioLineConf>();
        [ProtoMember(4)] public int timePoint { get; set; }
    }
}
