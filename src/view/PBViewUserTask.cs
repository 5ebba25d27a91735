/*
 * Protobuf message for one task: the ints taskGid, status and completeTime, a long taskId, and a
 * list of PBViewUserTaskFinishData entries. Each entry pairs a condition type with a finish count.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserTask
    {
        [ProtoMember(1)] public int completeTime { get; set; }
        [ProtoMember(2)] public List<PBViewUserTaskFinishData> finishDatas { get; set; } = new List<PBViewUserTaskFinishData>();
        [ProtoMember(3)] public int status { get; set; }
        [ProtoMember(4)] public int taskGid { get; set; }
        [ProtoMember(5)] public long taskId { get; set; }
    }

    public sealed class PBViewUserTaskSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserTask> { }
}
