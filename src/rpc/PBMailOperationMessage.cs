/*
 * Describes a batch mail call. The request pairs a list of mail ids with one Operation value, and
 * the response returns a list of mail transfer views. The envelope uses the shared four tags. A
 * separate serializer type is also declared for the Operation enum, beside the envelope and body
 * serializers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBMailOperationMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// The members have no explicit values, so ACCEPT is 0, DELETE is 1, and so on up to
        /// UNFAVORITE at 6. These numbers are what goes on the wire, so inserting or reordering
        /// members changes what each sent value means.
        /// </summary>
        public enum Operation
        {
            ACCEPT,
            DELETE,
            DOWNLOAD,
            FAVORITE,
            GET_PROPERTY,
            IS_READ,
            UNFAVORITE,
        }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// One request carries all the ids together with a single operation type. An empty list
            /// writes nothing and decodes as empty.
            /// </summary>
            [ProtoMember(1)] public List<long> ids { get; set; } = new List<long>();
            /// <summary>
            /// Holds 0, which is ACCEPT, when never set, so an unset request reads as ACCEPT.
            /// </summary>
            [ProtoMember(2)] public PBMailOperationMessage.Operation type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<view.PBViewMailTransferContent> mail { get; set; } = new List<view.PBViewMailTransferContent>();
        }
    }

    public sealed class PBMailOperationMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMailOperationMessage> { }
    public sealed class PBMailOperationMessageOperationSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMailOperationMessage.Operation> { }
    public sealed class PBMailOperationMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMailOperationMessage.PBRequest> { }
    public sealed class PBMailOperationMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMailOperationMessage.PBResponse> { }
}
