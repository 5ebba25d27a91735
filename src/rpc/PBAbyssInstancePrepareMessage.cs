/*
 * Envelope whose request names a levelId and whose response returns one PlaybackData record. The
 * common parts and the two bodies sit under tags 1 to 4, like the other envelopes.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAbyssInstancePrepareMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Keyed by levelId here, whereas the enter and fight requests use instanceId.
            /// </summary>
            [ProtoMember(1)] public int levelId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Null unless the response carries tag 1.
            /// </summary>
            [ProtoMember(1)] public LBE.Data.PlaybackData playback { get; set; }
        }
    }

    public sealed class PBAbyssInstancePrepareMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstancePrepareMessage> { }
    public sealed class PBAbyssInstancePrepareMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstancePrepareMessage.PBRequest> { }
    public sealed class PBAbyssInstancePrepareMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstancePrepareMessage.PBResponse> { }
}
