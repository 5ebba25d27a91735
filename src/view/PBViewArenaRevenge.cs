/*
 * Holds a single long mailId, tag 1; an absent id reads as 0.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewArenaRevenge
    {
        [ProtoMember(1)] public long mailId { get; set; }
    }

    public sealed class PBViewArenaRevengeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewArenaRevenge> { }
}
