using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceWarMemberList
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public long countDownTime { get; set; }
            [ProtoMember(2)] public int opponentAllianceIcon { get; set; }
            [ProtoMember(3)] public string opponentAllianceName { get; set; }
            /// <summary>
            /// The property name is used exactly as spelled. Its tag, 4, is what identifies it on
            /// the wire.
            /// </summary>
            [ProtoMember(4)] public long opponentAlllianceRank { get; set; }
            /// <summary>
            /// The list is pre-initialised to empty, so a reply with no selected players gives an
            /// empty list, not null.
            /// </summary>
            [ProtoMember(5)] public List<long> selectPlayer { get; set; } = new List<long>();
        }
    }

    public sealed class PBAllianceWarMemberListSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarMemberList> { }
    public sealed class PBAllianceWarMemberListPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarMemberList.PBRequest> { }
    public sealed class PBAllianceWarMemberListPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarMemberList.PBResponse> { }
}
