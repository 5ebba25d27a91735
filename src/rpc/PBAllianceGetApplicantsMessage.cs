/*
 * Protobuf envelope for getting alliance applicants. Both the request and reply bodies are empty,
 * so the only populated fields this message can carry are in the common headers at tags 1 and 3.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceGetApplicantsMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        /// <summary>
        /// Empty, so an encoded body is zero bytes, but the response slot still distinguishes
        /// present from null.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceGetApplicantsMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetApplicantsMessage> { }
    public sealed class PBAllianceGetApplicantsMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetApplicantsMessage.PBRequest> { }
    public sealed class PBAllianceGetApplicantsMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetApplicantsMessage.PBResponse> { }
}
