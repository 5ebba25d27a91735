/*
 * Fetches a user's army layout. The request gives a user id, and the response returns army data
 * and a power list as int lists plus a version, inside the shared envelope with empty serializer
 * subclasses.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBVisitArmyLayoutMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long userId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<int> armyData { get; set; } = new List<int>();
            [ProtoMember(2)] public List<int> powerList { get; set; } = new List<int>();
            /// <summary>
            /// A plain int, so a version of 0 is not written and an absent version also reads back
            /// as 0.
            /// </summary>
            [ProtoMember(3)] public int version { get; set; }
        }
    }

    public sealed class PBVisitArmyLayoutMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBVisitArmyLayoutMessage> { }
    public sealed class PBVisitArmyLayoutMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBVisitArmyLayoutMessage.PBRequest> { }
    public sealed class PBVisitArmyLayoutMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBVisitArmyLayoutMessage.PBResponse> { }
}
