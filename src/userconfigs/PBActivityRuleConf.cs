using ProtoBuf;

namespace userconfigs
{
    [ProtoContract]
    public class PBActivityRuleConf
    {
        [ProtoMember(1)] public int activityId { get; set; }
        [ProtoMember(2)] public view.__U extraConf { get; set; }
        [ProtoMember(3)] public long id { get; set; }
        [ProtoMember(4)] public view.__U packageMessage { get; set; }
        [ProtoMember(5)] public string value1 { get; set; }
        [ProtoMember(6)] public string value2 { get; set; }
        [ProtoMember(7)] public string value3 { get; set; }
        [ProtoMember(8)] public string value4 { get; set; }
        [ProtoMember(9)] public string value5 { get; set; }
        [ProtoMember(10)] public string value6 { get; set; }
    }

    public sealed class PBActivityRuleConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityRuleConf> { }
}
