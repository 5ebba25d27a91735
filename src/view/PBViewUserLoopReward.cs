/*
 * Protobuf message for a looping reward event. It holds start, end and remaining times as longs,
 * join and highlight flags, the server's open day, a list of mojo values and a list of reward
 * groups.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserLoopReward
    {
        [ProtoMember(1)] public int dailyMojo { get; set; }
        [ProtoMember(2)] public long endTime { get; set; }
        [ProtoMember(3)] public bool isHighLight { get; set; }
        [ProtoMember(4)] public bool isJoin { get; set; }
        [ProtoMember(5)] public long leftTime { get; set; }
        [ProtoMember(6)] public List<int> mojo { get; set; } = new List<int>();
        [ProtoMember(7)] public List<PBViewUserLoopReward.RewardArray> rewardArr { get; set; } = new List<PBViewUserLoopReward.RewardArray>();
        [ProtoMember(8)] public int serverOpenDay { get; set; }
        [ProtoMember(9)] public long startTime { get; set; }

        /// <summary>
        /// Wrapper that gives each rewardArr entry its own list of PBViewReward. Protobuf repeated
        /// fields cannot nest directly, so a list of lists needs this message in between.
        /// </summary>
        [ProtoContract]
        public class RewardArray
        {
            [ProtoMember(1)] public List<PBViewReward> reward { get; set; } = new List<PBViewReward>();
        }
    }

    public sealed class PBViewUserLoopRewardSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserLoopReward> { }
    public sealed class PBViewUserLoopRewardRewardArraySerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserLoopReward.RewardArray> { }
}
