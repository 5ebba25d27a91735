using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBArenaPVPFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public view.PBViewLayout layout { get; set; }
            [ProtoMember(2)] public long mailId { get; set; }
            [ProtoMember(3)] public long oppId { get; set; }
            /// <summary>
            /// The flag is omitted when false, and a reader that receives nothing gets false.
            /// </summary>
            [ProtoMember(4)] public bool sweep { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// This is a list of ints whose items are not interpreted anywhere here.
            /// </summary>
            [ProtoMember(1)] public List<int> heroData { get; set; } = new List<int>();
            [ProtoMember(2)] public string oppName { get; set; }
            [ProtoMember(3)] public List<view.PBViewPVPOpponent> opps { get; set; } = new List<view.PBViewPVPOpponent>();
            /// <summary>
            /// playback and summary are nested messages, and each stays null when the reply does
            /// not include it.
            /// </summary>
            [ProtoMember(4)] public LBE.Data.PlaybackData playback { get; set; }
            [ProtoMember(5)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(6)] public view.PBBattleSummaryMessage summary { get; set; }
        }
    }

    public sealed class PBArenaPVPFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaPVPFightMessage> { }
    public sealed class PBArenaPVPFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaPVPFightMessage.PBRequest> { }
    public sealed class PBArenaPVPFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaPVPFightMessage.PBResponse> { }
}
