/*
 * Wraps one repeated list of simple user views, created empty so that a message without entries
 * reads back as an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewFriendInvite
    {
        [ProtoMember(1)] public List<PBViewUserSimple> friends { get; set; } = new List<PBViewUserSimple>();
    }

    public sealed class PBViewFriendInviteSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewFriendInvite> { }
}
