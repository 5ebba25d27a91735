using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceWarReportDetail
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long warId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// The list is pre-initialised to empty, so a report with no events yields an empty
            /// list rather than null.
            /// </summary>
            [ProtoMember(1)] public List<PBAllianceWarReportDetail.PBWarEvent> events { get; set; } = new List<PBAllianceWarReportDetail.PBWarEvent>();
            /// <summary>
            /// opponent and self share one type and differ only by tag, so swapping tags 2 and 3
            /// would swap the two sides.
            /// </summary>
            [ProtoMember(2)] public PBAllianceWarReportDetail.PBWarDetail opponent { get; set; }
            [ProtoMember(3)] public PBAllianceWarReportDetail.PBWarDetail self { get; set; }
        }

        /// <summary>
        /// This holds per-alliance counters as plain ints with no checks between them. For example,
        /// nothing here keeps defenceWinCount at or below defenceTotalCount, or ties playerCount to
        /// the length of players.
        /// </summary>
        [ProtoContract]
        public class PBWarDetail
        {
            [ProtoMember(1)] public long allianceId { get; set; }
            [ProtoMember(2)] public int attackLoseCount { get; set; }
            [ProtoMember(3)] public int attackWinCount { get; set; }
            [ProtoMember(4)] public int defenceTotalCount { get; set; }
            [ProtoMember(5)] public int defenceWinCount { get; set; }
            [ProtoMember(6)] public int icon { get; set; }
            [ProtoMember(7)] public string name { get; set; }
            [ProtoMember(8)] public int playerCount { get; set; }
            /// <summary>
            /// The list starts empty. Rows are appended in the order they arrive on the wire.
            /// </summary>
            [ProtoMember(9)] public List<PBAllianceWarReportDetail.PBWarPlayer> players { get; set; } = new List<PBAllianceWarReportDetail.PBWarPlayer>();
            [ProtoMember(10)] public int rank { get; set; }
            [ProtoMember(11)] public int remainCount { get; set; }
            [ProtoMember(12)] public int score { get; set; }
            [ProtoMember(13)] public int totalHonor { get; set; }
        }

        /// <summary>
        /// A flat record whose fields are all optional on the wire. Names that are not sent read as
        /// null, and numbers that are not sent read as 0.
        /// </summary>
        [ProtoContract]
        public class PBWarEvent
        {
            [ProtoMember(1)] public string abandonPlayerName { get; set; }
            [ProtoMember(2)] public long allianceId { get; set; }
            [ProtoMember(3)] public string attackName { get; set; }
            [ProtoMember(4)] public string defenceName { get; set; }
            [ProtoMember(5)] public long eventId { get; set; }
            [ProtoMember(6)] public int lackPlayerCount { get; set; }
            [ProtoMember(7)] public int newRank { get; set; }
            [ProtoMember(8)] public int remainTime { get; set; }
            [ProtoMember(9)] public int scorePerPlayer { get; set; }
            /// <summary>
            /// Stored as a plain int. Any value the sender puts here is accepted without a range
            /// check.
            /// </summary>
            [ProtoMember(10)] public int type { get; set; }
        }

        /// <summary>
        /// Declares a single member, which gets the implicit value 0. It is not referenced by any
        /// property in these types.
        /// </summary>
        public enum PBWarEventType
        {
            DEFENDER_BUILDING,
        }

        /// <summary>
        /// Per-player row inside PBWarDetail.players. Every numeric field reads 0 when it is
        /// absent, and name reads null.
        /// </summary>
        [ProtoContract]
        public class PBWarPlayer
        {
            [ProtoMember(1)] public int attackScoreCount { get; set; }
            [ProtoMember(2)] public int defenceTotalCount { get; set; }
            [ProtoMember(3)] public int defenceWinCount { get; set; }
            [ProtoMember(4)] public int honor { get; set; }
            [ProtoMember(5)] public int index { get; set; }
            [ProtoMember(6)] public int level { get; set; }
            [ProtoMember(7)] public string name { get; set; }
            [ProtoMember(8)] public int title { get; set; }
        }
    }

    public sealed class PBAllianceWarReportDetailSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReportDetail> { }
    public sealed class PBAllianceWarReportDetailPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReportDetail.PBRequest> { }
    public sealed class PBAllianceWarReportDetailPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReportDetail.PBResponse> { }
    public sealed class PBAllianceWarReportDetailPBWarDetailSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReportDetail.PBWarDetail> { }
    public sealed class PBAllianceWarReportDetailPBWarEventSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReportDetail.PBWarEvent> { }
    public sealed class PBAllianceWarReportDetailPBWarEventTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReportDetail.PBWarEventType> { }
    public sealed class PBAllianceWarReportDetailPBWarPlayerSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarReportDetail.PBWarPlayer> { }
}
