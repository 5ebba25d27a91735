/*
 * Defines the protobuf-net envelope for a random-name call. Tags 1 and 2 hold the request side,
 * and tags 3 and 4 hold the response side. The nested request and response bodies have no members.
 * A sealed serializer subclass is declared for the envelope and for each nested body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetRandomName
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBGetRandomNameSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetRandomName> { }
    public sealed class PBGetRandomNamePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetRandomName.PBRequest> { }
    public sealed class PBGetRandomNamePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetRandomName.PBResponse> { }
}
