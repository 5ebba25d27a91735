/*
 * Protobuf-net contract for the chat send call. The request body wraps one
 * PBChatViewMessage.PBMessage, the same shape that PBChatSyncMessage returns in its list. The
 * response body is empty, so a reply carries data only in the shared response header.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatSendMessage
    {
        [ProtoMember(1)] public PBChatCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBChatCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A null message omits tag 1, leaving the request body empty on the wire.
            /// </summary>
            [ProtoMember(1)] public PBChatViewMessage.PBMessage message { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBChatSendMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatSendMessage> { }
    public sealed class PBChatSendMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatSendMessage.PBRequest> { }
    public sealed class PBChatSendMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatSendMessage.PBResponse> { }
}
