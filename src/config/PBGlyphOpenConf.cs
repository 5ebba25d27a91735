/*
 * Protobuf record of two lists, float golds and integer heroLevels, each empty when absent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGlyphOpenConf
    {
        [ProtoMember(1)] public List<float> golds { get; set; } = new List<float>();
        [ProtoMember(2)] public List<int> heroLevels { get; set; } = new List<int>();
    }
}
