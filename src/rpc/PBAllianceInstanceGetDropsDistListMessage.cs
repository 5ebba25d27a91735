/*
 * Protobuf envelope for the drops distribution list. It has an empty request body and a reply
 * holding a list of distribution views.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceInstanceGetDropsDistListMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        /// <summary>
        /// Holds the body's only field. A null response slot means the body was not sent at all.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Pre-initialised to an empty list. Decoding appends each element in wire order, so an
            /// empty distribution arrives as an empty list and not null.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewAllianceInstanceDropDistr> dropList { get; set; } = new List<view.PBViewAllianceInstanceDropDistr>();
        }
    }

    public sealed class PBAllianceInstanceGetDropsDistListMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetDropsDistListMessage> { }
    public sealed class PBAllianceInstanceGetDropsDistListMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetDropsDistListMessage.PBRequest> { }
    public sealed class PBAllianceInstanceGetDropsDistListMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetDropsDistListMessage.PBResponse> { }
}
