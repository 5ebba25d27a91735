/*
 * Declares a validity check. The request combines a building id, a checkCageHelp flag, an enemy id
 * and a friend id. The reply body has no fields, so any outcome can only reach the caller through
 * the envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCheckValidMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long buildingId { get; set; }
            /// <summary>
            /// A false flag equals the bool default and is not written. An omitted field and an
            /// explicit false therefore decode the same way.
            /// </summary>
            [ProtoMember(2)] public bool checkCageHelp { get; set; }
            [ProtoMember(3)] public long enemyId { get; set; }
            [ProtoMember(4)] public long friendId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCheckValidMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCheckValidMessage> { }
    public sealed class PBCheckValidMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCheckValidMessage.PBRequest> { }
    public sealed class PBCheckValidMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCheckValidMessage.PBResponse> { }
}
