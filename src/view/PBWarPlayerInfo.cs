/*
 * Protobuf message for a player in a war: name, long userId, level, hp, power rank, and heroinfo,
 * a list of ints that starts empty. Absent scalars read as 0 or null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBWarPlayerInfo
    {
        [ProtoMember(1)] public List<int> heroinfo { get; set; } = new List<int>();
        [ProtoMember(2)] public int hp { get; set; }
        [ProtoMember(3)] public int level { get; set; }
        [ProtoMember(4)] public string name { get; set; }
        [ProtoMember(5)] public int powerRank { get; set; }
        [ProtoMember(6)] public long userId { get; set; }
    }

    public sealed class PBWarPlayerInfoSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBWarPlayerInfo> { }
}
