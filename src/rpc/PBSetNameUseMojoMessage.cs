/*
 * Sends a single name string under tag 1 and gets back a response with no fields. Both are wrapped
 * in the shared four-tag envelope with one empty serializer subclass per type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBSetNameUseMojoMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Unlike the plain set-name call, no name comes back in the response body.
            /// </summary>
            [ProtoMember(1)] public string name { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBSetNameUseMojoMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSetNameUseMojoMessage> { }
    public sealed class PBSetNameUseMojoMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSetNameUseMojoMessage.PBRequest> { }
    public sealed class PBSetNameUseMojoMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSetNameUseMojoMessage.PBResponse> { }
}
