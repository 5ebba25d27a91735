/*
 * Protobuf message for the player's entry on one server. Server.UserServer fills it from the
 * account and the city, writing the city's level as a string.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserServerInfo
    {
        [ProtoMember(1)] public string email { get; set; }
        [ProtoMember(2)] public string level { get; set; }
        [ProtoMember(3)] public int serverIdInt { get; set; }
        [ProtoMember(4)] public string userName { get; set; }
    }

    public sealed class PBViewUserServerInfoSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserServerInfo> { }
}
