/*
 * Wire contract for submitting an invite code for an activity. The request pairs the activity id
 * with the code string, and the reply body is empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChargeSetInviteCodeMessage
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
            /// Field 2, length-delimited. The contract does not check its format, and a null code
            /// is simply left out of the request.
            /// </summary>
            [ProtoMember(2)] public string inviteCode { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBChargeSetInviteCodeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChargeSetInviteCodeMessage> { }
    public sealed class PBChargeSetInviteCodeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChargeSetInviteCodeMessage.PBRequest> { }
    public sealed class PBChargeSetInviteCodeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChargeSetInviteCodeMessage.PBResponse> { }
}
