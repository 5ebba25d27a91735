/*
 * Envelope for fetching a ranked abyss playback. The request names an instance, a level, an int
 * operation and a long rankid, and the response carries one PlaybackData record. As in the other
 * envelopes, the common and specific parts sit under tags 1 to 4.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAbyssInstanceRankPlaybackMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int instanceId { get; set; }
            [ProtoMember(2)] public int levelId { get; set; }
            [ProtoMember(3)] public int operation { get; set; }
            /// <summary>
            /// rankid is a 64-bit long, while the other request ids are 32-bit ints.
            /// </summary>
            [ProtoMember(4)] public long rankid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Null unless the response includes it.
            /// </summary>
            [ProtoMember(1)] public LBE.Data.PlaybackData playback { get; set; }
        }
    }

    public sealed class PBAbyssInstanceRankPlaybackMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceRankPlaybackMessage> { }
    public sealed class PBAbyssInstanceRankPlaybackMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceRankPlaybackMessage.PBRequest> { }
    public sealed class PBAbyssInstanceRankPlaybackMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceRankPlaybackMessage.PBResponse> { }
}
