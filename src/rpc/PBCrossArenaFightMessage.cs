/*
 * Envelope for a cross-arena fight. The request sends a list of layouts and a rank, and the
 * response returns a win flag and a list of playback data entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrossArenaFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A list here, whereas the chicken run requests each take a single layout.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewLayout> layout { get; set; } = new List<view.PBViewLayout>();
            [ProtoMember(2)] public int rank { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public bool isWin { get; set; }
            /// <summary>
            /// Starts empty, so readers can iterate it without a null check even when no playback
            /// is sent.
            /// </summary>
            [ProtoMember(2)] public List<LBE.Data.PlaybackData> playback { get; set; } = new List<LBE.Data.PlaybackData>();
        }
    }

    public sealed class PBCrossArenaFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaFightMessage> { }
    public sealed class PBCrossArenaFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaFightMessage.PBRequest> { }
    public sealed class PBCrossArenaFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaFightMessage.PBResponse> { }
}
