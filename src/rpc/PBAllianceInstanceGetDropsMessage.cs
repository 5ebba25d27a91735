/*
 * Protobuf envelope for fetching instance drops. The request body is empty, and the reply carries
 * a list of reward views.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceInstanceGetDropsMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        /// <summary>
        /// The reply body sits at tag 4, separate from the common response header at tag 3, and
        /// either may be null after decoding.
        /// </summary>
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Uses the same reward view type as the fight reply's lists, so a change to that view
            /// affects both calls.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewReward> rewards { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBAllianceInstanceGetDropsMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetDropsMessage> { }
    public sealed class PBAllianceInstanceGetDropsMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetDropsMessage.PBRequest> { }
    public sealed class PBAllianceInstanceGetDropsMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetDropsMessage.PBResponse> { }
}
