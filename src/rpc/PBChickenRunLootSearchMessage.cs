/*
 * Envelope for a search call. The request picks a path number, and the response returns escort
 * hero ids, path buff values, the remaining attack count and a list of targets. Each target
 * describes one run through its owner and friend players, owner id, quality, timing, reward values
 * and defence counts. totalDefenceCount is the only member backed by a nullable field, so it can
 * tell an explicit zero apart from a missing value.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunLootSearchMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int path { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<int> escortHeros { get; set; } = new List<int>();
            [ProtoMember(2)] public List<int> pathBuffInfo { get; set; } = new List<int>();
            [ProtoMember(3)] public int remainAttackCount { get; set; }
            [ProtoMember(4)] public List<PBChickenRunLootSearchMessage.PBTarget> targets { get; set; } = new List<PBChickenRunLootSearchMessage.PBTarget>();
        }

        [ProtoContract]
        public class PBTarget
        {
            /// <summary>
            /// A plain int, so a value of 0 is omitted on the wire, unlike totalDefenceCount below.
            /// </summary>
            [ProtoMember(1)] public int defenceCount { get; set; }
            [ProtoMember(2)] public PBPlayer friend { get; set; }
            [ProtoMember(3)] public PBPlayer owner { get; set; }
            [ProtoMember(4)] public long ownerId { get; set; }
            [ProtoMember(5)] public int quality { get; set; }
            [ProtoMember(6)] public int remainTime { get; set; }
            [ProtoMember(7)] public List<int> rewards { get; set; } = new List<int>();
            /// <summary>
            /// Reads back 0 when unset, so check totalDefenceCountSpecified to tell an absent value
            /// from a sent zero.
            /// </summary>
            [ProtoMember(8)] public int totalDefenceCount { get { return _totalDefenceCount ?? default(int); } set { _totalDefenceCount = value; } }
            /// <summary>
            /// Null means the value was never assigned. Any assignment through the property, even
            /// 0, makes it non-null and gets field 8 written.
            /// </summary>
            private int? _totalDefenceCount;
            /// <summary>
            /// The serializer reads this flag to decide whether to write field 8. The setter acts
            /// only when the state changes. Setting true while null stores the current getter
            /// value, which is 0, and setting false while set clears it to null. Setting true while
            /// already set, or false while null, does nothing. Example: after totalDefenceCount =
            /// 5, setting this true keeps 5, and setting it false drops the value so the getter
            /// returns 0.
            /// </summary>
            public bool totalDefenceCountSpecified { get { return _totalDefenceCount != null; } set { if (value == (_totalDefenceCount == null)) _totalDefenceCount = value ? totalDefenceCount : null; } }
            [ProtoMember(9)] public int totalTime { get; set; }
        }
    }

    public sealed class PBChickenRunLootSearchMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunLootSearchMessage> { }
    public sealed class PBChickenRunLootSearchMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunLootSearchMessage.PBRequest> { }
    public sealed class PBChickenRunLootSearchMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunLootSearchMessage.PBResponse> { }
    public sealed class PBChickenRunLootSearchMessagePBTargetSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunLootSearchMessage.PBTarget> { }
}
