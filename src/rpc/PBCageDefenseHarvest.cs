/*
 * Describes the cage defense harvest call. The request names one defense by id, and the reply
 * returns a list of help layouts, all wrapped in the common four-field envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageDefenseHarvest
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long defenseId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Initialized empty, so a reply carrying no layouts deserializes to an empty list
            /// rather than null. Decoded entries are appended in the order they arrive.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewHelpLayout> helpLayout { get; set; } = new List<view.PBViewHelpLayout>();
        }
    }

    public sealed class PBCageDefenseHarvestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageDefenseHarvest> { }
    public sealed class PBCageDefenseHarvestPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageDefenseHarvest.PBRequest> { }
    public sealed class PBCageDefenseHarvestPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageDefenseHarvest.PBResponse> { }
}
