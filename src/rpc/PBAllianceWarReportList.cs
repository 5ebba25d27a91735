using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceWarReportList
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
            /// The list is pre-initialised to empty, so no wars gives an empty list instead of
            /// null.
            /// </summary>
            [ProtoMember(1)] public List<PBAllianceWarReportList.PBWarSimpleView> wars { get; set; } = new List<PBAllianceWarReportList.PBWarSimpleView>();
        }

        /// <summary>
        /// One row per war. warId at tag 8 is the long that other war calls take as their warId
        /// request field.
        /// </summary>
        [ProtoContract]
        public class PBWarSimpleView
        {
            [ProtoMember(1)] public int opponentIcon { get; set; }
            [ProtoMember(2)] public string opponentName { get; set; }
            [ProtoMember(3)] public int opponentRank { get; set; }
            [ProtoMember(4)] public int opponentScore { get; set; }
            [ProtoMember(5)] public int selfRank { get; set; }
            [ProtoMember(6)] public int selfScore { get; set; }
            /// <summary>
            /// startTime is a 32-bit int, while warId beside it is a long. Widening it later would
            /// change the declared type that peers decode.
            /// </summary>
            [ProtoMember(7)] public int startTime { get; set; }
            [ProtoMember(8)] public long warId { get; set; }
        }
    }

    public sealed class PBAllianceWarReportListSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReportList> { }
    public sealed class PBAllianceWarReportListPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReportList.PBRequest> { }
    public sealed class PBAllianceWarReportListPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReportList.PBResponse> { }
    public sealed class PBAllianceWarReportListPBWarSimpleViewSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReportList.PBWarSimpleView> { }
}
