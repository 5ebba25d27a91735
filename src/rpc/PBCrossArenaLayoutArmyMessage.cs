/*
 * Protobuf-net contract for the cross-arena army layout call. The envelope's fields 1 to 4 hold
 * the common and call-specific request and response. The request carries a list of layout views
 * and the response is empty. Three sealed classes bind the generic serializer base to each type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrossArenaLayoutArmyMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Initialized so a new object never starts with a null list; an empty list writes no
            /// field on the wire.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewLayout> layout { get; set; } = new List<view.PBViewLayout>();
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCrossArenaLayoutArmyMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaLayoutArmyMessage> { }
    public sealed class PBCrossArenaLayoutArmyMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaLayoutArmyMessage.PBRequest> { }
    public sealed class PBCrossArenaLayoutArmyMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaLayoutArmyMessage.PBResponse> { }
}
