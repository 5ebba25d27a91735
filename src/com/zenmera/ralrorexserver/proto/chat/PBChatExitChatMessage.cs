/*
 * Protobuf-net contract for a chat call whose request and response bodies have no fields, so only
 * the shared headers in tags 1 and 3 carry data. The sealed subclasses close
 * ProtoMessageSerializer over the envelope and each body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatExitChatMessage
    {
        [ProtoMember(1)] public PBChatCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBChatCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// An empty body still marks presence: a non-null instance is written as tag 2 with zero
        /// length and read back as a new object, while null omits the tag and reads back as null.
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

    public sealed class PBChatExitChatMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatExitChatMessage> { }
    public sealed class PBChatExitChatMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatExitChatMessage.PBRequest> { }
    public sealed class PBChatExitChatMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatExitChatMessage.PBResponse> { }
}
