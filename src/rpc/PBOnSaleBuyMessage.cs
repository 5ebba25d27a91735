/*
 * Wraps an on-sale purchase call. Its request names an activity id and a rule id, and its response
 * body is empty. The shared headers sit at tags 1 and 3. The three serializer types bind the
 * generic serializer to the envelope and its bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBOnSaleBuyMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Both ids are ints written as varints. An id of 0 is omitted and reads back as 0.
            /// </summary>
            [ProtoMember(1)] public int activityId { get; set; }
            [ProtoMember(2)] public int ruleId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBOnSaleBuyMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBOnSaleBuyMessage> { }
    public sealed class PBOnSaleBuyMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBOnSaleBuyMessage.PBRequest> { }
    public sealed class PBOnSaleBuyMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBOnSaleBuyMessage.PBResponse> { }
}
