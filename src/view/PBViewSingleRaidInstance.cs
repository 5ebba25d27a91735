/*
 * Holds one raid instance entry: a type plus playCount and maxCount; nothing here keeps playCount
 * at or below maxCount.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewSingleRaidInstance
    {
        [ProtoMember(1)] public int maxCount { get; set; }
        [ProtoMember(2)] public int playCount { get; set; }
        [ProtoMember(3)] public int type { get; set; }
    }

    public sealed class PBViewSingleRaidInstanceSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewSingleRaidInstance> { }
}
