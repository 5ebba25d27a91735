/*
 * Defines the broadcast sub-message of the chat envelope: the common request and response headers
 * beside request and response bodies, plus serializers for each type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatBroadCastMessage
    {
        [ProtoMember(1)] public PBChatCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBChatCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// It has no members, so it is written as an empty sub-item, and reading it skips every
        /// field.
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

    public sealed class PBChatBroadCastMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatBroadCastMessage> { }
    public sealed class PBChatBroadCastMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatBroadCastMessage.PBRequest> { }
    public sealed class PBChatBroadCastMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatBroadCastMessage.PBResponse> { }
}
