/*
 * Wire contract for a password change. The request holds an email, a numeric id, the old password
 * and the new one, and the reply body is empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChangePasswordMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// email and id are independent fields. Nothing in the contract requires one or both of
            /// them to be set.
            /// </summary>
            [ProtoMember(1)] public string email { get; set; }
            [ProtoMember(2)] public long id { get; set; }
            /// <summary>
            /// Strings are written as UTF-8 length-delimited fields. A null string is omitted, so
            /// the receiver reads it back as null.
            /// </summary>
            [ProtoMember(3)] public string oldPassword { get; set; }
            [ProtoMember(4)] public string password { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBChangePasswordMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChangePasswordMessage> { }
    public sealed class PBChangePasswordMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChangePasswordMessage.PBRequest> { }
    public sealed class PBChangePasswordMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChangePasswordMessage.PBResponse> { }
}
