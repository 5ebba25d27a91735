/*
 * Protobuf envelope for listing alliance instances. The request names one instance id as an int,
 * and the reply returns a list of instance views.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceGetInstanceListMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A plain int; the receiver reads 0 when the field is unset.
            /// </summary>
            [ProtoMember(1)] public int instanceId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Starts as an empty list, so readers can iterate without a null check. Each decoded
            /// element is appended in wire order.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewAllianceInstance> allianceInstance { get; set; } = new List<view.PBViewAllianceInstance>();
        }
    }

    public sealed class PBAllianceGetInstanceListMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetInstanceListMessage> { }
    public sealed class PBAllianceGetInstanceListMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetInstanceListMessage.PBRequest> { }
    public sealed class PBAllianceGetInstanceListMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceGetInstanceListMessage.PBResponse> { }
}
