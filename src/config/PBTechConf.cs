/*
 * Ties a tech id to its list of PBTechLevelConf entries, each holding one techVal.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBTechConf
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public List<PBTechLevelConf> levelConf { get; set; } = new List<PBTechLevelConf>();
    }
}
