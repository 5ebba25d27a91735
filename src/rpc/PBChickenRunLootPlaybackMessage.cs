/*
 * Envelope for a playback fetch. The request pairs an event id with a trip id, and the response
 * returns the battle reports as a list. Both ids are longs, the same type as tripId and the loot
 * event id in the single-run contract.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunLootPlaybackMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long eventId { get; set; }
            [ProtoMember(2)] public long tripId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Empty rather than null when no reports are sent.
            /// </summary>
            [ProtoMember(1)] public List<PBBattleReport> battles { get; set; } = new List<PBBattleReport>();
        }
    }

    public sealed class PBChickenRunLootPlaybackMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunLootPlaybackMessage> { }
    public sealed class PBChickenRunLootPlaybackMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunLootPlaybackMessage.PBRequest> { }
    public sealed class PBChickenRunLootPlaybackMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunLootPlaybackMessage.PBResponse> { }
}
