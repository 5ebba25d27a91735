/*
 * Protobuf message pairing a condition type with a finish count; it is the element type of
 * PBViewUserTask.finishDatas.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserTaskFinishData
    {
        [ProtoMember(1)] public int conditionType { get; set; }
        [ProtoMember(2)] public int finishCount { get; set; }
    }

    public sealed class PBViewUserTaskFinishDataSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserTaskFinishData> { }
}
