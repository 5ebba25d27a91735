/*
 * Speeds up a building, identified as in the sell-building call by a long key under tag 1. The
 * response is empty, and the envelope and serializer subclasses follow the shared layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBSpeedUpBuildingMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// There is no Specified pair, so a key of 0 is not written and reads back as 0.
            /// </summary>
            [ProtoMember(1)] public long key { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBSpeedUpBuildingMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSpeedUpBuildingMessage> { }
    public sealed class PBSpeedUpBuildingMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSpeedUpBuildingMessage.PBRequest> { }
    public sealed class PBSpeedUpBuildingMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSpeedUpBuildingMessage.PBResponse> { }
}
