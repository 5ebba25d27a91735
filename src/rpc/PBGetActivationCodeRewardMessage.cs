/*
 * Redeems an activation code. The request sends the code as a string, and the response returns a
 * list of reward views, both wrapped in the shared four-field envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetActivationCodeRewardMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Sent as a length-prefixed UTF-8 string. A null code is not written at all and reads
            /// back as null.
            /// </summary>
            [ProtoMember(1)] public string actCode { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// The list starts empty, so a reply with no rewards still yields an empty list rather
            /// than null. Elements keep their wire order.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBGetActivationCodeRewardMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetActivationCodeRewardMessage> { }
    public sealed class PBGetActivationCodeRewardMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetActivationCodeRewardMessage.PBRequest> { }
    public sealed class PBGetActivationCodeRewardMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetActivationCodeRewardMessage.PBResponse> { }
}
