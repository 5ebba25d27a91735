/*
 * Lists one server entry, with name, int serverId, status, timeZoneId and a url string, as a
 * five-field protobuf-net contract with its serializer type.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewServer
    {
        [ProtoMember(1)] public string name { get; set; }
        [ProtoMember(2)] public int serverId { get; set; }
        [ProtoMember(3)] public int status { get; set; }
        [ProtoMember(4)] public int timeZoneId { get; set; }
        [ProtoMember(5)] public string url { get; set; }
    }

    public sealed class PBViewServerSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewServer> { }
}
