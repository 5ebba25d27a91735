/*
 * Fetches top PVP rankings of a chosen type. The request sends an int rankType, and the response
 * returns two lists: hero-power rank entries and PVP rank items.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetPVPTopRankMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A plain int whose valid values are not defined here. A 0 is not written.
            /// </summary>
            [ProtoMember(1)] public int rankType { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Both lists are independent fields, and this type doesn't tie either one to rankType.
            /// A reply may fill one, both or neither, and absent lists read back empty.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewUserHeroPowerRank> heroPowerRank { get; set; } = new List<view.PBViewUserHeroPowerRank>();
            [ProtoMember(2)] public List<view.PBViewPVPRankItem> topRankItems { get; set; } = new List<view.PBViewPVPRankItem>();
        }
    }

    public sealed class PBGetPVPTopRankMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetPVPTopRankMessage> { }
    public sealed class PBGetPVPTopRankMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetPVPTopRankMessage.PBRequest> { }
    public sealed class PBGetPVPTopRankMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetPVPTopRankMessage.PBResponse> { }
}
