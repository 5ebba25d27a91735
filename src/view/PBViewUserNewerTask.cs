/*
 * Protobuf message for one newcomer task: a gid, a count and a status. All three are ints that
 * read as 0 when the field is absent.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserNewerTask
    {
        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public int status { get; set; }
    }

    public sealed class PBViewUserNewerTaskSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserNewerTask> { }
}
