/*
 * Protobuf-net contract with the usual envelope of common and specific request and response in
 * fields 1 to 4, plus nested request and response types and a sealed serializer class for each.
 * Its response carries the same LBE.Data.PlaybackData type that the elite fight request sends.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    /// <summary>
    /// The elite instance's prepare request (action ACT_ELITE_PREPARE): the instance and the
    /// config version it was read from; the reply carries the fight's playback.
    /// </summary>
    [ProtoContract]
    public class PBEliteInstancePrepareMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int instanceId { get; set; }
            /// <summary>
            /// A version of 0 is not written and reads back as 0, the same as an omitted field.
            /// </summary>
            [ProtoMember(2)] public int version { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public LBE.Data.PlaybackData playback { get; set; }
        }
    }

    public sealed class PBEliteInstancePrepareMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEliteInstancePrepareMessage> { }
    public sealed class PBEliteInstancePrepareMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEliteInstancePrepareMessage.PBRequest> { }
    public sealed class PBEliteInstancePrepareMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEliteInstancePrepareMessage.PBResponse> { }
}
