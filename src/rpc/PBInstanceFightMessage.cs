/*
 * Carries a battle submission for an instance level over protobuf-net. The request reports the
 * level, battle id, hero layout, playback records, star count and a result type. The response
 * returns several reward lists, hero level-ups, a score, stars, a battle summary, and the next
 * level's id, playbacks and special-battle flag. A sealed serializer subclass covers the envelope
 * and each nested body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBInstanceFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int battleId { get; set; }
            /// <summary>
            /// The hero layout is a flat list of 64-bit values; how entries map to slots is not
            /// encoded in this type.
            /// </summary>
            [ProtoMember(2)] public List<long> heroLayoutData { get; set; } = new List<long>();
            [ProtoMember(3)] public int levelId { get; set; }
            /// <summary>
            /// Entries are LBE.Data.PlaybackData objects, so that type must itself be serializable
            /// by protobuf-net.
            /// </summary>
            [ProtoMember(4)] public List<LBE.Data.PlaybackData> playbacks { get; set; } = new List<LBE.Data.PlaybackData>();
            [ProtoMember(5)] public int star { get; set; }
            [ProtoMember(6)] public PBResultType type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<long> heroLevelUp { get; set; } = new List<long>();
            [ProtoMember(2)] public List<view.PBViewReward> instanceRewards { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(3)] public int nextLevelId { get; set; }
            [ProtoMember(4)] public List<LBE.Data.PlaybackData> nextLevelPlaybacks { get; set; } = new List<LBE.Data.PlaybackData>();
            [ProtoMember(5)] public bool nextLevelSpecialBattle { get; set; }
            /// <summary>
            /// One of three separate reward lists: reward, instanceRewards (tag 2) and
            /// specialReward (tag 8). Each starts empty.
            /// </summary>
            [ProtoMember(6)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(7)] public int score { get; set; }
            [ProtoMember(8)] public List<view.PBViewReward> specialReward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(9)] public int star { get; set; }
            [ProtoMember(10)] public view.PBBattleSummaryMessage summary { get; set; }
        }
    }

    public sealed class PBInstanceFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstanceFightMessage> { }
    public sealed class PBInstanceFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstanceFightMessage.PBRequest> { }
    public sealed class PBInstanceFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstanceFightMessage.PBResponse> { }
}
