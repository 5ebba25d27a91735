/*
 * Protobuf-net contract for a crusade shop refresh. The request sends one int in rereshType and
 * the response is empty. Envelope fields 1 to 4 hold the common and specific request and response,
 * and each type has a sealed serializer class.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrusadeShopRefreshMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// 0 is the default and is not serialized, so it cannot be told apart from an unset
            /// field.
            /// </summary>
            [ProtoMember(1)] public int rereshType { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCrusadeShopRefreshMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeShopRefreshMessage> { }
    public sealed class PBCrusadeShopRefreshMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeShopRefreshMessage.PBRequest> { }
    public sealed class PBCrusadeShopRefreshMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeShopRefreshMessage.PBResponse> { }
}
