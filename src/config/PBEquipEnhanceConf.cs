/*
 * Protobuf record holding one repeated list of integer enhanceGold values.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBEquipEnhanceConf
    {
        [ProtoMember(1)] public List<int> enhanceGold { get; set; } = new List<int>();
    }
}
