/*
 * Lists escorts in items, plus an openTime flag, a remaining escort count and a separate self
 * entry; items and self share the nested PBSingleEscort type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewChickenRunEscort
    {
        [ProtoMember(1)] public List<PBViewChickenRunEscort.PBSingleEscort> items { get; set; } = new List<PBViewChickenRunEscort.PBSingleEscort>();
        [ProtoMember(2)] public bool openTime { get; set; }
        [ProtoMember(3)] public int remainEscortCount { get; set; }
        /// <summary>
        /// self has no initializer, so it is null when the message omits it, unlike items, which
        /// starts empty.
        /// </summary>
        [ProtoMember(4)] public PBViewChickenRunEscort.PBSingleEscort self { get; set; }

        /// <summary>
        /// Each escort holds a hero id list, a name, a remaining time, a start flag and a long
        /// target user id.
        /// </summary>
        [ProtoContract]
        public class PBSingleEscort
        {
            [ProtoMember(1)] public List<int> heroIds { get; set; } = new List<int>();
            [ProtoMember(2)] public string name { get; set; }
            [ProtoMember(3)] public int remainTime { get; set; }
            [ProtoMember(4)] public bool start { get; set; }
            [ProtoMember(5)] public long targetUserId { get; set; }
        }
    }

    public sealed class PBViewChickenRunEscortSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewChickenRunEscort> { }
    public sealed class PBViewChickenRunEscortPBSingleEscortSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewChickenRunEscort.PBSingleEscort> { }
}
