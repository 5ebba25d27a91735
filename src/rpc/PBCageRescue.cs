/*
 * Carries a cage rescue. The request gives a friend id and a layout. The reply returns a friend
 * name, an opponent icon and name, one playback record and a battle summary. The sealed classes
 * only bind the generic serializer to the envelope and its two bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageRescue
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long friendId { get; set; }
            [ProtoMember(2)] public view.PBViewLayout layout { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public string friendName { get; set; }
            [ProtoMember(2)] public int oppIcon { get; set; }
            [ProtoMember(3)] public string oppName { get; set; }
            /// <summary>
            /// A single playback, unlike the list in the cage attack reply. A null value means the
            /// field was absent from the reply.
            /// </summary>
            [ProtoMember(4)] public LBE.Data.PlaybackData playback { get; set; }
            [ProtoMember(5)] public view.PBBattleSummaryMessage summary { get; set; }
        }
    }

    public sealed class PBCageRescueSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageRescue> { }
    public sealed class PBCageRescuePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageRescue.PBRequest> { }
    public sealed class PBCageRescuePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageRescue.PBResponse> { }
}
