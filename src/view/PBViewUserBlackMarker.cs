/*
 * Protobuf message with two repeated int lists started empty, an int counter, a bool and a 64-bit
 * leftTime. No field has a Specified flag, so omitted values read as 0, false or an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserBlackMarker
    {
        [ProtoMember(1)] public List<int> buyItems { get; set; } = new List<int>();
        [ProtoMember(2)] public int dailyRefreshCount { get; set; }
        [ProtoMember(3)] public bool isValid { get; set; }
        [ProtoMember(4)] public List<int> items { get; set; } = new List<int>();
        [ProtoMember(5)] public long leftTime { get; set; }
    }

    public sealed class PBViewUserBlackMarkerSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserBlackMarker> { }
}
