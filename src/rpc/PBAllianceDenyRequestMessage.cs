/*
 * Protobuf envelope for denying alliance requests in bulk. Unlike the single-target calls, its
 * request body carries a list of 64-bit ids.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceDenyRequestMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Initialised to an empty list, so it is never null after construction. Decoding
            /// appends to this list, and an empty list writes nothing and decodes back as empty.
            /// Duplicates are kept as sent.
            /// </summary>
            [ProtoMember(1)] public List<long> targetId { get; set; } = new List<long>();
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceDenyRequestMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceDenyRequestMessage> { }
    public sealed class PBAllianceDenyRequestMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceDenyRequestMessage.PBRequest> { }
    public sealed class PBAllianceDenyRequestMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceDenyRequestMessage.PBResponse> { }
}
