/*
 * Protobuf-net contract for the equip-hero call. The request sends an int artGid and a hero's
 * 64-bit id, the response is empty, and a nested enum lists equip positions. Envelope fields 1 to
 * 4 hold the common and specific request and response. Four sealed classes bind the serializer
 * base, one of them to the enum.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEquipHeroMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// Has one member, EQUIP_HEAD, which takes the value 0.
        /// </summary>
        public enum HeroEquipPos
        {
            EQUIP_HEAD,
        }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int artGid { get; set; }
            [ProtoMember(2)] public long heroId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBEquipHeroMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipHeroMessage> { }
    public sealed class PBEquipHeroMessageHeroEquipPosSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipHeroMessage.HeroEquipPos> { }
    public sealed class PBEquipHeroMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipHeroMessage.PBRequest> { }
    public sealed class PBEquipHeroMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipHeroMessage.PBResponse> { }
}
