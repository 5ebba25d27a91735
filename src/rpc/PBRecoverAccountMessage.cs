/*
 * Describes an account recovery call. The request sends one account name, and the response returns
 * an optional display email. It uses the shared four-tag envelope. The serializer types bind the
 * generic serializer to the envelope and its bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBRecoverAccountMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public string accountName { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public string displayEmail { get; set; }
            /// <summary>
            /// protobuf-net writes displayEmail only while this is true, which is whenever the
            /// string is non-null. Setting this false clears the email. Setting it true changes
            /// nothing, so a null email stays unset.
            /// </summary>
            public bool displayEmailSpecified { get { return displayEmail != null; } set { if (!value) displayEmail = null; } }
        }
    }

    public sealed class PBRecoverAccountMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRecoverAccountMessage> { }
    public sealed class PBRecoverAccountMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRecoverAccountMessage.PBRequest> { }
    public sealed class PBRecoverAccountMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRecoverAccountMessage.PBResponse> { }
}
