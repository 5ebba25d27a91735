/*
 * Carries one agree-invite call as a protobuf-net envelope. Tags 1 to 4 hold the shared request
 * and response headers beside this call's own request and response bodies. The sealed classes
 * below bind the generic serializer base to each contract type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAgreeInviteMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Absent on the wire, this reads back as 0.
            /// </summary>
            [ProtoMember(1)] public long inviter { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAgreeInviteMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAgreeInviteMessage> { }
    public sealed class PBAgreeInviteMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAgreeInviteMessage.PBRequest> { }
    public sealed class PBAgreeInviteMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAgreeInviteMessage.PBResponse> { }
}
