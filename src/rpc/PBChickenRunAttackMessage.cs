/*
 * Envelope for an attack call. The request carries a layout and a user id, and the response
 * returns battle reports, reward ids, special reward ids and a win flag. Fields 1 and 2 hold the
 * request halves and fields 3 and 4 the response halves. Each nested class also gets its own
 * sealed serializer.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunAttackMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public view.PBViewLayout layout { get; set; }
            [ProtoMember(2)] public long userId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// The lists start empty, so a response with no battles decodes to an empty list rather
            /// than null.
            /// </summary>
            [ProtoMember(1)] public List<PBBattleReport> battles { get; set; } = new List<PBBattleReport>();
            [ProtoMember(2)] public List<int> rewards { get; set; } = new List<int>();
            [ProtoMember(3)] public List<int> specialRewards { get; set; } = new List<int>();
            /// <summary>
            /// False is the bool default, so a loss is not written on the wire and reads back as
            /// false.
            /// </summary>
            [ProtoMember(4)] public bool win { get; set; }
        }
    }

    public sealed class PBChickenRunAttackMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunAttackMessage> { }
    public sealed class PBChickenRunAttackMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunAttackMessage.PBRequest> { }
    public sealed class PBChickenRunAttackMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunAttackMessage.PBResponse> { }
}
