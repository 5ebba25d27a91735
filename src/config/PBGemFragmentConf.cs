/*
 * Protobuf record of a gem fragment: gold cost, the two guide lists also found on gems, a gemGid
 * link, getType, gid, name id and needCount.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGemFragmentConf
    {
        [ProtoMember(1)] public int costGold { get; set; }
        [ProtoMember(2)] public List<int> flopGuideDifficuty { get; set; } = new List<int>();
        [ProtoMember(3)] public List<int> flopGuideInstance { get; set; } = new List<int>();
        /// <summary>
        /// Integer gid of the gem this fragment belongs to; nothing here checks that it exists.
        /// </summary>
        [ProtoMember(4)] public int gemGid { get; set; }
        [ProtoMember(5)] public int getType { get; set; }
        [ProtoMember(6)] public int gid { get; set; }
        [ProtoMember(7)] public string nameId { get; set; }
        [ProtoMember(8)] public int needCount { get; set; }
    }
}
