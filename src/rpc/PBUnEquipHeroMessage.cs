/*
 * Unequips a hero. The request names the hero by a long id and the slot by an int equip position,
 * the response is empty, and the envelope and serializer subclasses follow the shared layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBUnEquipHeroMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Both members are plain values, so an equip position or hero id of 0 is not written
            /// and reads back as 0.
            /// </summary>
            [ProtoMember(1)] public int equipPos { get; set; }
            [ProtoMember(2)] public long heroId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBUnEquipHeroMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUnEquipHeroMessage> { }
    public sealed class PBUnEquipHeroMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUnEquipHeroMessage.PBRequest> { }
    public sealed class PBUnEquipHeroMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUnEquipHeroMessage.PBResponse> { }
}
