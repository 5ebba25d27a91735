/*
 * Protobuf envelope for fetching alliance detail. The request body is empty, so the call sends
 * only the common header, and the reply body returns one view object.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceFetchDetailMessage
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
            /// <summary>
            /// A nested view message. It stays null when the reply omits it, so callers check it
            /// before reading its fields.
            /// </summary>
            [ProtoMember(1)] public view.PBViewAlliance allianceData { get; set; }
        }
    }

    public sealed class PBAllianceFetchDetailMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceFetchDetailMessage> { }
    public sealed class PBAllianceFetchDetailMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceFetchDetailMessage.PBRequest> { }
    public sealed class PBAllianceFetchDetailMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceFetchDetailMessage.PBResponse> { }
}
