/*
 * Protobuf-net contract for fetching one stored chat item by id. The request body carries a long
 * id, the same type as PBChatViewMessage.PBMessage.id, and the response body returns raw bytes.
 * The envelope and the sealed serializer subclasses follow the common four-slot chat layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatMessageDownloadMessage
    {
        [ProtoMember(1)] public PBChatCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBChatCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// 0 is the default and is not written, so a request for id 0 looks on the wire exactly
            /// like a request with no id.
            /// </summary>
            [ProtoMember(1)] public long id { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>The voice message's content, as its sender recorded and encoded it.</summary>
            [ProtoMember(1)] public byte[] voice { get; set; }
        }
    }

    public sealed class PBChatMessageDownloadMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatMessageDownloadMessage> { }
    public sealed class PBChatMessageDownloadMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatMessageDownloadMessage.PBRequest> { }
    public sealed class PBChatMessageDownloadMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatMessageDownloadMessage.PBResponse> { }
}
