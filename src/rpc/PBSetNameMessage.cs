/*
 * Sets a name. The request sends the new name and the response returns a name string, each under
 * tag 1 of its own body, in the shared envelope with empty serializer subclasses.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBSetNameMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public string name { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// This field is separate from the request's name, so the returned value is read here
            /// rather than taken from what was sent.
            /// </summary>
            [ProtoMember(1)] public string name { get; set; }
        }
    }

    public sealed class PBSetNameMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSetNameMessage> { }
    public sealed class PBSetNameMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSetNameMessage.PBRequest> { }
    public sealed class PBSetNameMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSetNameMessage.PBResponse> { }
}
