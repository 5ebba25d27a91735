/*
 * Fetches a ranking for one activity. The request names the activity by int id, and the response
 * returns the table as three separate lists of names, ranks and scores.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetActivityRankMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int activityId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// name, rank and score are independent repeated fields, and this type does not force
            /// them to be the same length. Reading row i as name[i], rank[i] and score[i] only
            /// works if the sender keeps all three aligned; three entries per list give three such
            /// rows.
            /// </summary>
            [ProtoMember(1)] public List<string> name { get; set; } = new List<string>();
            [ProtoMember(2)] public List<int> rank { get; set; } = new List<int>();
            [ProtoMember(3)] public List<int> score { get; set; } = new List<int>();
        }
    }

    public sealed class PBGetActivityRankMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetActivityRankMessage> { }
    public sealed class PBGetActivityRankMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetActivityRankMessage.PBRequest> { }
    public sealed class PBGetActivityRankMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetActivityRankMessage.PBResponse> { }
}
