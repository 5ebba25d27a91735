/*
 * Defines the chat response header; id 0 and success false are defaults, so neither is written.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatCommonResponse
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public bool success { get; set; }
    }

    public sealed class PBChatCommonResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatCommonResponse> { }
}
