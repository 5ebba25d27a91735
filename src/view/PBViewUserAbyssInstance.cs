/*
 * Protobuf message with three repeated int lists (deadHero, fightingHero, heroHp), each started
 * empty, and six plain int fields. None of the ints has a Specified flag, so a missing field and
 * an explicit 0 both read as 0 after decoding.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserAbyssInstance
    {
        [ProtoMember(1)] public List<int> deadHero { get; set; } = new List<int>();
        [ProtoMember(2)] public List<int> fightingHero { get; set; } = new List<int>();
        [ProtoMember(3)] public int firstReward { get; set; }
        [ProtoMember(4)] public int fullStarReward { get; set; }
        [ProtoMember(5)] public int heroChangeCount { get; set; }
        [ProtoMember(6)] public List<int> heroHp { get; set; } = new List<int>();
        [ProtoMember(7)] public int instanceId { get; set; }
        [ProtoMember(8)] public int levelId { get; set; }
        [ProtoMember(9)] public int status { get; set; }
    }

    public sealed class PBViewUserAbyssInstanceSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserAbyssInstance> { }
}
