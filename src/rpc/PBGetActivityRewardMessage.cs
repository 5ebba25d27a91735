/*
 * Claims a reward from one activity. The request sends an activity id and an int value, and the
 * response returns two reward lists plus an extra parameter object.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetActivityRewardMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int activityId { get; set; }
            /// <summary>
            /// valueInt has no meaning fixed by this type. A 0 is not written and reads back as 0.
            /// </summary>
            [ProtoMember(2)] public int valueInt { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            /// <summary>
            /// Kept separate from reward so both groups can travel in one reply. Each list starts
            /// empty and stays empty if its field is absent.
            /// </summary>
            [ProtoMember(2)] public List<view.PBViewReward> vipExtraReward { get; set; } = new List<view.PBViewReward>();
            /// <summary>
            /// A nested message of a type not defined here. It is null when field 3 is absent.
            /// </summary>
            [ProtoMember(3)] public ActivityParams otherParams { get; set; }
        }
    }

    public sealed class PBGetActivityRewardMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetActivityRewardMessage> { }
    public sealed class PBGetActivityRewardMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetActivityRewardMessage.PBRequest> { }
    public sealed class PBGetActivityRewardMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetActivityRewardMessage.PBResponse> { }
}
