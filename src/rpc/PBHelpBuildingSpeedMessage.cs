/*
 * Wraps a protobuf-net call that names a building and a target user, both as 64-bit ids, and gets
 * back an empty response body. Sealed serializer subclasses cover the envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBHelpBuildingSpeedMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// The building id and the target user id are independent fields; nothing in this type
            /// checks that the building belongs to that user.
            /// </summary>
            [ProtoMember(1)] public long buildingId { get; set; }
            [ProtoMember(2)] public long targetUserId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBHelpBuildingSpeedMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHelpBuildingSpeedMessage> { }
    public sealed class PBHelpBuildingSpeedMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHelpBuildingSpeedMessage.PBRequest> { }
    public sealed class PBHelpBuildingSpeedMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHelpBuildingSpeedMessage.PBResponse> { }
}
