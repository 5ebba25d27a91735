/*
 * Declares the protobuf-net wire contract for a building upgrade call. One envelope carries the
 * shared headers and the call-specific bodies. The three sealed classes at the end close the
 * generic serializer over the envelope and over each nested body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBBuildingUpgradeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// This is the only request input and is sent as a varint. A value of 0 equals the type
            /// default, which protobuf-net leaves off the wire.
            /// </summary>
            [ProtoMember(1)] public long key { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBBuildingUpgradeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBuildingUpgradeMessage> { }
    public sealed class PBBuildingUpgradeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBuildingUpgradeMessage.PBRequest> { }
    public sealed class PBBuildingUpgradeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBuildingUpgradeMessage.PBResponse> { }
}
