/*
 * Envelope for requesting a verification code by email. The request carries only the email string,
 * and the response carries a cooldownTime that records whether it was sent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAccountVerifyCodeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public string email { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Reads 0 when absent, and cooldownTimeSpecified distinguishes that from an explicit
            /// 0. For example, a reply without tag 1 gives cooldownTime 0 and cooldownTimeSpecified
            /// false.
            /// </summary>
            [ProtoMember(1)] public int cooldownTime { get { return _cooldownTime ?? default(int); } set { _cooldownTime = value; } }
            private int? _cooldownTime;
            /// <summary>
            /// Setting true on an unset value stores 0, and setting false drops a stored value.
            /// </summary>
            public bool cooldownTimeSpecified { get { return _cooldownTime != null; } set { if (value == (_cooldownTime == null)) _cooldownTime = value ? cooldownTime : null; } }
        }
    }

    public sealed class PBAccountVerifyCodeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAccountVerifyCodeMessage> { }
    public sealed class PBAccountVerifyCodeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAccountVerifyCodeMessage.PBRequest> { }
    public sealed class PBAccountVerifyCodeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAccountVerifyCodeMessage.PBResponse> { }
}
