/*
 * Wraps one integer value for protobuf, with a serializer class that adds nothing to its generic
 * base.
 */
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class ActivityParams
    {
        [ProtoMember(1)] public int valueInt { get; set; }
    }

    public sealed class ActivityParamsSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<ActivityParams> { }
}
