/*
 * Wire contract for a cage defense invite. Its request and response bodies carry no fields, so
 * everything sent rides in the shared headers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageDefenseInvite
    {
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

    /// <summary>
    /// Each sealed class adds no members. It only fixes the generic serializer's type argument to
    /// the envelope or to one of its bodies.
    /// </summary>
    public sealed class PBCageDefenseInviteSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageDefenseInvite> { }
    public sealed class PBCageDefenseInvitePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageDefenseInvite.PBRequest> { }
    public sealed class PBCageDefenseInvitePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageDefenseInvite.PBResponse> { }
}
