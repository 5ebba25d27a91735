/*
 * Protobuf-net contract for reporting a crusade fight. The request carries an id, friend and hero
 * choices, the hero layout, the playback and a result. The response returns a bonus, revived
 * heroes, rewards and a battle summary, and a nested enum gives the result its wire values. Fields
 * 1 to 4 of the envelope hold the common and specific request and response.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrusadeFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public List<int> friendHeros { get; set; } = new List<int>();
            [ProtoMember(2)] public List<long> friends { get; set; } = new List<long>();
            [ProtoMember(3)] public List<long> heroLayoutData { get; set; } = new List<long>();
            [ProtoMember(4)] public int id { get; set; }
            [ProtoMember(5)] public LBE.Data.PlaybackData playback { get; set; }
            /// <summary>
            /// Serialized as the enum's int value, so ATTACKER_WIN (0) is the default and is not
            /// written; a missing field reads back as ATTACKER_WIN.
            /// </summary>
            [ProtoMember(6)] public PBCrusadeFightMessage.PBResultType type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public int bonus { get; set; }
            [ProtoMember(2)] public List<int> reviveHeros { get; set; } = new List<int>();
            [ProtoMember(3)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(4)] public view.PBBattleSummaryMessage summary { get; set; }
        }

        /// <summary>
        /// Has no explicit values, so ATTACKER_WIN, LOSE and WIN are 0, 1 and 2 by declaration
        /// order; inserting or reordering members changes the numbers on the wire.
        /// </summary>
        public enum PBResultType
        {
            ATTACKER_WIN,
            LOSE,
            WIN,
        }
    }

    public sealed class PBCrusadeFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeFightMessage> { }
    public sealed class PBCrusadeFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeFightMessage.PBRequest> { }
    public sealed class PBCrusadeFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeFightMessage.PBResponse> { }
    public sealed class PBCrusadeFightMessagePBResultTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeFightMessage.PBResultType> { }
}
