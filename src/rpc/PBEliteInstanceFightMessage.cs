/*
 * Protobuf-net contract whose envelope holds the common and specific request and response as
 * fields 1 to 4. It has nested request and response classes and one sealed serializer class per
 * type. The response reuses the reward and battle summary views that the crusade and city fight
 * replies also return.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    /// <summary>
    /// The elite instance's fight report (action ACT_ELITE_CONFIRM): the instance, the fight's
    /// playback, its result and the heroes' layout; the reply carries the summary, the rewards and
    /// the heroes' level-ups.
    /// </summary>
    [ProtoContract]
    public class PBEliteInstanceFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Sent as 64-bit values in a flat list; an empty layout writes no field.
            /// </summary>
            [ProtoMember(1)] public List<long> heroLayoutData { get; set; } = new List<long>();
            [ProtoMember(2)] public int instanceId { get; set; }
            [ProtoMember(3)] public LBE.Data.PlaybackData playback { get; set; }
            /// <summary>
            /// Typed with a PBResultType declared outside this class, unlike the crusade and city
            /// fight messages, which nest their own enum; its numeric values decide the wire
            /// encoding.
            /// </summary>
            [ProtoMember(4)] public PBResultType resultType { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<long> heroLevelUp { get; set; } = new List<long>();
            [ProtoMember(2)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(3)] public view.PBBattleSummaryMessage summary { get; set; }
        }
    }

    public sealed class PBEliteInstanceFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEliteInstanceFightMessage> { }
    public sealed class PBEliteInstanceFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEliteInstanceFightMessage.PBRequest> { }
    public sealed class PBEliteInstanceFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEliteInstanceFightMessage.PBResponse> { }
}
