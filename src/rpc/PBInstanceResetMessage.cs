/*
 * Wraps a protobuf-net reset for one instance level, named by an int id, with an empty response
 * body. Sealed serializer subclasses cover the envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBInstanceResetMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Level ids here are int, while hero and building ids elsewhere in these contracts are
            /// 64-bit long.
            /// </summary>
            [ProtoMember(1)] public int levelId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBInstanceResetMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstanceResetMessage> { }
    public sealed class PBInstanceResetMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstanceResetMessage.PBRequest> { }
    public sealed class PBInstanceResetMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstanceResetMessage.PBResponse> { }
}
