/*
 * Fetches configuration using empty request and response bodies inside the shared four-part
 * envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetConfMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    /// <summary>
    /// The three sealed serializers follow the same pattern as every contract here: one for the
    /// outer message and one for each nested body.
    /// </summary>
    public sealed class PBGetConfMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetConfMessage> { }
    public sealed class PBGetConfMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetConfMessage.PBRequest> { }
    public sealed class PBGetConfMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetConfMessage.PBResponse> { }
}
