/*
 * Carries a rejection of invites. The request lists inviter ids, the response has no fields, and
 * the envelope and serializer subclasses follow the shared four-tag layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBRejectInviteMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Initialized empty so callers can add ids without a null check, and with no elements
            /// nothing is written for tag 1.
            /// </summary>
            [ProtoMember(1)] public List<long> inviter { get; set; } = new List<long>();
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBRejectInviteMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRejectInviteMessage> { }
    public sealed class PBRejectInviteMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRejectInviteMessage.PBRequest> { }
    public sealed class PBRejectInviteMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRejectInviteMessage.PBResponse> { }
}
