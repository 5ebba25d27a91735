/*
 * Requests battle configuration with empty request and response bodies. This is the same shape as
 * the army and general config calls, but each is kept as its own type with its own serializers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetBattleConfMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        /// <summary>
        /// An empty body serializes to zero bytes, so a set field 4 writes only its key and a zero
        /// length.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBGetBattleConfMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetBattleConfMessage> { }
    public sealed class PBGetBattleConfMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetBattleConfMessage.PBRequest> { }
    public sealed class PBGetBattleConfMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetBattleConfMessage.PBResponse> { }
}
