/*
 * Protobuf-net contract for another chat call in the four-slot envelope, with empty request and
 * response bodies. The tag numbers 1 to 4 identify the slots on the wire and must stay as they are
 * for existing senders and receivers to match.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatListServerSessionsMessage
    {
        [ProtoMember(1)] public PBChatCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBChatCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// Carries no fields, so a non-null body serializes to a zero-length tag 2 that only marks
        /// the body as present.
        /// </summary>
        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBChatListServerSessionsMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatListServerSessionsMessage> { }
    public sealed class PBChatListServerSessionsMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatListServerSessionsMessage.PBRequest> { }
    public sealed class PBChatListServerSessionsMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatListServerSessionsMessage.PBResponse> { }
}
