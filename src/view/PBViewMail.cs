using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewMail
    {
        [ProtoMember(1)] public long id { get; set; }
        [ProtoMember(2)] public string sender { get; set; }
    }
}
