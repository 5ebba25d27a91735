/*
 * Links a friendId with an alreadySend flag; false is the default, so a false flag reads the same
 * as one never sent.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewFriendRelation
    {
        [ProtoMember(1)] public bool alreadySend { get; set; }
        [ProtoMember(2)] public long friendId { get; set; }
    }

    public sealed class PBViewFriendRelationSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewFriendRelation> { }
}
