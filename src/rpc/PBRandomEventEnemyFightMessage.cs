/*
 * Describes a random event enemy fight call. The request sends a bool win flag and a playback
 * record. The response returns the opponent's icon and name, a reward list and a battle summary.
 * The envelope uses the shared four tags, and the serializer types bind the generic serializer to
 * each type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBRandomEventEnemyFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// false is not written, so an omitted flag and an explicit false decode the same.
            /// </summary>
            [ProtoMember(1)] public bool isLeftWin { get; set; }
            [ProtoMember(2)] public LBE.Data.PlaybackData playback { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public int oppIcon { get; set; }
            [ProtoMember(2)] public string oppName { get; set; }
            [ProtoMember(3)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            /// <summary>
            /// A nested summary message. It is null after decoding when the sender left it unset.
            /// </summary>
            [ProtoMember(4)] public view.PBBattleSummaryMessage summary { get; set; }
        }
    }

    public sealed class PBRandomEventEnemyFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRandomEventEnemyFightMessage> { }
    public sealed class PBRandomEventEnemyFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRandomEventEnemyFightMessage.PBRequest> { }
    public sealed class PBRandomEventEnemyFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRandomEventEnemyFightMessage.PBResponse> { }
}
