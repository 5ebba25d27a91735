/*
 * Groups instance data into three lists: two of PBInstanceItemConf and one of PBInstanceArtConf.
 * Each starts empty, so a message missing a list still yields an empty, non-null collection.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBInstanceNewConf
    {
        [ProtoMember(1)] public List<PBInstanceItemConf> eliteInstances { get; set; } = new List<PBInstanceItemConf>();
        [ProtoMember(2)] public List<PBInstanceArtConf> instanceArts { get; set; } = new List<PBInstanceArtConf>();
        [ProtoMember(3)] public List<PBInstanceItemConf> normalInstances { get; set; } = new List<PBInstanceItemConf>();
    }
}
