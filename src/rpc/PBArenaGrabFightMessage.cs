using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBArenaGrabFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int fragment { get; set; }
            /// <summary>
            /// The flag is omitted when false, so a receiver that gets nothing treats the request
            /// as a single grab.
            /// </summary>
            [ProtoMember(2)] public bool grabFiveTimes { get; set; }
            [ProtoMember(3)] public view.PBViewLayout layout { get; set; }
            [ProtoMember(4)] public long mailId { get; set; }
            [ProtoMember(5)] public long oppId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<long> heroLevelUp { get; set; } = new List<long>();
            [ProtoMember(2)] public LBE.Data.PlaybackData playback { get; set; }
            [ProtoMember(3)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(4)] public view.PBBattleSummaryMessage summary { get; set; }
            /// <summary>
            /// Protocol buffers cannot encode a list of lists directly, so each inner reward list
            /// is wrapped in a RewardArr message and the outer list repeats those wrappers.
            /// </summary>
            [ProtoMember(5)] public List<PBArenaGrabFightMessage.PBResponse.RewardArr> grabRewards { get; set; } = new List<PBArenaGrabFightMessage.PBResponse.RewardArr>();

            /// <summary>
            /// Exists only to carry one reward list as a message. Its rewards list is
            /// pre-initialised so an empty group still reads as an empty list.
            /// </summary>
            [ProtoContract]
            public class RewardArr
            {
                [ProtoMember(1)] public List<view.PBViewReward> rewards { get; set; } = new List<view.PBViewReward>();
            }
        }
    }

    public sealed class PBArenaGrabFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaGrabFightMessage> { }
    public sealed class PBArenaGrabFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaGrabFightMessage.PBRequest> { }
    public sealed class PBArenaGrabFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaGrabFightMessage.PBResponse> { }
    public sealed class PBArenaGrabFightMessagePBResponseRewardArrSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaGrabFightMessage.PBResponse.RewardArr> { }
}
