/*
 * Describes a raid instance fight call. The request sends the difficulty, type, hero layout ids, a
 * playback record and a PBResultType. The response returns the ids listed under heroLevelUp, the
 * rewards and a battle summary. The enum is declared after the bodies that use it, and that order
 * has no effect in C#. The serializer types cover the envelope, both bodies and the enum.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBRaidInstanceFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int difficulty { get; set; }
            /// <summary>
            /// Hero layout ids are kept in list order on the wire. An empty list writes nothing.
            /// </summary>
            [ProtoMember(2)] public List<long> heroLayoutData { get; set; } = new List<long>();
            /// <summary>
            /// A nested playback message. If it is null, tag 3 is not written and the receiver gets
            /// null.
            /// </summary>
            [ProtoMember(3)] public LBE.Data.PlaybackData playback { get; set; }
            /// <summary>
            /// Holds 0, which is ATTACKER_WIN, when never set, so an unset result reads as
            /// ATTACKER_WIN.
            /// </summary>
            [ProtoMember(4)] public PBRaidInstanceFightMessage.PBResultType resultType { get; set; }
            [ProtoMember(5)] public int type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<long> heroLevelUp { get; set; } = new List<long>();
            [ProtoMember(2)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(3)] public view.PBBattleSummaryMessage summary { get; set; }
        }

        /// <summary>
        /// The implicit values are ATTACKER_WIN 0, LOSE 1 and WIN 2. Reordering the members would
        /// change how every sent result is read.
        /// </summary>
        public enum PBResultType
        {
            ATTACKER_WIN,
            LOSE,
            WIN,
        }
    }

    public sealed class PBRaidInstanceFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRaidInstanceFightMessage> { }
    public sealed class PBRaidInstanceFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRaidInstanceFightMessage.PBRequest> { }
    public sealed class PBRaidInstanceFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRaidInstanceFightMessage.PBResponse> { }
    public sealed class PBRaidInstanceFightMessagePBResultTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRaidInstanceFightMessage.PBResultType> { }
}
