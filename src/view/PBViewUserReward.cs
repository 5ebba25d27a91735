/*
 * Protobuf message for one reward entry: count, type, level, a long id and a fromHero flag. Absent
 * fields read as 0 or false.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserReward
    {
        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public bool fromHero { get; set; }
        [ProtoMember(3)] public long id { get; set; }
        [ProtoMember(4)] public int level { get; set; }
        [ProtoMember(5)] public int type { get; set; }
    }

    public sealed class PBViewUserRewardSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserReward> { }
}
