/*
 * An alliance log entry: creation time and id as longs, a textId, a startPatternPos int, and a
 * textValue string list that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewAllianceLog
    {
        [ProtoMember(1)] public long creatTime { get; set; }
        [ProtoMember(2)] public long logId { get; set; }
        [ProtoMember(3)] public int startPatternPos { get; set; }
        [ProtoMember(4)] public string textId { get; set; }
        [ProtoMember(5)] public List<string> textValue { get; set; } = new List<string>();
    }

    public sealed class PBViewAllianceLogSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAllianceLog> { }
}
