/*
 * Describes one reward by type, count and level, where count and level track whether they were
 * sent.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewReward
    {
        /// <summary>
        /// An absent count reads 0 while countSpecified stays false; assigning count = 0 makes
        /// countSpecified true, so tag 1 is written. type has no such flag.
        /// </summary>
        [ProtoMember(1)] public int count { get { return _count ?? default(int); } set { _count = value; } }
        private int? _count;
        public bool countSpecified { get { return _count != null; } set { if (value == (_count == null)) _count = value ? count : null; } }
        [ProtoMember(2)] public int level { get { return _level ?? default(int); } set { _level = value; } }
        private int? _level;
        public bool levelSpecified { get { return _level != null; } set { if (value == (_level == null)) _level = value ? level : null; } }
        [ProtoMember(3)] public int type { get; set; }
    }

    public sealed class PBViewRewardSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewReward> { }
}
