/*
 * Wraps a protobuf-net sweep of a level. The request gives the level id, a difficulty and a repeat
 * count. The response returns a list of reward groups plus separate extra and special reward
 * lists. Each entry of result is a PBSweepReward wrapping one reward list, because a protobuf
 * repeated field cannot directly hold lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBInstanceSweepMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int count { get; set; }
            [ProtoMember(2)] public int difficulty { get; set; }
            [ProtoMember(3)] public int levelId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<view.PBViewReward> extraReward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(2)] public List<PBInstanceSweepMessage.PBSweepReward> result { get; set; } = new List<PBInstanceSweepMessage.PBSweepReward>();
            [ProtoMember(3)] public List<view.PBViewReward> specialReward { get; set; } = new List<view.PBViewReward>();
        }

        /// <summary>
        /// Wraps one list of reward views so that result can be a list of lists on the wire. An
        /// entry with no rewards still counts as an element.
        /// </summary>
        [ProtoContract]
        public class PBSweepReward
        {
            [ProtoMember(1)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBInstanceSweepMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstanceSweepMessage> { }
    public sealed class PBInstanceSweepMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstanceSweepMessage.PBRequest> { }
    public sealed class PBInstanceSweepMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstanceSweepMessage.PBResponse> { }
    public sealed class PBInstanceSweepMessagePBSweepRewardSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstanceSweepMessage.PBSweepReward> { }
}
