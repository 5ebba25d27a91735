/*
 * Describes a call that submits a payment receipt. Its request carries three strings: currency,
 * receipt and source. Its response body has no fields. The envelope follows the shared four-tag
 * layout. The serializer types bind the generic serializer to the envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBPay3PartyReceiptMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Each string is written length-prefixed as UTF-8. A null string is skipped, so the
            /// receiver sees null for any unset member.
            /// </summary>
            [ProtoMember(1)] public string currency { get; set; }
            [ProtoMember(2)] public string receipt { get; set; }
            [ProtoMember(3)] public string source { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBPay3PartyReceiptMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBPay3PartyReceiptMessage> { }
    public sealed class PBPay3PartyReceiptMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBPay3PartyReceiptMessage.PBRequest> { }
    public sealed class PBPay3PartyReceiptMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBPay3PartyReceiptMessage.PBResponse> { }
}
