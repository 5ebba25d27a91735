/*
 * Describes progress state with two int lists and six scalars, each scalar backed by a nullable
 * field, so a reader can tell a value sent as 0 or false from one never sent. protobuf-net checks
 * each Specified property before writing, so only the scalars that are present reach the wire.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewInstance
    {
        /// <summary>
        /// Reading hasStarData before any value arrives yields false; assigning false marks it
        /// present, so hasStarDataSpecified becomes true and tag 1 is written carrying false.
        /// </summary>
        [ProtoMember(1)] public bool hasStarData { get { return _hasStarData ?? default(bool); } set { _hasStarData = value; } }
        private bool? _hasStarData;
        /// <summary>
        /// Setting hasStarDataSpecified to true while absent stores false as present, setting it to
        /// false drops the value, and setting it to its current state changes nothing; the other
        /// Specified setters here follow the same rule.
        /// </summary>
        public bool hasStarDataSpecified { get { return _hasStarData != null; } set { if (value == (_hasStarData == null)) _hasStarData = value ? hasStarData : null; } }
        [ProtoMember(2)] public List<int> historyNew { get; set; } = new List<int>();
        [ProtoMember(3)] public bool lastEliteFinished { get { return _lastEliteFinished ?? default(bool); } set { _lastEliteFinished = value; } }
        private bool? _lastEliteFinished;
        public bool lastEliteFinishedSpecified { get { return _lastEliteFinished != null; } set { if (value == (_lastEliteFinished == null)) _lastEliteFinished = value ? lastEliteFinished : null; } }
        /// <summary>
        /// The level ids and sweepCoolDown are longs with long? backing fields; a received 0 still
        /// counts as present.
        /// </summary>
        [ProtoMember(4)] public long lastEliteLevelId { get { return _lastEliteLevelId ?? default(long); } set { _lastEliteLevelId = value; } }
        private long? _lastEliteLevelId;
        public bool lastEliteLevelIdSpecified { get { return _lastEliteLevelId != null; } set { if (value == (_lastEliteLevelId == null)) _lastEliteLevelId = value ? lastEliteLevelId : null; } }
        [ProtoMember(5)] public bool lastFinished { get { return _lastFinished ?? default(bool); } set { _lastFinished = value; } }
        private bool? _lastFinished;
        public bool lastFinishedSpecified { get { return _lastFinished != null; } set { if (value == (_lastFinished == null)) _lastFinished = value ? lastFinished : null; } }
        [ProtoMember(6)] public long lastLevelId { get { return _lastLevelId ?? default(long); } set { _lastLevelId = value; } }
        private long? _lastLevelId;
        public bool lastLevelIdSpecified { get { return _lastLevelId != null; } set { if (value == (_lastLevelId == null)) _lastLevelId = value ? lastLevelId : null; } }
        [ProtoMember(7)] public List<int> starData { get; set; } = new List<int>();
        [ProtoMember(8)] public long sweepCoolDown { get { return _sweepCoolDown ?? default(long); } set { _sweepCoolDown = value; } }
        private long? _sweepCoolDown;
        public bool sweepCoolDownSpecified { get { return _sweepCoolDown != null; } set { if (value == (_sweepCoolDown == null)) _sweepCoolDown = value ? sweepCoolDown : null; } }
    }

    public sealed class PBViewInstanceSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewInstance> { }
}
