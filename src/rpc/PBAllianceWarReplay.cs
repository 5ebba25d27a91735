using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceWarReplay
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Both ids are longs, and a zero in either is omitted when written.
            /// </summary>
            [ProtoMember(1)] public long eventId { get; set; }
            [ProtoMember(2)] public long warId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// attack and defence use the same view type and are told apart only by tags 1 and 2.
            /// </summary>
            [ProtoMember(1)] public view.PBViewUserSimple attack { get; set; }
            [ProtoMember(2)] public view.PBViewUserSimple defence { get; set; }
            /// <summary>
            /// Any of these three nested objects may arrive null if the sender left it unset.
            /// </summary>
            [ProtoMember(3)] public LBE.Data.PlaybackData playback { get; set; }
        }
    }

    public sealed class PBAllianceWarReplaySerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReplay> { }
    public sealed class PBAllianceWarReplayPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReplay.PBRequest> { }
    public sealed class PBAllianceWarReplayPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReplay.PBResponse> { }
}
