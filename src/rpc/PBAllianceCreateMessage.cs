/*
 * Protobuf envelope for creating an alliance. It sends an icon number plus two strings in the
 * request body and receives an empty reply body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceCreateMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int icon { get; set; }
            /// <summary>
            /// When unset, this stays null and is not written, so the decoded value is null rather
            /// than empty.
            /// </summary>
            [ProtoMember(2)] public string name { get; set; }
            /// <summary>
            /// Follows the same null rule. Tags 1 to 3 in this body must keep their numbers for
            /// older bytes to decode.
            /// </summary>
            [ProtoMember(3)] public string sign { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceCreateMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceCreateMessage> { }
    public sealed class PBAllianceCreateMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceCreateMessage.PBRequest> { }
    public sealed class PBAllianceCreateMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceCreateMessage.PBResponse> { }
}
