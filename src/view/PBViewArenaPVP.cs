/*
 * Arena state: rank and score are each an int? behind an int property with a Specified flag, and
 * rewardLeftTime is a plain float.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewArenaPVP
    {
        /// <summary>
        /// Reading rank when unset yields 0; rankSpecified tells a sent 0 from no value, and score
        /// works the same way.
        /// </summary>
        [ProtoMember(1)] public int rank { get { return _rank ?? default(int); } set { _rank = value; } }
        private int? _rank;
        public bool rankSpecified { get { return _rank != null; } set { if (value == (_rank == null)) _rank = value ? rank : null; } }
        [ProtoMember(2)] public float rewardLeftTime { get; set; }
        [ProtoMember(3)] public int score { get { return _score ?? default(int); } set { _score = value; } }
        private int? _score;
        public bool scoreSpecified { get { return _score != null; } set { if (value == (_score == null)) _score = value ? score : null; } }
    }

    public sealed class PBViewArenaPVPSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewArenaPVP> { }
}
