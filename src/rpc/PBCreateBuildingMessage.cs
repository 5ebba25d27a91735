/*
 * Envelope for creating a building. The request carries a type number and centre coordinates as
 * floats, and the response body is empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCreateBuildingMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Floats go out as 32-bit values. A coordinate of exactly 0 is the default, so it is
            /// not written and decodes back as 0.
            /// </summary>
            [ProtoMember(1)] public float centX { get; set; }
            [ProtoMember(2)] public float centY { get; set; }
            [ProtoMember(3)] public int type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCreateBuildingMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCreateBuildingMessage> { }
    public sealed class PBCreateBuildingMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCreateBuildingMessage.PBRequest> { }
    public sealed class PBCreateBuildingMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCreateBuildingMessage.PBResponse> { }
}
