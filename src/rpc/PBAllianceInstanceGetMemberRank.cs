/*
 * Protobuf envelope for an instance member rank. The request names an instance by int, and the
 * reply returns a list of member rank views.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceInstanceGetMemberRank
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Decodes as 0 when unset; this type does no range check.
            /// </summary>
            [ProtoMember(1)] public int instanceId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Empty by default and never null after construction. Elements arrive in the order the
            /// sender wrote them, and nothing here re-sorts them.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewAllianceInstanceMemberRank> memberRank { get; set; } = new List<view.PBViewAllianceInstanceMemberRank>();
        }
    }

    public sealed class PBAllianceInstanceGetMemberRankSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetMemberRank> { }
    public sealed class PBAllianceInstanceGetMemberRankPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetMemberRank.PBRequest> { }
    public sealed class PBAllianceInstanceGetMemberRankPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetMemberRank.PBResponse> { }
}
