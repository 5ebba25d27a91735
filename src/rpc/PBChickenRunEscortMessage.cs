/*
 * Envelope for a call with an empty request. Its response describes the current state: invited
 * friend ids, an open-time flag, the remaining attack count, the total defence count, a status
 * code, and a prepare view and a running view. The nested enum is declared here, but status is
 * typed as a plain int rather than as the enum.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunEscortMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        public enum ChickenRunStatus
        {
            /// <summary>
            /// As the sole member it has the value 0. A status of 0 is also the int default, which
            /// is left off the wire.
            /// </summary>
            OPEN,
        }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<long> invitedFriends { get; set; } = new List<long>();
            [ProtoMember(2)] public bool openTime { get; set; }
            /// <summary>
            /// Both prepare and running are null after decoding if their fields were not sent, so
            /// check each one before use.
            /// </summary>
            [ProtoMember(3)] public PBChickenPrepareView prepare { get; set; }
            [ProtoMember(4)] public int remainAttackCount { get; set; }
            [ProtoMember(5)] public PBChickenRunningView running { get; set; }
            [ProtoMember(6)] public int status { get; set; }
            [ProtoMember(7)] public int totalDefenceCount { get; set; }
        }
    }

    public sealed class PBChickenRunEscortMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunEscortMessage> { }
    public sealed class PBChickenRunEscortMessageChickenRunStatusSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunEscortMessage.ChickenRunStatus> { }
    public sealed class PBChickenRunEscortMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunEscortMessage.PBRequest> { }
    public sealed class PBChickenRunEscortMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunEscortMessage.PBResponse> { }
}
