/*
 * Wire contract for the cage release call. The request names a building by id, and the reply body
 * has no fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageReleaseSlave
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Field 1 of the request. A long is sent as a varint, so negative ids cost ten bytes
            /// and 0 is left off as the default.
            /// </summary>
            [ProtoMember(1)] public long buildingId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCageReleaseSlaveSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageReleaseSlave> { }
    public sealed class PBCageReleaseSlavePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageReleaseSlave.PBRequest> { }
    public sealed class PBCageReleaseSlavePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageReleaseSlave.PBResponse> { }
}
