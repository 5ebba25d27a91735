/*
 * Fetches the caller's own invite code for an activity. The request sends an activity id, and the
 * reply returns the code as a single string.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChargeGetSelfInviteCodeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int activityId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// A null value is not written. A reply without field 1 therefore leaves inviteCode
            /// null after decoding.
            /// </summary>
            [ProtoMember(1)] public string inviteCode { get; set; }
        }
    }

    /// <summary>
    /// Each serializer class is empty and only fixes the generic base's type argument.
    /// </summary>
    public sealed class PBChargeGetSelfInviteCodeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChargeGetSelfInviteCodeMessage> { }
    public sealed class PBChargeGetSelfInviteCodeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChargeGetSelfInviteCodeMessage.PBRequest> { }
    public sealed class PBChargeGetSelfInviteCodeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChargeGetSelfInviteCodeMessage.PBResponse> { }
}
