/*
 * Protobuf-net contract for a crusade shop exchange. The request sends a gid and a type code, both
 * plain ints, and the response is empty. Fields 1 to 4 of the envelope hold the common and
 * specific request and response, with a sealed serializer class per type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrusadeShopExchangeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int gid { get; set; }
            /// <summary>
            /// An int rather than an enum, so any value passes serialization; 0 is not written.
            /// </summary>
            [ProtoMember(2)] public int type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCrusadeShopExchangeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeShopExchangeMessage> { }
    public sealed class PBCrusadeShopExchangeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeShopExchangeMessage.PBRequest> { }
    public sealed class PBCrusadeShopExchangeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeShopExchangeMessage.PBResponse> { }
}
