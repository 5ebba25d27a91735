/*
 * Describes one raid entry with scalar settings, several text ids and a nested list of
 * PBRaidLevelConf messages. The level list starts empty and fills in the order the entries appear
 * in the data.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBRaidConf
    {
        [ProtoMember(1)] public int belong { get; set; }
        [ProtoMember(2)] public string descriptionId { get; set; }
        [ProtoMember(3)] public int gid { get; set; }
        [ProtoMember(4)] public int heroId { get; set; }
        [ProtoMember(5)] public List<PBRaidLevelConf> levelConfs { get; set; } = new List<PBRaidLevelConf>();
        [ProtoMember(6)] public string nameId { get; set; }
        [ProtoMember(7)] public string openTimeTextId { get; set; }
        [ProtoMember(8)] public int staminaCost { get; set; }
        [ProtoMember(9)] public string textId { get; set; }
        [ProtoMember(10)] public int type { get; set; }
    }
}
