/*
 * Protobuf-net contract for the equipment enhance call. The request sends a count, a 64-bit key
 * and a level, and the response is empty. Envelope fields 1 to 4 hold the common and specific
 * request and response, with a sealed serializer class per type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEquipEnhanceMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Tags 1 to 3 run over count, key and level; zero values are omitted from the wire.
            /// </summary>
            [ProtoMember(1)] public int count { get; set; }
            [ProtoMember(2)] public long key { get; set; }
            [ProtoMember(3)] public int level { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBEquipEnhanceMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipEnhanceMessage> { }
    public sealed class PBEquipEnhanceMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipEnhanceMessage.PBRequest> { }
    public sealed class PBEquipEnhanceMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipEnhanceMessage.PBResponse> { }
}
