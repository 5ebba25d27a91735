/*
 * Pairs common request and response data with a request and a response that have no fields of
 * their own, at tags 1 to 4. No PBBaseMessage property has this type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBBattleFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// Empty: when set it is written as a zero-length tag 2 and reads back non-null, so its
        /// presence is all it conveys.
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

    public sealed class PBBattleFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleFightMessage> { }
    public sealed class PBBattleFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleFightMessage.PBRequest> { }
    public sealed class PBBattleFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleFightMessage.PBResponse> { }
}
