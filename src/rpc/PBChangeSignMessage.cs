/*
 * Declares the call that changes the sign string. The request carries only that text and the reply
 * body is empty, inside the common envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChangeSignMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Sent as a length-delimited UTF-8 string in field 1. Leaving it null drops the field
            /// from the encoded request.
            /// </summary>
            [ProtoMember(1)] public string sign { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBChangeSignMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChangeSignMessage> { }
    public sealed class PBChangeSignMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChangeSignMessage.PBRequest> { }
    public sealed class PBChangeSignMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChangeSignMessage.PBResponse> { }
}
