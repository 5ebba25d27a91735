/*
 * Carries a cage attack. The request points at a building, an enemy, a friend and a layout. The
 * reply returns defense names, icons, a master name, playback records and the outcome. Everything
 * moves through the envelope of shared headers and per-call bodies, and the sealed classes bind
 * the generic serializer to each type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageAttack
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long buildingId { get; set; }
            [ProtoMember(2)] public long enemyId { get; set; }
            [ProtoMember(3)] public long friendId { get; set; }
            /// <summary>
            /// A nested message. When left null it is omitted from the request rather than sent as
            /// an empty message.
            /// </summary>
            [ProtoMember(4)] public view.PBViewLayout layout { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// defenseName and icon are separate repeated fields. Nothing in the contract ties
            /// their lengths or orders together.
            /// </summary>
            [ProtoMember(1)] public List<string> defenseName { get; set; } = new List<string>();
            [ProtoMember(2)] public List<int> icon { get; set; } = new List<int>();
            [ProtoMember(3)] public string masterName { get; set; }
            [ProtoMember(4)] public List<LBE.Data.PlaybackData> playback { get; set; } = new List<LBE.Data.PlaybackData>();
            [ProtoMember(5)] public bool win { get; set; }
        }
    }

    public sealed class PBCageAttackSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageAttack> { }
    public sealed class PBCageAttackPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageAttack.PBRequest> { }
    public sealed class PBCageAttackPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageAttack.PBResponse> { }
}
