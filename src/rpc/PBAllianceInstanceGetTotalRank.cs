/*
 * Protobuf envelope for the total instance rank. The request names a level by int, and the reply
 * pairs one alliance rank entry with a list of per-person rank entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceInstanceGetTotalRank
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Reads as 0 when unset.
            /// </summary>
            [ProtoMember(1)] public int levelId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// A single nested message that stays null if the reply omits it, unlike the list
            /// below, which starts empty.
            /// </summary>
            [ProtoMember(1)] public view.PBViewAllianceInstanceRank alliance { get; set; }
            /// <summary>
            /// Elements keep their wire order.
            /// </summary>
            [ProtoMember(2)] public List<view.PBViewAllianceInstancePersonRank> rank { get; set; } = new List<view.PBViewAllianceInstancePersonRank>();
        }
    }

    public sealed class PBAllianceInstanceGetTotalRankSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetTotalRank> { }
    public sealed class PBAllianceInstanceGetTotalRankPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetTotalRank.PBRequest> { }
    public sealed class PBAllianceInstanceGetTotalRankPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetTotalRank.PBResponse> { }
}
