/*
 * Describes the icon change call. A single int gid goes in the request and the reply body is
 * empty, both wrapped in the shared envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChangeIconMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Sent as varint field 1. Its default of 0 is omitted, so sending gid 0 and leaving it
            /// unset look the same to the receiver.
            /// </summary>
            [ProtoMember(1)] public int gid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBChangeIconMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChangeIconMessage> { }
    public sealed class PBChangeIconMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChangeIconMessage.PBRequest> { }
    public sealed class PBChangeIconMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChangeIconMessage.PBResponse> { }
}
