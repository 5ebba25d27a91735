using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceUpdateNicknameMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// The request declares no members, so nothing call-specific is sent in it.
        /// </summary>
        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceUpdateNicknameMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceUpdateNicknameMessage> { }
    public sealed class PBAllianceUpdateNicknameMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceUpdateNicknameMessage.PBRequest> { }
    public sealed class PBAllianceUpdateNicknameMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceUpdateNicknameMessage.PBResponse> { }
}
