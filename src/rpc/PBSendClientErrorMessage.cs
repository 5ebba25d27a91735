/*
 * Reports a client error as a single string, wrapped in the shared envelope of headers and bodies
 * under tags 1 to 4. The response is empty, and each type has one empty serializer subclass.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBSendClientErrorMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A null string is skipped when writing, so the receiver then sees no tag 1 at all.
            /// </summary>
            [ProtoMember(1)] public string error { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBSendClientErrorMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSendClientErrorMessage> { }
    public sealed class PBSendClientErrorMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSendClientErrorMessage.PBRequest> { }
    public sealed class PBSendClientErrorMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSendClientErrorMessage.PBResponse> { }
}
