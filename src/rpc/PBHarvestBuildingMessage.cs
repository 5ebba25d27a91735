/*
 * Wraps a harvest call for protobuf-net. The request names a building by a 64-bit key, and the
 * response returns the rewards as a list of reward views. Sealed serializer subclasses cover the
 * envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBHarvestBuildingMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// The only identifier sent; it reads 0 if never set.
            /// </summary>
            [ProtoMember(1)] public long key { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Empty, not null, on a freshly constructed response.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewReward> rewards { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBHarvestBuildingMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHarvestBuildingMessage> { }
    public sealed class PBHarvestBuildingMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHarvestBuildingMessage.PBRequest> { }
    public sealed class PBHarvestBuildingMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHarvestBuildingMessage.PBResponse> { }
}
