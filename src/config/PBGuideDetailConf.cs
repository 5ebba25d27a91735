/*
 * Protobuf record of one guide step: guideGid, scenarioId, step number and display text id.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGuideDetailConf
    {
        [ProtoMember(1)] public int guideGid { get; set; }
        [ProtoMember(2)] public int scenarioId { get; set; }
        [ProtoMember(3)] public int step { get; set; }
        [ProtoMember(4)] public string textDis { get; set; }
    }
}
