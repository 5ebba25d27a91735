/*
 * Protobuf envelope for the alliance get-mails call. The request and reply bodies declare no
 * members, so the message shape rests on the common headers and the four slot tags.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceGetMailsMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// An empty body still records that a request part was sent, since a present but empty slot
        /// decodes to an instance, not null.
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

    public sealed class PBAllianceGetMailsMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetMailsMessage> { }
    public sealed class PBAllianceGetMailsMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetMailsMessage.PBRequest> { }
    public sealed class PBAllianceGetMailsMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetMailsMessage.PBResponse> { }
}
