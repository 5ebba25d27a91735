/*
 * Describes a register call that sends an account id, an email and two password strings. The
 * shared envelope holds headers and bodies under tags 1 to 4, the response is empty, and three
 * empty sealed subclasses provide the serializer types.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBRegisterMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Field numbers, not member names, identify values on the wire, so tags 1 to 4 here
            /// must match the peer's schema.
            /// </summary>
            [ProtoMember(1)] public long accountId { get; set; }
            [ProtoMember(2)] public string email { get; set; }
            [ProtoMember(3)] public string newPassword { get; set; }
            [ProtoMember(4)] public string oldPassword { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBRegisterMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRegisterMessage> { }
    public sealed class PBRegisterMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRegisterMessage.PBRequest> { }
    public sealed class PBRegisterMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRegisterMessage.PBResponse> { }
}
