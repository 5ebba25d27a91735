/*
 * Protobuf record of one attribute entry: a string attribute type with float initial value and
 * growth.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBEquipAttributeConf
    {
        [ProtoMember(1)] public float attrGrowth { get; set; }
        [ProtoMember(2)] public string attrType { get; set; }
        [ProtoMember(3)] public float initValue { get; set; }
    }
}
