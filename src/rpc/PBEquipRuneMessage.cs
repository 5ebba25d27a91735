/*
 * Defines the wire contract for one rune-equip call as a four-field envelope around a request that
 * lists rune ids and a response with no fields. Each contract type also gets a sealed serializer
 * class that only fixes the generic argument.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEquipRuneMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Elements are written unpacked, with one tag per element, so [5, 7] becomes 08 05 08
            /// 07. Because of the initializer, a deserialized request holds an empty list rather
            /// than null when no ids were sent.
            /// </summary>
            [ProtoMember(1)] public List<int> runeGid { get; set; } = new List<int>();
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBEquipRuneMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipRuneMessage> { }
    public sealed class PBEquipRuneMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipRuneMessage.PBRequest> { }
    public sealed class PBEquipRuneMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipRuneMessage.PBResponse> { }
}
