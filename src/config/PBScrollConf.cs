/*
 * Describes one scroll entry with display text, quality and level values, two integer lists, and
 * count-and-gid pairs in synthesisMaterialMap. All lists start empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBScrollConf
    {
        [ProtoMember(1)] public List<int> flopGuideDifficuty { get; set; } = new List<int>();
        [ProtoMember(2)] public List<int> flopGuideInstance { get; set; } = new List<int>();
        [ProtoMember(3)] public int getType { get; set; }
        [ProtoMember(4)] public int gid { get; set; }
        [ProtoMember(5)] public string icon { get; set; }
        [ProtoMember(6)] public string info { get; set; }
        [ProtoMember(7)] public string nameId { get; set; }
        [ProtoMember(8)] public int quality { get; set; }
        [ProtoMember(9)] public int showLv { get; set; }
        [ProtoMember(10)] public int synthesisArt { get; set; }
        /// <summary>
        /// Stored as a list of PBScrollConfSynthesisConf messages rather than a dictionary, so
        /// duplicate gids and their order are kept exactly as serialized. Finding a gid means
        /// scanning the list.
        /// </summary>
        [ProtoMember(11)] public List<PBScrollConf.PBScrollConfSynthesisConf> synthesisMaterialMap { get; set; } = new List<PBScrollConf.PBScrollConfSynthesisConf>();

        [ProtoContract]
        public class PBScrollConfSynthesisConf
        {
            [ProtoMember(1)] public int count { get; set; }
            [ProtoMember(2)] public int gid { get; set; }
        }
    }
}
