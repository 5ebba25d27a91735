/*
 * Protobuf record tying a description id and an integer type to a list of integer time offsets.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBDescTimeConf
    {
        [ProtoMember(1)] public string descId { get; set; }
        /// <summary>
        /// Repeated field: entries keep their stored order and the list is empty when none are
        /// present.
        /// </summary>
        [ProtoMember(2)] public List<int> timeOffset { get; set; } = new List<int>();
        [ProtoMember(3)] public int type { get; set; }
    }
}
