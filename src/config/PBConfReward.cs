/*
 * Three-integer protobuf record on fields 1 to 3, used as the reward or material entry inside the
 * list fields of other config records.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBConfReward
    {
        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int level { get; set; }
        [ProtoMember(3)] public int type { get; set; }
    }
}
