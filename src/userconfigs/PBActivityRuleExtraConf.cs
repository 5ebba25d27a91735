/*
 * Empty protobuf-net contract: writes no fields and skips any it reads.
 */
using ProtoBuf;

namespace userconfigs
{
    [ProtoContract]
    public class PBActivityRuleExtraConf
    {
    }

    public sealed class PBActivityRuleExtraConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityRuleExtraConf> { }
}
