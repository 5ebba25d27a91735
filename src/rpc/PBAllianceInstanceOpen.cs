/*
 * Protobuf envelope for opening an alliance instance. The request body carries an int instance id
 * and a bool flag, and the reply body is empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceInstanceOpen
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int instanceId { get; set; }
            /// <summary>
            /// A bool at tag 2 that decodes as false when absent, the same as an explicit false.
            /// </summary>
            [ProtoMember(2)] public bool isReset { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    /// <summary>
    /// As with the other calls, one sealed serializer closes the generic base over each contract
    /// type: the envelope, the request body and the reply body.
    /// </summary>
    public sealed class PBAllianceInstanceOpenSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceOpen> { }
    public sealed class PBAllianceInstanceOpenPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceOpen.PBRequest> { }
    public sealed class PBAllianceInstanceOpenPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceOpen.PBResponse> { }
}
