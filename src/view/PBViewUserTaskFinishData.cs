using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserTaskFinishData
    {
    }

    public sealed class PBViewUserTaskFinishDataSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserTaskFinishData> { }
}
