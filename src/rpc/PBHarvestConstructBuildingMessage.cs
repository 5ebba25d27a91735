/*
 * Wraps a protobuf-net call that takes one 64-bit building key and returns an empty response body.
 * The shared common response at tag 3 is therefore the only response data. Sealed serializer
 * subclasses cover the envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBHarvestConstructBuildingMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long key { get; set; }
        }

        /// <summary>
        /// Has no members: a non-null instance encodes as tag 4 with zero length, while a null one
        /// omits tag 4.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBHarvestConstructBuildingMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHarvestConstructBuildingMessage> { }
    public sealed class PBHarvestConstructBuildingMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHarvestConstructBuildingMessage.PBRequest> { }
    public sealed class PBHarvestConstructBuildingMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHarvestConstructBuildingMessage.PBResponse> { }
}
