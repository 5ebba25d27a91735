using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceWarFight
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// This is a nested message, so a null layout is simply not written, and the receiver
            /// sees null.
            /// </summary>
            [ProtoMember(1)] public view.PBViewLayout layout { get; set; }
            [ProtoMember(2)] public long opponentId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public int opponentIcon { get; set; }
            [ProtoMember(2)] public int opponentLevel { get; set; }
            [ProtoMember(3)] public string opponentName { get; set; }
            [ProtoMember(4)] public LBE.Data.PlaybackData playback { get; set; }
            /// <summary>
            /// The list is pre-initialised to empty, so a reply with no rewards still yields an
            /// empty list instead of null.
            /// </summary>
            [ProtoMember(5)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(6)] public view.PBBattleSummaryMessage summary { get; set; }
        }
    }

    public sealed class PBAllianceWarFightSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarFight> { }
    public sealed class PBAllianceWarFightPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarFight.PBRequest> { }
    public sealed class PBAllianceWarFightPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarFight.PBResponse> { }
}
