/*
 * Protobuf-net contract for the chat sync call. The request body is empty, and the response body
 * returns a list of PBChatViewMessage.PBMessage, the same message shape that PBChatSendMessage
 * sends.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatSyncMessage
    {
        [ProtoMember(1)] public PBChatCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBChatCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// The list starts empty, so a reply with no messages reads back as an empty list
            /// rather than null. protobuf-net appends decoded entries, so decoding into an existing
            /// response adds to what it already holds.
            /// </summary>
            [ProtoMember(1)] public List<PBChatViewMessage.PBMessage> messages { get; set; } = new List<PBChatViewMessage.PBMessage>();
        }
    }

    public sealed class PBChatSyncMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatSyncMessage> { }
    public sealed class PBChatSyncMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatSyncMessage.PBRequest> { }
    public sealed class PBChatSyncMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatSyncMessage.PBResponse> { }
}
