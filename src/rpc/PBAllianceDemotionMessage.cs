/*
 * Protobuf envelope for the alliance demotion call, with a single 64-bit target in the request
 * body and no reply fields. The trailing sealed classes tie the shared serializer base to each
 * type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceDemotionMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Encoded as a varint, so larger values take more bytes, and negative values take ten.
            /// </summary>
            [ProtoMember(1)] public long targetId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceDemotionMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceDemotionMessage> { }
    public sealed class PBAllianceDemotionMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceDemotionMessage.PBRequest> { }
    public sealed class PBAllianceDemotionMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceDemotionMessage.PBResponse> { }
}
