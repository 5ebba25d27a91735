/*
 * Models a golden finger call. The request sends a count and the response returns a list of gold
 * entries, each a nested message with a gold amount and a multiple. The envelope follows the
 * shared four-tag layout, and four empty sealed serializer subclasses cover the envelope, entry,
 * request and response.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBUseGoldenFingerMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBGoldInfo
        {
            [ProtoMember(1)] public int gold { get; set; }
            [ProtoMember(2)] public int multiple { get; set; }
        }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int count { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Each entry is a length-delimited nested message under tag 1. The list starts empty,
            /// so a response with no entries reads as empty, not null.
            /// </summary>
            [ProtoMember(1)] public List<PBUseGoldenFingerMessage.PBGoldInfo> golds { get; set; } = new List<PBUseGoldenFingerMessage.PBGoldInfo>();
        }
    }

    public sealed class PBUseGoldenFingerMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUseGoldenFingerMessage> { }
    public sealed class PBUseGoldenFingerMessagePBGoldInfoSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUseGoldenFingerMessage.PBGoldInfo> { }
    public sealed class PBUseGoldenFingerMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUseGoldenFingerMessage.PBRequest> { }
    public sealed class PBUseGoldenFingerMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUseGoldenFingerMessage.PBResponse> { }
}
