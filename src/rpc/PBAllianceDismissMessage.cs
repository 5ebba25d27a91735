/*
 * Protobuf envelope for the alliance dismiss call. Its request body holds one 64-bit value at tag
 * 1, and its reply body has no members.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceDismissMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Named targetKey, while similar calls use targetId. Only the tag number travels on
            /// the wire, so the name can differ freely.
            /// </summary>
            [ProtoMember(1)] public long targetKey { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceDismissMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceDismissMessage> { }
    public sealed class PBAllianceDismissMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceDismissMessage.PBRequest> { }
    public sealed class PBAllianceDismissMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceDismissMessage.PBResponse> { }
}
