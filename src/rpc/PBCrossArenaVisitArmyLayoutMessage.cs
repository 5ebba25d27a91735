/*
 * Protobuf-net contract for the cross-arena visit call. The request names a user by a 64-bit id,
 * and the response returns the army data as a flat list of ints plus a version number. Fields 1 to
 * 4 of the envelope hold the common and specific request and response.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrossArenaVisitArmyLayoutMessage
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
            /// <summary>
            /// A version of 0 is the default and is not written to the wire, so a reader cannot
            /// tell it apart from an absent field.
            /// </summary>
            [ProtoMember(2)] public int version { get; set; }
        }
    }

    public sealed class PBCrossArenaVisitArmyLayoutMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaVisitArmyLayoutMessage> { }
    public sealed class PBCrossArenaVisitArmyLayoutMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaVisitArmyLayoutMessage.PBRequest> { }
    public sealed class PBCrossArenaVisitArmyLayoutMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaVisitArmyLayoutMessage.PBResponse> { }
}
