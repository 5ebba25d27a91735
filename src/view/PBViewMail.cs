using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewMail
    {
        [ProtoMember(1)] public __U id { get; set; }
        [ProtoMember(2)] public __U sender { get; set; }
    }
}
