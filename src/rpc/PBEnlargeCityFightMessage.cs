/*
 * Protobuf-net contract for reporting a city enlarge fight. The request carries the city level,
 * enlarge progress, hero layout, playback and a result from the nested enum. The response returns
 * hero level-ups, rewards and a battle summary. Four sealed classes bind the serializer base, one
 * of them to the enum.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEnlargeCityFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int cityLevel { get; set; }
            [ProtoMember(2)] public int enlargeProgress { get; set; }
            [ProtoMember(3)] public List<long> heroLayoutData { get; set; } = new List<long>();
            [ProtoMember(4)] public LBE.Data.PlaybackData playback { get; set; }
            /// <summary>
            /// ATTACKER_WIN is 0, so it is never written, and it is what a reader sees when the
            /// field is missing.
            /// </summary>
            [ProtoMember(5)] public PBEnlargeCityFightMessage.PBResultType type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<long> heroLevelUp { get; set; } = new List<long>();
            [ProtoMember(2)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(3)] public view.PBBattleSummaryMessage summary { get; set; }
        }

        /// <summary>
        /// Same members in the same order as the crusade fight enum, so the int values match, but
        /// the two are distinct C# types.
        /// </summary>
        public enum PBResultType
        {
            ATTACKER_WIN,
            LOSE,
            WIN,
        }
    }

    public sealed class PBEnlargeCityFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeCityFightMessage> { }
    public sealed class PBEnlargeCityFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeCityFightMessage.PBRequest> { }
    public sealed class PBEnlargeCityFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeCityFightMessage.PBResponse> { }
    public sealed class PBEnlargeCityFightMessagePBResultTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeCityFightMessage.PBResultType> { }
}
