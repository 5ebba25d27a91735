/*
 * Carries two text ids and a flag as protobuf-net fields 1 to 3; the strings read as null and the
 * flag as false when absent.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBLoopRewardConf
    {
        [ProtoMember(1)] public string descriptionText { get; set; }
        [ProtoMember(2)] public bool isMonthCard { get; set; }
        [ProtoMember(3)] public string nameId { get; set; }
    }
}
