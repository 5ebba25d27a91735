/*
 * Protobuf envelope for changing an alliance icon. It pairs the shared headers with a body that
 * holds one 32-bit integer and exposes a sealed serializer for each contract.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceChangeIconMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// An int rather than a string. Its range is not checked here, and an absent field
            /// decodes as 0.
            /// </summary>
            [ProtoMember(1)] public int icon { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceChangeIconMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceChangeIconMessage> { }
    public sealed class PBAllianceChangeIconMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceChangeIconMessage.PBRequest> { }
    public sealed class PBAllianceChangeIconMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceChangeIconMessage.PBResponse> { }
}
