/*
 * Protobuf envelope for fetching the alliance rank. The request body is empty, and the reply
 * returns a list of simple alliance views.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceGetRankMessage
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
            /// Pre-initialised so an empty ranking decodes as an empty list rather than null.
            /// Readers see the elements in wire order, and nothing here sorts them.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewAllianceSimple> allianceData { get; set; } = new List<view.PBViewAllianceSimple>();
        }
    }

    public sealed class PBAllianceGetRankMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetRankMessage> { }
    public sealed class PBAllianceGetRankMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetRankMessage.PBRequest> { }
    public sealed class PBAllianceGetRankMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetRankMessage.PBResponse> { }
}
