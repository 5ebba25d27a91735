/*
 * Envelope with an empty request. Its response returns the top rank items as a list of cross PVP
 * rank views.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrossArenaGetTopRankMessage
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
            /// Items decode in the order they were written, and the list stays empty if none
            /// arrive.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewCrossPVPRankItem> topRankItems { get; set; } = new List<view.PBViewCrossPVPRankItem>();
        }
    }

    public sealed class PBCrossArenaGetTopRankMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaGetTopRankMessage> { }
    public sealed class PBCrossArenaGetTopRankMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaGetTopRankMessage.PBRequest> { }
    public sealed class PBCrossArenaGetTopRankMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaGetTopRankMessage.PBResponse> { }
}
