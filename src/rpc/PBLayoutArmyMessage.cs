/*
 * Wraps an army layout update. Its request holds one nested layout view message, and its response
 * is empty. Tags 1–4 follow the shared envelope pattern, and the serializer types bind the generic
 * serializer to each type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBLayoutArmyMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A nested message. If it is left null, nothing is written for tag 1, and the decoded
            /// request has a null layout.
            /// </summary>
            [ProtoMember(1)] public view.PBViewLayout layout { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBLayoutArmyMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBLayoutArmyMessage> { }
    public sealed class PBLayoutArmyMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBLayoutArmyMessage.PBRequest> { }
    public sealed class PBLayoutArmyMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBLayoutArmyMessage.PBResponse> { }
}
