/*
 * Carries an email binding exchange, in which the request sends an address and a verification code
 * as strings at tags 1 and 2 and the response has no fields. The envelope holds it at tag 56 for
 * the action bindEmail.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBBindEmailMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public string email { get; set; }
            [ProtoMember(2)] public string verifyCode { get; set; }
        }

        /// <summary>
        /// A null response is left out of the encoding, while an empty one is written, so a reader
        /// can tell the two apart.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBBindEmailMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBindEmailMessage> { }
    public sealed class PBBindEmailMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBindEmailMessage.PBRequest> { }
    public sealed class PBBindEmailMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBindEmailMessage.PBResponse> { }
}
