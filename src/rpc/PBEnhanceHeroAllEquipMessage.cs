/*
 * Protobuf-net contract for the enhance-all-equipment call. The request carries only a hero's
 * 64-bit id and the response is empty. Envelope fields 1 to 4 hold the common and specific request
 * and response, with a sealed serializer class per type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEnhanceHeroAllEquipMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// The request's only input; a value of 0 is not written.
            /// </summary>
            [ProtoMember(1)] public long heroId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBEnhanceHeroAllEquipMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnhanceHeroAllEquipMessage> { }
    public sealed class PBEnhanceHeroAllEquipMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnhanceHeroAllEquipMessage.PBRequest> { }
    public sealed class PBEnhanceHeroAllEquipMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnhanceHeroAllEquipMessage.PBResponse> { }
}
