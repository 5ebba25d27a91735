/*
 * Envelope for an invite call. The request lists friend ids, and the response returns an
 * invitedFriends list of ids, a field that the escort response also carries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunInviteMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Ids go out as repeated 64-bit values in list order, and duplicates are sent exactly
            /// as given.
            /// </summary>
            [ProtoMember(1)] public List<long> friends { get; set; } = new List<long>();
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<long> invitedFriends { get; set; } = new List<long>();
        }
    }

    public sealed class PBChickenRunInviteMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunInviteMessage> { }
    public sealed class PBChickenRunInviteMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunInviteMessage.PBRequest> { }
    public sealed class PBChickenRunInviteMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunInviteMessage.PBResponse> { }
}
