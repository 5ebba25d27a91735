/*
 * Defines the chat request header; an id of 0 is left out when written.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatCommonRequest
    {
        [ProtoMember(1)] public int id { get; set; }
    }

    public sealed class PBChatCommonRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatCommonRequest> { }
}
