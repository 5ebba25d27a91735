/*
 * Holds one exchange as a protocol buffer: common request data at tag 1, a request with a single
 * method string at tag 2, common response data at tag 3 and an empty response at tag 4.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBBattleErrorLogMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public string method { get; set; }
        }

        /// <summary>
        /// Has no fields, yet a set response is still written as an empty tag 4 and decodes as a
        /// non-null object, unlike a null one.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBBattleErrorLogMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleErrorLogMessage> { }
    public sealed class PBBattleErrorLogMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleErrorLogMessage.PBRequest> { }
    public sealed class PBBattleErrorLogMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleErrorLogMessage.PBResponse> { }
}
