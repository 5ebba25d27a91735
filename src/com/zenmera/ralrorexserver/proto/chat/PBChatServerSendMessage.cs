/*
 * Protobuf-net contract with only a shared request header at tag 1 and an empty request body at
 * tag 2. Unlike the other chat envelopes it has no response slots, and its two sealed subclasses
 * close ProtoMessageSerializer over the envelope and the body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatServerSendMessage
    {
        [ProtoMember(1)] public PBChatCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBChatServerSendMessage.PBRequest request { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }
    }

    public sealed class PBChatServerSendMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatServerSendMessage> { }
    public sealed class PBChatServerSendMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatServerSendMessage.PBRequest> { }
}
