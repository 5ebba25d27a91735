/*
 * Wraps a protobuf-net friend invitation. The request sends one 64-bit friend id, and the response
 * body has no members. Sealed serializer subclasses cover the envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBInviteFriendMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Reads 0 until assigned; the contract itself does not reject 0.
            /// </summary>
            [ProtoMember(1)] public long friendId { get; set; }
        }

        /// <summary>
        /// Empty body, so response data comes only from the common response at tag 3.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBInviteFriendMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInviteFriendMessage> { }
    public sealed class PBInviteFriendMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInviteFriendMessage.PBRequest> { }
    public sealed class PBInviteFriendMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInviteFriendMessage.PBResponse> { }
}
