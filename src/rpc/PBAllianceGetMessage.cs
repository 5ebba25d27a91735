/*
 * Protobuf envelope for getting one alliance by id. It carries a single 64-bit id in the request
 * body and a reply body with no declared fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceGetMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Shares its name and type with the cancel-join body's field, but the two are separate
            /// contracts with their own serializers, so changing one does not change the other.
            /// </summary>
            [ProtoMember(1)] public long allianceId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceGetMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetMessage> { }
    public sealed class PBAllianceGetMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetMessage.PBRequest> { }
    public sealed class PBAllianceGetMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetMessage.PBResponse> { }
}
