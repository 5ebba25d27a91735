/*
 * Carries one gift operation on friends. The request holds a single friend id, a list of gift ids,
 * an int operation selector and a list of recipient friend ids. The response has no call-specific
 * fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBFriendOptGiftMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long friendId { get; set; }
            [ProtoMember(2)] public List<long> giftId { get; set; } = new List<long>();
            /// <summary>
            /// This is a plain int with no enum, and the values it may take are not defined here. A
            /// 0 is not written, so it reads the same as unset.
            /// </summary>
            [ProtoMember(3)] public int operation { get; set; }
            /// <summary>
            /// The list is independent of friendId and giftId, and nothing here ties the two lists'
            /// lengths or contents together.
            /// </summary>
            [ProtoMember(4)] public List<long> sendFriendId { get; set; } = new List<long>();
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBFriendOptGiftMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFriendOptGiftMessage> { }
    public sealed class PBFriendOptGiftMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFriendOptGiftMessage.PBRequest> { }
    public sealed class PBFriendOptGiftMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFriendOptGiftMessage.PBResponse> { }
}
