/*
 * Claims the reward for one daily task. The request sends the task by int id, and the response
 * returns a list of reward views inside the shared four-field envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetDailyTaskRewardMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A task id of 0 is not written and reads back as 0, so it matches an absent id.
            /// </summary>
            [ProtoMember(1)] public int taskGId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// The list is empty rather than null when the reply carries no rewards, and elements
            /// keep their wire order.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewReward> rewards { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBGetDailyTaskRewardMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetDailyTaskRewardMessage> { }
    public sealed class PBGetDailyTaskRewardMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetDailyTaskRewardMessage.PBRequest> { }
    public sealed class PBGetDailyTaskRewardMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetDailyTaskRewardMessage.PBResponse> { }
}
