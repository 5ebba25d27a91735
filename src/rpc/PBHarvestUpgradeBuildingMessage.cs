/*
 * Describes an upgrade-harvest call for protobuf-net with the same shape as the construct variant.
 * The request holds one 64-bit key, the response body has no members, and sealed serializer
 * subclasses are declared for each type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBHarvestUpgradeBuildingMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Written as field 1 of the request body; it reads 0 until assigned.
            /// </summary>
            [ProtoMember(1)] public long key { get; set; }
        }

        /// <summary>
        /// Empty body, so any response data sits in commonResponse.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBHarvestUpgradeBuildingMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHarvestUpgradeBuildingMessage> { }
    public sealed class PBHarvestUpgradeBuildingMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHarvestUpgradeBuildingMessage.PBRequest> { }
    public sealed class PBHarvestUpgradeBuildingMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHarvestUpgradeBuildingMessage.PBResponse> { }
}
