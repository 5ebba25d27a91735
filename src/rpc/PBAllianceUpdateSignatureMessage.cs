using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceUpdateSignatureMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// If this is left null the field is omitted, and the receiver reads null rather than
            /// an empty string.
            /// </summary>
            [ProtoMember(1)] public string signature { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceUpdateSignatureMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceUpdateSignatureMessage> { }
    public sealed class PBAllianceUpdateSignatureMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceUpdateSignatureMessage.PBRequest> { }
    public sealed class PBAllianceUpdateSignatureMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceUpdateSignatureMessage.PBResponse> { }
}
