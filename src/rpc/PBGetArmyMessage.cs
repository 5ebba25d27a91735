/*
 * Requests army data with an empty request body and an empty response body. Within this type, only
 * the shared commonResponse field can carry data back.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetArmyMessage
    {
        /// <summary>
        /// Tags 1 and 3 hold the shared headers, and tags 2 and 4 hold the call-specific bodies.
        /// All four are optional and stay null if absent.
        /// </summary>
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

    public sealed class PBGetArmyMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetArmyMessage> { }
    public sealed class PBGetArmyMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetArmyMessage.PBRequest> { }
    public sealed class PBGetArmyMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetArmyMessage.PBResponse> { }
}
