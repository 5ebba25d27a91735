/*
 * Envelope for the alliance allow-request call, serialized by protobuf-net. The common header and
 * a body sit at tags 1 and 2 on one side, the common response header and a body at tags 3 and 4 on
 * the other, and one sealed serializer exists per contract.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceAllowRequestMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long targetId { get; set; }
        }

        /// <summary>
        /// Has no members, so an instance encodes to zero bytes.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceAllowRequestMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceAllowRequestMessage> { }
    public sealed class PBAllianceAllowRequestMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceAllowRequestMessage.PBRequest> { }
    public sealed class PBAllianceAllowRequestMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceAllowRequestMessage.PBResponse> { }
}
