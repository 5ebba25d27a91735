/*
 * Protobuf contract for cancelling a join request, holding common and call-specific request and
 * response parts in one object. Sealed serializers fix the generic serializer's type argument for
 * the envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceCancelRequestJoinMessage
    {
        /// <summary>
        /// Tag numbers 1 to 4 are the wire identity of these slots. Renaming a property is
        /// harmless, but bytes written with the old numbers no longer decode into renumbered slots.
        /// </summary>
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long allianceId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceCancelRequestJoinMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceCancelRequestJoinMessage> { }
    public sealed class PBAllianceCancelRequestJoinMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceCancelRequestJoinMessage.PBRequest> { }
    public sealed class PBAllianceCancelRequestJoinMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceCancelRequestJoinMessage.PBResponse> { }
}
