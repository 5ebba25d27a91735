/*
 * Protobuf-net contract for preparing a city enlarge fight. The request is empty and the response
 * returns playback data. Envelope fields 1 to 4 hold the common and specific request and response,
 * and each type has a sealed serializer class.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEnlargeCityPrepareMessage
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
            /// <summary>
            /// Has no initializer, so it stays null when the reply omits it.
            /// </summary>
            [ProtoMember(1)] public LBE.Data.PlaybackData playback { get; set; }
        }
    }

    public sealed class PBEnlargeCityPrepareMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeCityPrepareMessage> { }
    public sealed class PBEnlargeCityPrepareMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeCityPrepareMessage.PBRequest> { }
    public sealed class PBEnlargeCityPrepareMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeCityPrepareMessage.PBResponse> { }
}
