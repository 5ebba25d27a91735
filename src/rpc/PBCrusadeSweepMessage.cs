/*
 * Protobuf-net contract for a crusade sweep. The request is empty, and the response returns a
 * special reward list plus a list of StageReward entries, each wrapping its own reward list.
 * Fields 1 to 4 of the envelope hold the common and specific request and response, and four sealed
 * classes bind the serializer base.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrusadeSweepMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<view.PBViewReward> specialReward { get; set; } = new List<view.PBViewReward>();
            /// <summary>
            /// Uses a list of wrappers because protobuf has no list of lists; each StageReward
            /// holds one inner reward list.
            /// </summary>
            [ProtoMember(2)] public List<PBCrusadeSweepMessage.StageReward> stageRewards { get; set; } = new List<PBCrusadeSweepMessage.StageReward>();
        }

        [ProtoContract]
        public class StageReward
        {
            [ProtoMember(1)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBCrusadeSweepMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeSweepMessage> { }
    public sealed class PBCrusadeSweepMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeSweepMessage.PBRequest> { }
    public sealed class PBCrusadeSweepMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeSweepMessage.PBResponse> { }
    public sealed class PBCrusadeSweepMessageStageRewardSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeSweepMessage.StageReward> { }
}
