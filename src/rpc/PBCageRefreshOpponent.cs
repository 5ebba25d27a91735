/*
 * Refreshes cage opponents. An empty request body is sent, and the reply returns a list of simple
 * user views, all inside the shared four-slot envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageRefreshOpponent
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
            /// Starts as an empty list, so a reply with no opponents still gives callers a non-null
            /// list to iterate.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewUserSimple> users { get; set; } = new List<view.PBViewUserSimple>();
        }
    }

    public sealed class PBCageRefreshOpponentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageRefreshOpponent> { }
    public sealed class PBCageRefreshOpponentPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageRefreshOpponent.PBRequest> { }
    public sealed class PBCageRefreshOpponentPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageRefreshOpponent.PBResponse> { }
}
