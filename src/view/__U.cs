using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class __U
    {
    }
}
