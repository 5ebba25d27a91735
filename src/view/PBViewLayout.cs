/*
 * Names a layout and stores it as two lists, heroLayoutData of longs and warriorLayoutData of
 * ints, both created empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewLayout
    {
        [ProtoMember(1)] public List<long> heroLayoutData { get; set; } = new List<long>();
        [ProtoMember(2)] public string name { get; set; }
        [ProtoMember(3)] public List<int> warriorLayoutData { get; set; } = new List<int>();
    }

    public sealed class PBViewLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewLayout> { }
}
