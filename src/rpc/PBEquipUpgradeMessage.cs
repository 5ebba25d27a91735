/*
 * Carries one equipment-upgrade call in the shared four-field envelope. The request names the item
 * by a 64-bit key, and the response returns a view of the resulting equipment. Each of the three
 * contract types gets a sealed serializer class that adds no members.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEquipUpgradeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// protobuf-net does not write a key of 0 by default, and it reads back as 0, so a zero
            /// key can't be told apart from an absent one.
            /// </summary>
            [ProtoMember(1)] public long key { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// If this is left null, field 1 is omitted and readers get null here.
            /// </summary>
            [ProtoMember(1)] public view.PBViewEquip newEquip { get; set; }
        }
    }

    public sealed class PBEquipUpgradeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipUpgradeMessage> { }
    public sealed class PBEquipUpgradeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipUpgradeMessage.PBRequest> { }
    public sealed class PBEquipUpgradeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEquipUpgradeMessage.PBResponse> { }
}
