/*
 * Protobuf-net contract for collecting crusade rewards. The request has no fields and the response
 * returns two reward lists, one plain and one special. Fields 1 to 4 of the envelope hold the
 * common and specific request and response, and each type has a sealed serializer class.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrusadeRewardMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            /// <summary>
            /// Kept separate from reward under its own tag, so the two lists never merge on the
            /// wire.
            /// </summary>
            [ProtoMember(2)] public List<view.PBViewReward> specialReward { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBCrusadeRewardMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeRewardMessage> { }
    public sealed class PBCrusadeRewardMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeRewardMessage.PBRequest> { }
    public sealed class PBCrusadeRewardMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeRewardMessage.PBResponse> { }
}
