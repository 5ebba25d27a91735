/*
 * Protobuf-net contract for the chat login call. The request body sends a token string, and the
 * response body returns a nested PBLoginConf with two integer settings. The envelope keeps the
 * shared header and body layout at tags 1 to 4, and a sealed serializer subclass is declared for
 * every contract type, including the nested conf.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatLoginMessage
    {
        [ProtoMember(1)] public PBChatCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBChatCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBLoginConf
        {
            /// <summary>
            /// Both durations are plain ints with no unit fixed by the contract. A value of 0 is
            /// omitted on the wire, so it cannot be told apart from an absent value.
            /// </summary>
            [ProtoMember(1)] public int allianceSendDuration { get; set; }
            [ProtoMember(2)] public int sendDuration { get; set; }
        }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A null token is left off the wire and reads back as null.
            /// </summary>
            [ProtoMember(1)] public string token { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// conf stays null unless the sender sets it, so readers must check it before using its
            /// durations.
            /// </summary>
            [ProtoMember(1)] public PBChatLoginMessage.PBLoginConf conf { get; set; }
        }
    }

    public sealed class PBChatLoginMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatLoginMessage> { }
    public sealed class PBChatLoginMessagePBLoginConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatLoginMessage.PBLoginConf> { }
    public sealed class PBChatLoginMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatLoginMessage.PBRequest> { }
    public sealed class PBChatLoginMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatLoginMessage.PBResponse> { }
}
