using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceLogFetchMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// An empty message still encodes as a present, zero-length field when the property holds
        /// an instance, so the envelope can tell a sent body from a null one.
        /// </summary>
        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceLogFetchMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceLogFetchMessage> { }
    public sealed class PBAllianceLogFetchMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceLogFetchMessage.PBRequest> { }
    public sealed class PBAllianceLogFetchMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceLogFetchMessage.PBResponse> { }
}
