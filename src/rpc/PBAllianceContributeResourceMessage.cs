/*
 * Protobuf envelope for contributing resources. The request body names a count and a type as two
 * plain integers, while the reply body is empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceContributeResourceMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Any int is accepted here, including zero and negatives; no range is enforced in this
            /// type.
            /// </summary>
            [ProtoMember(1)] public int count { get; set; }
            /// <summary>
            /// A bare int, not an enum, so any value round-trips unchanged.
            /// </summary>
            [ProtoMember(2)] public int type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceContributeResourceMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceContributeResourceMessage> { }
    public sealed class PBAllianceContributeResourceMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceContributeResourceMessage.PBRequest> { }
    public sealed class PBAllianceContributeResourceMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceContributeResourceMessage.PBResponse> { }
}
