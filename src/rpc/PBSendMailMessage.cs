/*
 * Sends mail, matching the alliance mail contract field for field, with content, receiver id and
 * title in the request and no response fields. It sits inside the shared four-tag envelope with
 * empty serializer subclasses.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBSendMailMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public string content { get; set; }
            /// <summary>
            /// A long varint under tag 2, and a receiver id of 0 is the default and is not written.
            /// </summary>
            [ProtoMember(2)] public long receiverId { get; set; }
            [ProtoMember(3)] public string title { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBSendMailMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSendMailMessage> { }
    public sealed class PBSendMailMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSendMailMessage.PBRequest> { }
    public sealed class PBSendMailMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSendMailMessage.PBResponse> { }
}
