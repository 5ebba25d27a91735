/*
 * Protobuf envelope for the change-chief call. Its only call-specific input is a single 64-bit
 * user id, and the reply body carries no fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceChangeAllianceChiefMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        /// <summary>
        /// All four slots start null. A slot missing from the bytes stays null after decoding, so
        /// readers check before dereferencing.
        /// </summary>
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long targetUserId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceChangeAllianceChiefMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceChangeAllianceChiefMessage> { }
    public sealed class PBAllianceChangeAllianceChiefMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceChangeAllianceChiefMessage.PBRequest> { }
    public sealed class PBAllianceChangeAllianceChiefMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceChangeAllianceChiefMessage.PBResponse> { }
}
