/*
 * Defines the protobuf-net contract for one chat call as a single four-slot envelope. Tag 1
 * carries a shared request header, tag 2 this call's request body, tag 3 a shared response header
 * and tag 4 this call's response body. The sealed classes at the end close ProtoMessageSerializer
 * over each contract type, giving each one a non-generic type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatEnterChatMessage
    {
        [ProtoMember(1)] public PBChatCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBChatCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// false is the protobuf-net zero default, so it is not written, and a missing tag
            /// reads back as false.
            /// </summary>
            [ProtoMember(1)] public bool crossArena { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBChatEnterChatMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatEnterChatMessage> { }
    public sealed class PBChatEnterChatMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatEnterChatMessage.PBRequest> { }
    public sealed class PBChatEnterChatMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatEnterChatMessage.PBResponse> { }
}
