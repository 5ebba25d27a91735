/*
 * Wire contract for cancelling a building. Both the request and response bodies are empty, so the
 * call carries data only in the shared headers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCancelBuildingMessage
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
        }
    }

    /// <summary>
    /// Serializer classes for the envelope and both bodies. They declare nothing and inherit all
    /// behaviour from the generic base.
    /// </summary>
    public sealed class PBCancelBuildingMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCancelBuildingMessage> { }
    public sealed class PBCancelBuildingMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCancelBuildingMessage.PBRequest> { }
    public sealed class PBCancelBuildingMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCancelBuildingMessage.PBResponse> { }
}
