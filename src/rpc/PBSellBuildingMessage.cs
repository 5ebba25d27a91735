/*
 * Describes selling a building. The request names the building by a long key, the response carries
 * nothing, and the envelope and serializer subclasses follow the shared four-tag layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBSellBuildingMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Written as a varint under tag 1, and because zero is the default, a key of 0 is
            /// omitted from the wire.
            /// </summary>
            [ProtoMember(1)] public long key { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBSellBuildingMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSellBuildingMessage> { }
    public sealed class PBSellBuildingMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSellBuildingMessage.PBRequest> { }
    public sealed class PBSellBuildingMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSellBuildingMessage.PBResponse> { }
}
