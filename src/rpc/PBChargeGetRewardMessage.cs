/*
 * Wire contract for getting a charge reward. The request identifies an activity and a subType and
 * carries the taiqiChannelId and taiqiToken strings. The reply body is empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChargeGetRewardMessage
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
            /// activityId and subType are plain int varints. A value of 0 is omitted as the
            /// default, and negative values take ten bytes each.
            /// </summary>
            [ProtoMember(2)] public int subType { get; set; }
            [ProtoMember(3)] public string taiqiChannelId { get; set; }
            /// <summary>
            /// Both strings are optional on the wire. A null drops the field, so the receiver reads
            /// it back as null.
            /// </summary>
            [ProtoMember(4)] public string taiqiToken { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBChargeGetRewardMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChargeGetRewardMessage> { }
    public sealed class PBChargeGetRewardMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChargeGetRewardMessage.PBRequest> { }
    public sealed class PBChargeGetRewardMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChargeGetRewardMessage.PBResponse> { }
}
