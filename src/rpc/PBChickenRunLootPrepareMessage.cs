/*
 * Envelope with an empty request. Its response gives the loot window as int start and end times,
 * plus an open-time flag and the remaining attack count.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunLootPrepareMessage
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
            /// <summary>
            /// These times are 32-bit ints, unlike the long startTime and endTime of the prepare
            /// view, so assigning those long values here needs an explicit cast.
            /// </summary>
            [ProtoMember(1)] public int lootEndTime { get; set; }
            [ProtoMember(2)] public int lootStartTime { get; set; }
            [ProtoMember(3)] public bool openTime { get; set; }
            [ProtoMember(4)] public int remainAttackCount { get; set; }
        }
    }

    public sealed class PBChickenRunLootPrepareMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunLootPrepareMessage> { }
    public sealed class PBChickenRunLootPrepareMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunLootPrepareMessage.PBRequest> { }
    public sealed class PBChickenRunLootPrepareMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunLootPrepareMessage.PBResponse> { }
}
