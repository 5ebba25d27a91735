/*
 * Protobuf message for one hero's row in a power ranking: the hero's gid, level, star and upgrade,
 * its two rank values, and the owner's name and long userId. Absent ints read as 0 and an absent
 * name as null.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserHeroPowerRank
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public int heroLevel { get; set; }
        [ProtoMember(3)] public string name { get; set; }
        [ProtoMember(4)] public int powerRank { get; set; }
        [ProtoMember(5)] public int rank { get; set; }
        [ProtoMember(6)] public int star { get; set; }
        [ProtoMember(7)] public int upgrade { get; set; }
        [ProtoMember(8)] public long userId { get; set; }
    }

    public sealed class PBViewUserHeroPowerRankSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserHeroPowerRank> { }
}
