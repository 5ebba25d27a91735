/*
 * Envelope for a payment order. The request sends a channel string and a gid number, and the
 * response returns an order id string.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCreatePaymentOrderMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Separate from the channel in the common request, which travels in the same envelope
            /// at field 1.
            /// </summary>
            [ProtoMember(1)] public string channel { get; set; }
            [ProtoMember(2)] public int gid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Null if the response carries no field 1.
            /// </summary>
            [ProtoMember(1)] public string orderId { get; set; }
        }
    }

    public sealed class PBCreatePaymentOrderMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCreatePaymentOrderMessage> { }
    public sealed class PBCreatePaymentOrderMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCreatePaymentOrderMessage.PBRequest> { }
    public sealed class PBCreatePaymentOrderMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCreatePaymentOrderMessage.PBResponse> { }
}
