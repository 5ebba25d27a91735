using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewFriendInvite
    {
    }

    public sealed class PBViewFriendInviteSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewFriendInvite> { }
}
