/*
 * Envelope carrying a soul gid in its request and an empty response body. Any result arrives only
 * through the common response.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBConvertSoulToHeroMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Sent as an int. A gid of 0 is omitted on the wire and reads back as 0.
            /// </summary>
            [ProtoMember(1)] public int soulGid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBConvertSoulToHeroMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBConvertSoulToHeroMessage> { }
    public sealed class PBConvertSoulToHeroMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBConvertSoulToHeroMessage.PBRequest> { }
    public sealed class PBConvertSoulToHeroMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBConvertSoulToHeroMessage.PBResponse> { }
}
