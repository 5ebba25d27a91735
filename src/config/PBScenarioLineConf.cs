/*
 * Holds one line of a scenario as eight protobuf fields: four integers and four strings. Strings
 * stay null when absent and integers read as zero. serialNumber is stored as a separate value,
 * apart from the line's position in the parent list.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBScenarioLineConf
    {
        [ProtoMember(1)] public int animationType { get; set; }
        [ProtoMember(2)] public string dialogId { get; set; }
        [ProtoMember(3)] public int interlocutorType { get; set; }
        [ProtoMember(4)] public string modelId { get; set; }
        [ProtoMember(5)] public int roleId { get; set; }
        [ProtoMember(6)] public int serialNumber { get; set; }
        [ProtoMember(7)] public string talkerId { get; set; }
        [ProtoMember(8)] public string textureId { get; set; }
    }
}
