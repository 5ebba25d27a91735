/*
 * Protobuf message for one daily task's progress. Its three ints read as 0 when absent, so a zero
 * and a missing field look alike.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserDailyTask
    {
        [ProtoMember(1)] public int finishCount { get; set; }
        [ProtoMember(2)] public int status { get; set; }
        [ProtoMember(3)] public int taskGid { get; set; }
    }

    public sealed class PBViewUserDailyTaskSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserDailyTask> { }
}
