/*
 * Protobuf envelope for an alliance instance fight. The request carries a hero layout, an instance
 * id, a playback record and a result enum. The reply returns progress before and after, two reward
 * lists, gold, a rank and a battle summary. The nested enum types the result field and gets its
 * own sealed serializer.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceInstanceFight
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A list of 64-bit values, empty rather than null by default, with order preserved as
            /// sent.
            /// </summary>
            [ProtoMember(1)] public List<long> heroLayoutData { get; set; } = new List<long>();
            [ProtoMember(2)] public int instanceId { get; set; }
            [ProtoMember(3)] public LBE.Data.PlaybackData playback { get; set; }
            /// <summary>
            /// When absent on the wire, this holds the enum's zero value, ATTACKER_WIN.
            /// </summary>
            [ProtoMember(4)] public PBAllianceInstanceFight.PBResultType type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public int afterProgress { get; set; }
            [ProtoMember(2)] public List<view.PBViewReward> allianceReward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(3)] public int beforeProgress { get; set; }
            [ProtoMember(4)] public int dpsGold { get; set; }
            [ProtoMember(5)] public int powerRank { get; set; }
            [ProtoMember(6)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(7)] public view.PBBattleSummaryMessage summary { get; set; }
        }

        /// <summary>
        /// Members have no explicit values, so ATTACKER_WIN is 0, LOSE is 1 and WIN is 2. These
        /// numbers are what get encoded, so reordering the members changes the meaning of already
        /// encoded data.
        /// </summary>
        public enum PBResultType
        {
            ATTACKER_WIN,
            LOSE,
            WIN,
        }
    }

    public sealed class PBAllianceInstanceFightSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceFight> { }
    public sealed class PBAllianceInstanceFightPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceFight.PBRequest> { }
    public sealed class PBAllianceInstanceFightPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceFight.PBResponse> { }
    public sealed class PBAllianceInstanceFightPBResultTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceFight.PBResultType> { }
}
