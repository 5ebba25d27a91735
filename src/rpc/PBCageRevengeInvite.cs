/*
 * Defines the cage revenge invite call. The request names a building and an enemy by id, the reply
 * is empty, and both travel in the common envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageRevengeInvite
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
            /// Field 2 of the request. As with buildingId, a value of 0 is the default and is not
            /// written, so the receiver cannot tell it from unset.
            /// </summary>
            [ProtoMember(2)] public long enemyId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCageRevengeInviteSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageRevengeInvite> { }
    public sealed class PBCageRevengeInvitePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageRevengeInvite.PBRequest> { }
    public sealed class PBCageRevengeInvitePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageRevengeInvite.PBResponse> { }
}
