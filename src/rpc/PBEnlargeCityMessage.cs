/*
 * Protobuf-net contract for the city enlarge call. Neither the request nor the response has any
 * fields, so only the common parts in fields 1 and 3 carry content. Three sealed classes bind the
 * serializer base to the envelope and its two nested types.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEnlargeCityMessage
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

    public sealed class PBEnlargeCityMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeCityMessage> { }
    public sealed class PBEnlargeCityMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeCityMessage.PBRequest> { }
    public sealed class PBEnlargeCityMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeCityMessage.PBResponse> { }
}
