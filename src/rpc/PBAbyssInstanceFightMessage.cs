/*
 * Envelope for an abyss fight. The request carries the instance, outcome and mode flags, a hero
 * layout and a playback record. The response returns a star count, a battle summary, normal and
 * extra rewards and one reward list per sweep. PBSweepReward only wraps a reward list, because
 * protobuf cannot nest a repeated field directly in another. Three enums sit beside the messages
 * and, like them, each gets its own serializer class.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAbyssInstanceFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// One member, DEAD, which takes value 0.
        /// </summary>
        public enum AbyssInstanceChampionType
        {
            DEAD,
        }

        /// <summary>
        /// One member, GOLD, which takes value 0.
        /// </summary>
        public enum PBAbyssInstanceRewardState
        {
            GOLD,
        }

        public enum PBAbyssInstanceState
        {
            READY,
        }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A list of longs, kept in the order sent.
            /// </summary>
            [ProtoMember(1)] public List<long> heroLayoutData { get; set; } = new List<long>();
            [ProtoMember(2)] public int instanceId { get; set; }
            [ProtoMember(3)] public bool isLeftWin { get; set; }
            [ProtoMember(4)] public bool isLock { get; set; }
            [ProtoMember(5)] public bool isSweep { get; set; }
            /// <summary>
            /// Playback record; null unless the sender sets it.
            /// </summary>
            [ProtoMember(6)] public LBE.Data.PlaybackData playback { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// isChampion is an int, not a bool, so it can hold more than two states.
            /// </summary>
            [ProtoMember(1)] public int isChampion { get; set; }
            [ProtoMember(2)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
            [ProtoMember(3)] public int star { get; set; }
            [ProtoMember(4)] public view.PBBattleSummaryMessage summary { get; set; }
            [ProtoMember(5)] public List<view.PBViewReward> extraReward { get; set; } = new List<view.PBViewReward>();
            /// <summary>
            /// One PBSweepReward per entry. Like reward and extraReward, it starts empty.
            /// </summary>
            [ProtoMember(6)] public List<PBAbyssInstanceFightMessage.PBSweepReward> sweepReward { get; set; } = new List<PBAbyssInstanceFightMessage.PBSweepReward>();
        }

        /// <summary>
        /// Wrapper holding one reward list for one entry of PBResponse.sweepReward.
        /// </summary>
        [ProtoContract]
        public class PBSweepReward
        {
            [ProtoMember(1)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBAbyssInstanceFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceFightMessage> { }
    public sealed class PBAbyssInstanceFightMessageAbyssInstanceChampionTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceFightMessage.AbyssInstanceChampionType> { }
    public sealed class PBAbyssInstanceFightMessagePBAbyssInstanceRewardStateSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceFightMessage.PBAbyssInstanceRewardState> { }
    public sealed class PBAbyssInstanceFightMessagePBAbyssInstanceStateSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceFightMessage.PBAbyssInstanceState> { }
    public sealed class PBAbyssInstanceFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceFightMessage.PBRequest> { }
    public sealed class PBAbyssInstanceFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceFightMessage.PBResponse> { }
    public sealed class PBAbyssInstanceFightMessagePBSweepRewardSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceFightMessage.PBSweepReward> { }
}
