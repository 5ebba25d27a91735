/*
 * Cross arena state: a crossChatServer string, a remaining fight count and leftToArenaFinish as a
 * double.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewCrossArenaInfo
    {
        [ProtoMember(1)] public string crossChatServer { get; set; }
        [ProtoMember(2)] public int leftFightCount { get; set; }
        [ProtoMember(3)] public double leftToArenaFinish { get; set; }

        /// <summary>
        /// CROSS_ARENA_DISABLED is 0; no member of this class is typed with the enum, though it
        /// gets its own serializer subclass.
        /// </summary>
        public enum PBCrossArenaStatus
        {
            CROSS_ARENA_DISABLED = 0
        }
    }

    public sealed class PBViewCrossArenaInfoSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossArenaInfo> { }
    public sealed class PBViewCrossArenaInfoPBCrossArenaStatusSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossArenaInfo.PBCrossArenaStatus> { }
}
