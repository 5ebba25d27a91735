/*
 * Protobuf-net contract for decomposing equipment. The request lists 64-bit ids and the response
 * returns the rewards. Envelope fields 1 to 4 hold the common and specific request and response,
 * and each type has a sealed serializer class.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEquipDecomposeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Initialized empty; an empty list writes nothing, and duplicate ids are kept as sent,
            /// since a List does no deduplication.
            /// </summary>
            [ProtoMember(1)] public List<long> idList { get; set; } = new List<long>();
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<view.PBViewReward> rewards { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBEquipDecomposeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipDecomposeMessage> { }
    public sealed class PBEquipDecomposeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipDecomposeMessage.PBRequest> { }
    public sealed class PBEquipDecomposeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipDecomposeMessage.PBResponse> { }
}
