/*
 * Envelope for claiming an abyss reward: the request names an instanceId and an int type, and the
 * response returns a list of view rewards. Its four top-level parts sit under tags 1 to 4, and
 * each type has its own sealed serializer.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAbyssInstanceGetRewardMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int instanceId { get; set; }
            /// <summary>
            /// type is a plain int, so an absent value and 0 read the same.
            /// </summary>
            [ProtoMember(2)] public int type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Starts empty, so a reply with no rewards reads as an empty list rather than null.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBAbyssInstanceGetRewardMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceGetRewardMessage> { }
    public sealed class PBAbyssInstanceGetRewardMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceGetRewardMessage.PBRequest> { }
    public sealed class PBAbyssInstanceGetRewardMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceGetRewardMessage.PBResponse> { }
}
