/*
 * Uses the same four-slot chat envelope, with both bodies empty. Any data travels in the shared
 * request and response headers at tags 1 and 3, and there is one sealed serializer subclass per
 * contract type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatIncrementMsgNumMessage
    {
        [ProtoMember(1)] public PBChatCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBChatCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// A field added here needs a tag number of its own. Readers built against the current
        /// empty body skip unknown tags, so older and newer copies can still exchange messages.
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

    public sealed class PBChatIncrementMsgNumMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatIncrementMsgNumMessage> { }
    public sealed class PBChatIncrementMsgNumMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatIncrementMsgNumMessage.PBRequest> { }
    public sealed class PBChatIncrementMsgNumMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatIncrementMsgNumMessage.PBResponse> { }
}
